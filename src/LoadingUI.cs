/*
 * Drives a loading screen: showUI resets the bar and tip text, HandleProgress writes a 0 to 1
 * value into the percentage label and the bar fill, and Update counts frames while the screen is
 * visible. A show, hide or progress report zeroes that counter, so the stuck check trips only when
 * no progress arrives for long enough. It then logs an error and opens a system message box whose
 * handlers lead back to login.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingUI : UIBase
{
    private Text TxtProgress;
    private GameObject Circle;
    private Image progress;
    /// <summary>
    /// Counts Update calls while the screen is active in the hierarchy; it grows by one per frame,
    /// not by dt.
    /// </summary>
    private float Stuck_time = 0;
    private bool isStuck = false;

    private Text TxtTips
    {
        get { return UIGameObject.transform.Find("TxtTips").gameObject.GetComponent<Text>(); }
    }

    public LoadingUI() : base(Layer.First)
    {
        
    }

    public override void init()
    {
        Circle = UIGameObject.transform.Find("Circle").gameObject;
        progress = UIGameObject.transform.Find("Progress/Pic").gameObject.GetComponent<Image>();
        TxtProgress = UIGameObject.transform.Find("Progress/Text").gameObject.GetComponent<Text>();
    }

    public override void Update(float dt)
    {
        if (UIGameObject.activeInHierarchy)
            Stuck_time++;

        if (Stuck_time > 2000 && !isStuck)
        {
            // Latched so the message box opens once per stuck episode, even though the counter
            // keeps rising.
            isStuck = true;

            Debug.LogError("偵測到Loading卡住 返回登入頁");
            MessageBoxUI mboxUI = UIManager.instance.GetUI<MessageBoxUI>();
            mboxUI.ShowSystemWindow(StringTable_AMFConfig.instance.GetString(9000129), MessageBoxType.BOX_OK, MessageHandler.instance.ClickBackToLogin, null, null, null, false, MessageHandler.instance.ClickBackToLogin, true, 7, 548);
            
        }
    }

    public override void hideUI()
    {
        isStuck = false;
        Stuck_time = 0;

        base.hideUI();
        TxtProgress.text = "0%";
        progress.fillAmount = 0;
    }

    string m_teststring;

    public override void showUI(params object[] args)
    {
        Debuger.LogWarning("==========================");
        Debuger.LogWarning("LoadingUI Open");
        Debuger.LogWarning("==========================");
        base.showUI();
        isStuck = false;
        Stuck_time = 0;
        TxtTips.text = StringTable_AMFConfig.instance.GetString(1101001);
        TxtProgress.text = string.Empty;
        progress.fillAmount = 0;

        m_teststring = string.Empty;
    }

    public override bool HandleEvent(GameEventArgs evt)
    {
        return true;
    }

    public void HandleProgress(float value)
    {
        isStuck = false;
        Stuck_time = 0;

        // The 0% format multiplies by 100 and rounds, e.g. 0.456 shows as 46%.
        TxtProgress.text = string.Format("{0:0%}", value);
        progress.fillAmount = value;
    }

    public void Loadingtips(string objname)
    {
        TxtTips.text = objname;
    }

}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The official lottery envelope (honbo type "DRAW"): it stays on screen for its time, counting the
/// seconds down, and a tap enters the player into its draw once. The winners come as bullet text
/// (TextBullet), which waits while the player's entry is out and the envelope is up.
/// </summary>
public class RotteryRedMoney : UIBase
{
    /// <summary>
    /// Whether the player has entered the draw of the envelope on screen.
    /// </summary>
    public bool isSend;

    private string m_ID = string.Empty;
    private float m_ShowTime;
    private float m_ElapsedTime;

    public RotteryRedMoney() : base(Layer.RedMoney)
    {
    }

    public override void init()
    {
        EventTriggerListener.Get(UIGameObject).onClick += JoinDraw;
        ButtonEffectSoundListener.SetButtonSound(UIGameObject, EffectSound.UI_Pick, EffectSound.None);
        UIGameObject.SetActive(false);
    }

    public static void ShowRedMoney(string id, float time, int count)
    {
        UIManager.instance.ShowUI<RotteryRedMoney>(id, time, count);
        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_hongbao_appear, false, 0f, 0.8f);
    }

    /// <summary>
    /// args: the envelope's id, its time in seconds and its count. The envelope on screen is not
    /// replaced by another announcement of itself.
    /// </summary>
    public override void showUI(params object[] args)
    {
        string id = args[0].ToString();
        if (id == m_ID && !IsHide())
        {
            return;
        }
        m_ID = id;
        m_ShowTime = System.Convert.ToSingle(args[1]);
        m_ElapsedTime = 0f;
        isSend = false;

        // A spot inside the 1280x560 area around the parent's centre where the whole envelope shows.
        Vector2 size = UIGameObject.GetComponent<RectTransform>().sizeDelta;
        float x = Random.Range(-640f + size.x / 2, 640f - size.x / 2);
        float y = Random.Range(-280f + size.y / 2, 280f - size.y / 2);
        UIGameObject.transform.localPosition = new Vector3(x, y);
        GetUIComponent<Text>("Text").text = System.Convert.ToInt32(args[2]).ToString();
        ShowTimeLeft();
        base.showUI();
    }

    /// <summary>
    /// The draw is over when the envelope's time is up: it hides and the entry is done with.
    /// </summary>
    public override void Update(float dt)
    {
        if (IsHide())
        {
            return;
        }
        m_ElapsedTime += dt;
        if (m_ElapsedTime >= m_ShowTime)
        {
            isSend = false;
            hideUI();
            return;
        }
        ShowTimeLeft();
    }

    private void ShowTimeLeft()
    {
        GetUIComponent<Text>("Time").text = ((int)Mathf.Ceil(m_ShowTime - m_ElapsedTime)).ToString();
    }

    private void JoinDraw(GameObject obj)
    {
        if (isSend)
        {
            return;
        }
        if (InstanceMaker<GameLimitInfo>.Instance.IsLimit(GameLimitInfo_AMFConfig.Instance.dataMap.CHAT_HOBON_DRAW))
        {
            InstanceMaker<GameLimitInfo>.Instance.ShowLimitMsg(GameLimitInfo_AMFConfig.Instance.dataMap.CHAT_HOBON_DRAW);
            return;
        }
        MessageHandler.instance.send(MessageTypeID.C_OFFICIALDRAW_REQUEST, new HonboOfficialDrawRequest(m_ID), null, false, ModuleIDType.HONBO);
        isSend = true;
    }

    public override bool HandleEvent(GameEventArgs evt)
    {
        return true;
    }
}

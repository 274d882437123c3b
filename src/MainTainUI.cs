using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The login screen's maintenance page (the MainTainPage object of LoginUI). The login stage marks
/// the server as under maintenance when it cannot reach it, and clears the mark once it connects;
/// while the mark is set, opening the page shows the maintenance notice.
/// </summary>
public class MainTainUI : MonoBehaviour
{
    public Text Content;
    public GameObject CloseBtn;

    private bool m_IsMaintain = false;

    private void Awake()
    {
        EventTriggerListener.Get(CloseBtn).onClick += ClickClose;
        ButtonEffectSoundListener.SetButtonSound(CloseBtn, EffectSound.UI_Close);
    }

    public bool IsMaintain
    {
        get { return m_IsMaintain; }
    }

    public void SetMaintain(bool isMaintain)
    {
        m_IsMaintain = isMaintain;
    }

    /// <summary>
    /// Shows the page with the maintenance notice while the server is marked as under maintenance,
    /// and closes it otherwise.
    /// </summary>
    public void OpenMaintainPage()
    {
        if (m_IsMaintain)
        {
            Content.text = StringTable_AMFConfig.instance.GetString(10000); //伺服器維護中
        }
        gameObject.SetActive(m_IsMaintain);
    }

    private void ClickClose(GameObject obj)
    {
        gameObject.SetActive(false);
    }
}

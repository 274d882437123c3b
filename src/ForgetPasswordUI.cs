using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The forgotten-password page, opened from the login screen and from the bank's password screens.
/// A password is reset at the account platform: the page says so, and its go button opens the
/// platform's password page when the settings name a platform.
/// </summary>
public class ForgetPasswordUI : UIBase
{
    private GameObject m_GoBtn;
    private GameObject m_CloseBtn;

    public ForgetPasswordUI() : base(Layer.First)
    {
    }

    public override void init()
    {
        var t = UIGameObject.transform;
        m_GoBtn = t.Find("Frame/GoBtn").gameObject;
        m_CloseBtn = t.Find("Frame/CloseBtn").gameObject;

        t.Find("Frame/Title").GetComponent<Text>().text = StringTable_AMFConfig.instance.GetString(1103003); //忘記密碼
        t.Find("Frame/Content").GetComponent<Text>().text = StringTable_AMFConfig.instance.GetString(1103007); //請至帳號平台重設密碼，或聯繫客服
        t.Find("Frame/GoBtn/Text").GetComponent<Text>().text = StringTable_AMFConfig.instance.GetString(1103008); //前往

        EventTriggerListener.Get(m_GoBtn).onClick += ClickGo;
        ButtonEffectSoundListener.SetButtonSound(m_GoBtn, EffectSound.UI_Confirm);
        EventTriggerListener.Get(m_CloseBtn).onClick += ClickClose;
        ButtonEffectSoundListener.SetButtonSound(m_CloseBtn, EffectSound.UI_Close);
    }

    public override void showUI()
    {
        base.showUI();
        m_GoBtn.SetActive(!string.IsNullOrEmpty(UtilityConfig.PLAYER_PLATFORM_URL));
        HotKeyManager.Escmanger.Add(hideUI);
    }

    public override void hideUI()
    {
        base.hideUI();
        HotKeyManager.Escmanger.Remove(hideUI);
    }

    private void ClickGo(GameObject obj)
    {
        Application.OpenURL(UtilityConfig.PLAYER_PLATFORM_URL + "password");
        hideUI();
    }

    private void ClickClose(GameObject obj)
    {
        hideUI();
    }
}

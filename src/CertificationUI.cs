using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The real-name certification page of an account that is not certified yet. The certification is
/// made at the account platform: the go button opens the platform's certification page for the
/// player's open id, and the done button asks the game server to read the account's certification
/// from the platform again (CRefreshImmedicateAuthDataRequest); once it is certified, the lobby
/// shows the account as certified and the game's limits (GameLimitInfo) take its certified tier.
/// </summary>
public class CertificationUI : UIBase
{
    private GameObject m_GoBtn;
    private GameObject m_DoneBtn;
    private GameObject m_CloseBtn;

    public CertificationUI() : base(Layer.First)
    {
    }

    public override void init()
    {
        var t = UIGameObject.transform;
        m_GoBtn = t.Find("Frame/GoBtn").gameObject;
        m_DoneBtn = t.Find("Frame/DoneBtn").gameObject;
        m_CloseBtn = t.Find("Frame/CloseBtn").gameObject;

        t.Find("Frame/Title").GetComponent<Text>().text = StringTable_AMFConfig.instance.GetString(1405001); //實名認證
        t.Find("Frame/Content").GetComponent<Text>().text = StringTable_AMFConfig.instance.GetString(1103009); //請至帳號平台完成實名認證，完成後按下「認證完成」
        t.Find("Frame/GoBtn/Text").GetComponent<Text>().text = StringTable_AMFConfig.instance.GetString(1103008); //前往
        t.Find("Frame/DoneBtn/Text").GetComponent<Text>().text = StringTable_AMFConfig.instance.GetString(1103010); //認證完成

        EventTriggerListener.Get(m_GoBtn).onClick += ClickGo;
        ButtonEffectSoundListener.SetButtonSound(m_GoBtn, EffectSound.UI_Confirm);
        EventTriggerListener.Get(m_DoneBtn).onClick += ClickDone;
        ButtonEffectSoundListener.SetButtonSound(m_DoneBtn, EffectSound.UI_Confirm);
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

    public override bool HandleEvent(GameEventArgs evt)
    {
        return true;
    }

    private void ClickGo(GameObject obj)
    {
        Application.OpenURL(UtilityConfig.PLAYER_PLATFORM_URL + "certification?open_id=" + System.Uri.EscapeDataString(User.instance.OpenID));
    }

    private void ClickDone(GameObject obj)
    {
        CRefreshImmedicateAuthDataRequest request = new CRefreshImmedicateAuthDataRequest();
        request.setOpenid(User.instance.OpenID);
        MessageHandler.instance.send(MessageTypeID.C_REFRESH_IMMEDICATE_AUTH_DATA_REQUEST, MessageTypeID.S_REFRESH_IMMEDICATE_AUTH_DATA_RESPONSE, request, RecvRefreshAuthData, null, true);
    }

    /// <summary>
    /// A platform that could not be asked, or that refused, shows its own message; a success marks
    /// the account certified.
    /// </summary>
    private void RecvRefreshAuthData(object obj)
    {
        CRefreshImmedicateAuthDataResponse response = obj as CRefreshImmedicateAuthDataResponse;
        if (response == null)
        {
            return;
        }

        if (!string.IsNullOrEmpty(response.getApiErrMsg()))
        {
            MessageBoxUI msgBoxUI = UIManager.instance.GetUI<MessageBoxUI>();
            msgBoxUI.ShowSystemWindow(response.getApiErrMsg(), MessageBoxType.BOX_OK);
            return;
        }

        if (!MessageErrorCodeManager.instance.CheckReturnSucess(response.getErrorCode().ToString(), MessageBoxPos.Msg))
        {
            return;
        }

        User.instance.userData.Verified = true;
        InstanceMaker<GameLimitInfo>.Instance.m_simplePlayer.isVerifiedMember = true;
        InstanceMaker<GameLimitInfo>.Instance.StateUpdate();
        UIManager.instance.GetUI<MainStageUI>().UpdatePlayerAttr();
        hideUI();
    }

    private void ClickClose(GameObject obj)
    {
        hideUI();
    }
}

/*
 * Invite-friend panel on the third UI layer. init binds the code-share button, the timeline-share
 * button, the close button and the background mask, and showUI writes the current user's invite
 * code into the text each time the panel opens.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Invite friends: shows the player's invite code and shares it, or the game's link, on Facebook.
/// </summary>
public class InviteFriendUI : UIBase
{
    private Text m_InviteCode;

    public InviteFriendUI() : base(Layer.Third)
    {
    }

    public override void init()
    {
        Button button;
        m_InviteCode = GetUIComponent<Text>("Frame/InviteCode/Text");
        SetButton("Frame/ShareCodeBtn", out button, o => FacebookController.Instance.CallFBShareCode(), EffectSound.UI_Pick);
        SetButton("Frame/ShareTimeLineBtn", out button, o => FacebookController.Instance.CallFBShareTimeLine(), EffectSound.UI_Pick);
        SetButton("Frame/CloseBtn", out button, o => hideUI(), EffectSound.UI_Close);
        AddButtonEvent(GetUIComponent<GameObject>("Mask"), o => hideUI(), EffectSound.UI_Close);
    }

    public override void showUI()
    {
        base.showUI();
        m_InviteCode.text = User.instance.userData.InviteCode;
        // Added on every show and removed in hideUI, so the Esc entry is present only between a
        // show and the next hide.
        HotKeyManager.Escmanger.Add(hideUI);
    }

    public override void hideUI()
    {
        base.hideUI();
        HotKeyManager.Escmanger.Remove(hideUI);
    }
}

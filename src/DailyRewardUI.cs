/*
 * Shows the continuous-reward amounts that DailyRewardUIController holds and sends claims through
 * it. showUI draws from the controller's current rewardInfo. After a claim, the controller's
 * UpdateView runs and MainStageUI's daily-reward red point is set from the purchase reward.
 */
using UnityEngine;
using UnityEngine.UI;
using UI.DailyReward;

/// <summary>
/// The continuous rewards: the verification reward, claimable once by a verified player, and the
/// purchase rewards waiting to be claimed with how many have been claimed already. A claim goes
/// through DailyRewardUIController and refreshes the screen and the lobby's red point.
/// </summary>
public class DailyRewardUI : UIBase
{
    private Text m_VerifyReward;
    private Button m_VerifyGetBtn;
    private Text m_PurchaseReward;
    private Text m_PurchaseReceived;
    private Button m_PurchaseGetBtn;

    public DailyRewardUI() : base(Layer.Third)
    {
    }

    public override void init()
    {
        Button button;
        m_VerifyReward = GetUIComponent<Text>("Frame/Verify/Reward");
        m_PurchaseReward = GetUIComponent<Text>("Frame/Purchase/Reward");
        m_PurchaseReceived = GetUIComponent<Text>("Frame/Purchase/Received");
        SetButton("Frame/Verify/GetBtn", out m_VerifyGetBtn, o => GetReward(DailyRewardUIController.TYPE_VERIFY_REWARD), EffectSound.UI_Confirm);
        SetButton("Frame/Purchase/GetBtn", out m_PurchaseGetBtn, o => GetReward(DailyRewardUIController.TYPE_PURCHASE_REWARD), EffectSound.UI_Confirm);
        SetButton("Frame/CloseBtn", out button, o => hideUI(), EffectSound.UI_Close);
        AddButtonEvent(GetUIComponent<GameObject>("Mask"), o => hideUI(), EffectSound.UI_Close);
    }

    public override void showUI()
    {
        base.showUI();
        SetRewardInfo(DailyRewardUIController.instance.process.rewardInfo);
        HotKeyManager.Escmanger.Remove(hideUI);
        HotKeyManager.Escmanger.Add(hideUI);
    }

    public override void hideUI()
    {
        base.hideUI();
        HotKeyManager.Escmanger.Remove(hideUI);
    }

    public void SetRewardInfo(ContinuiusRewardInfo info)
    {
        // "N0" shows the amount with group separators and no decimals.
        m_VerifyReward.text = info.verifyReward.ToString("N0");
        // Claimable only while not yet received (0), worth more than zero, and with the player
        // verified.
        m_VerifyGetBtn.interactable = info.verifyRewardIsReceive == 0 && info.verifyReward > 0 && User.instance.userData.Verified;
        m_PurchaseReward.text = info.purchaseReward.ToString("N0");
        // The count of purchase rewards claimed so far, shown as is.
        m_PurchaseReceived.text = info.purchaseRewardIsReceive.ToString();
        // Only a waiting purchase reward enables the button; the received count plays no part.
        m_PurchaseGetBtn.interactable = info.purchaseReward > 0;
    }

    private void GetReward(int type)
    {
        DailyRewardUIController.instance.GetReward(type, o =>
        {
            DailyRewardUIController.instance.UpdateView();
            // The purchase reward amount is passed as the red point's count.
            UIManager.instance.GetUI<MainStageUI>().RedPointUpdateQuery(DailyRewardUIController.instance.process.rewardInfo.purchaseReward, (int)MainStageUI.Notifytype.DailyReward);
        });
    }
}

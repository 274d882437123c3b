/*
 * Popup promoting a deposit offer that closes from its background or close button, and whose
 * deposit button leads to DepositUI. Every close goes through hideUI, which saves the "don't ask
 * again" toggle into LoginConfig.IsActiveDepositAdsDontAsk.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 活动广告充值UI。
/// </summary>
public class ActiveDepositAdsUI : UIBase
{
    //封锁点击背景
    private GameObject m_BlockPage;

    //关闭按钮
    private GameObject m_CloseBtn;

    //立即充值按钮
    private GameObject m_DepositNowtBtn;

    //点选不再询问Toggle
    public Toggle m_AdsShowToggle;

    public ActiveDepositAdsUI()
        : base(Layer.Second)
    {
    }

    public override bool HandleEvent(GameEventArgs evt)
    {
        return true;
    }

    public override void init()
    {
        m_BlockPage = UIGameObject.transform.Find("BlockPage").gameObject;

        m_CloseBtn = UIGameObject.transform.Find("CloseBtn").gameObject;

        m_DepositNowtBtn = UIGameObject.transform.Find("AdImage/DepositNowtBtn").gameObject;

        m_AdsShowToggle = UIGameObject.transform.Find("AdsShowToggle").gameObject.GetComponent<Toggle>();

        EventTriggerListener.Get(m_BlockPage).onClick += clickCloseBtn;
        ButtonEffectSoundListener.SetButtonSound(m_BlockPage, EffectSound.UI_Choose);

        EventTriggerListener.Get(m_CloseBtn).onClick += clickCloseBtn;
        ButtonEffectSoundListener.SetButtonSound(m_CloseBtn, EffectSound.UI_Choose);

        EventTriggerListener.Get(m_DepositNowtBtn).onClick += clickDepositNowtBtn;
        ButtonEffectSoundListener.SetButtonSound(m_DepositNowtBtn, EffectSound.UI_Choose);
    }

    public override void showUI()
    {
        base.showUI();
    }

    public override void hideUI()
    {
        // The toggle is read on each hide, so closing by any route, including the deposit button,
        // stores its current state.
        LoginConfig.IsActiveDepositAdsDontAsk = m_AdsShowToggle.isOn;

        base.hideUI();
    }

    /// <summary>
    /// 关闭动作。
    /// </summary>
    private void clickCloseBtn(GameObject obj)
    {
        hideUI();
    }

    /// <summary>
    /// 充值动作。
    /// </summary>
    private void clickDepositNowtBtn(GameObject obj)
    {
        // The popup closes first; then, when the deposit tip check is on and the
        // BILLING_STORE_MONEY limit applies, a message box appears instead of DepositUI.
        hideUI();
        if (MultiCountry_UIConfig.DepositTipOpen_Check())
        {
            if (GameLimitInfo.Instance.IsLimit(GameLimitInfo_AMFConfig.Instance.dataMap.BILLING_STORE_MONEY))
            {
                string message = StringTable_AMFConfig.instance.GetString(60200516);
                UIManager.instance.GetUI<MessageBoxUI>().ShowSystemWindow(message, MessageBoxType.BOX_OK);
            }
            else
            {
                UIManager.instance.AsyShowUI<DepositUI>();
            }
        }
        else
        {
            UIManager.instance.AsyShowUI<DepositUI>();
        }
    }
}

/*
 * Popup that shows the horizontal promotion image prepared by ActiveAdsController, with optional
 * buttons to open the event's link and to start or download the promoted game. showUI does not
 * make the panel visible right away: checkAdsData either reuses the cached adData or runs a new
 * controller check. setAdsData then fills the widgets and shows the panel after 0.05 seconds, or
 * on failure hides it and shows a message box. LoginConfig.IsActiveAdsStatus is set true once the
 * panel is shown and false on every hide. The start button forwards clicks to a game button found
 * in ActiveAdsController.gameBtnDic.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 活动广告UI。
/// </summary>
public class ActiveAdsUI : UIBase
{
    #region 物件宣告

    //封锁点击背景
    private GameObject m_BlockPage;

    // 图片广告物件
    private GameObject m_AdImageObj;

    // 活动详情按钮
    private GameObject m_ActiveDescriptionBtn;

    // 立即参加按钮
    private GameObject m_ActiveStartObj;

    // 关闭按钮
    private GameObject m_CloseBtn;

    // 图片广告物件
    private Image m_AdImageObImage;

    // 立即参加游戏按钮
    private GameObject m_ActiveGame;

    // 立即参加游戏按钮物件
    private Button m_ActiveStartBtn;


    // 游戏按钮(进入游戏)

    private const string gameBtnStartPath = "Game";


    // 游戏按钮(下载游戏)

    private const string gameBtnDownloadPath = "Download/btn_download";

    #endregion 物件宣告

    // BSE使用的游戏名
    private string m_ActiveGameName = string.Empty;

    // 活动说明 Url
    private string m_ActiveDescriptionUrl = string.Empty;

    public ActiveAdsUI()
        : base(Layer.Third)
    {
    }

    #region 界面启动/关闭

    /// <summary>
    /// Children are found by fixed names under UIGameObject; the background and the close button
    /// both close the popup.
    /// </summary>
    public override void init()
    {
        m_BlockPage = UIGameObject.transform.Find("BlockPage").gameObject;

        m_CloseBtn = UIGameObject.transform.Find("CloseBtn").gameObject;

        m_ActiveDescriptionBtn = UIGameObject.transform.Find("ActiveDescriptionBtn").gameObject;

        m_ActiveStartObj = UIGameObject.transform.Find("ActiveStartBtn").gameObject;

        m_ActiveStartBtn = m_ActiveStartObj.GetComponent<Button>();

        m_AdImageObj = UIGameObject.transform.Find("AdImage").gameObject;

        m_AdImageObImage = m_AdImageObj.GetComponent<Image>();          

        EventTriggerListener.Get(m_BlockPage).onClick += clickCloseBtn;
        ButtonEffectSoundListener.SetButtonSound(m_BlockPage, EffectSound.UI_Choose);

        EventTriggerListener.Get(m_CloseBtn).onClick += clickCloseBtn;
        ButtonEffectSoundListener.SetButtonSound(m_CloseBtn, EffectSound.UI_Choose);

        EventTriggerListener.Get(m_ActiveDescriptionBtn).onClick += clickActiveDescriptionBtn;
        ButtonEffectSoundListener.SetButtonSound(m_ActiveDescriptionBtn, EffectSound.UI_Choose);

        // The start button only gets its sound here, because its click listener depends on the
        // current game and is rebuilt on each show by setActiveStartBtnEvent.
        ButtonEffectSoundListener.SetButtonSound(m_ActiveStartObj, EffectSound.UI_Choose);
    }

    public override void showUI()
    {
        checkAdsData();
    }

    public override void hideUI()
    {
        LoginConfig.IsActiveAdsStatus = false;

        base.hideUI();
    }

    public override bool HandleEvent(GameEventArgs evt)
    {
        return true;
    }

    /// <summary>
    /// 检查图片显示方式。
    /// </summary>
    private void checkAdsData()
    {
        long startTime = User.instance.GameTime / 1000;

        // While the time in seconds lies in adData's half-open range [beginTime, endTime), the
        // cached sprites are shown with no network request; outside it the whole controller check
        // runs again.
        if (startTime >= ActiveAdsController.adData.beginTime && startTime < ActiveAdsController.adData.endTime)
        {
            setAdsData(true);
        }
        else
        {
            ActiveAdsController.checkActiveList((enable) =>
            {
                setAdsData(enable);
            });
        }
    }

    /// <summary>
    /// 设置图片。
    /// </summary>
    private void setAdsData(bool enable)
    {
        // The waiting indicator is turned off on both outcomes.
        UIManager.instance.SetWaitingUIshow(false, 0, false, 0);

        if (enable)
        {
            m_AdImageObImage.sprite = ActiveAdsController.horizontalSprite;
            m_AdImageObImage.type = Image.Type.Simple;

            m_ActiveDescriptionUrl = ActiveAdsController.adData.customlink;
           
            m_ActiveGameName = ActiveAdsController.adData.gameName;

            // Each button is hidden when its value is empty, so a promotion without a link or a
            // game name shows only the image.
            m_ActiveDescriptionBtn.SetActive(!string.IsNullOrEmpty(m_ActiveDescriptionUrl));
            m_ActiveStartObj.SetActive(!string.IsNullOrEmpty(m_ActiveGameName));
            setActiveStartBtnEvent();
            // The panel becomes visible, and the status flag true, only after 0.05 seconds.
            Methods.StartCoroutineCallMethod(0.05f, () =>
            {
                base.showUI();
                LoginConfig.IsActiveAdsStatus = true;
            });
        }
        else
        {
            // On failure the popup closes, which also clears IsActiveAdsStatus, before the message
            // box is shown.
            hideUI();

            string message = StringTable_AMFConfig.instance.GetString(6003009);
            MessageBoxUI ui = UIManager.instance.GetUI<MessageBoxUI>();
            ui.ShowSystemWindow(message, MessageBoxType.BOX_OK);
        }
    }

    /// <summary>
    /// 关闭动作。
    /// </summary>
    private void clickCloseBtn(GameObject obj)
    {
        hideUI();
    }

    /// <summary>
    /// 前往动作。
    /// </summary>
    private void clickActiveDescriptionBtn(GameObject obj)
    {
        if (!string.IsNullOrEmpty(m_ActiveDescriptionUrl))
        {
            Application.OpenURL(m_ActiveDescriptionUrl);
        }
        else
        {
            Debuger.LogError(("ActiveDescription open url faild."));
        }
    }

    private void setActiveStartBtnEvent()
    {
        // Removing old listeners first leaves at most one, so a second show does not make a click
        // fire twice.
        m_ActiveStartBtn.onClick.RemoveAllListeners();

        if (string.IsNullOrEmpty(m_ActiveGameName)) return;

        if (ActiveAdsController.gameBtnDic.ContainsKey(m_ActiveGameName))
        {
            m_ActiveGame = ActiveAdsController.gameBtnDic[m_ActiveGameName];

            Button gameBtn = m_ActiveGame.transform.Find(gameBtnStartPath).GetComponent<Button>();
            // 判断有无游戏在下载

            if (gameBtn.interactable)
            {
                Button targetBtn = gameBtn;
                // 游戏的按钮如有：可下载、可进入，则显示主按钮
                m_ActiveStartBtn.onClick.AddListener(() =>
                {
                    targetBtn.onClick.Invoke();
                    hideUI();
                });
            }
            else
            {
                Button targetBtn = m_ActiveGame.transform.Find(gameBtnDownloadPath).GetComponent<Button>();
                // 游戏的按钮点击后：显示下载提示，并关闭UI
                m_ActiveStartBtn.onClick.AddListener(() =>
                {
                    targetBtn.onClick.Invoke();
                    hideUI();
                    string message = StringTable_AMFConfig.instance.GetString(1902001);
                    MessageBoxUI ui = UIManager.instance.GetUI<MessageBoxUI>();
                    ui.ShowSystemWindow(message, MessageBoxType.BOX_OK);
                });
                
            }
        }
        else
        {
            // With no matching game button, the start button stays visible if a game name is set
            // but has no listener.
            m_ActiveGame = null;
        }
    }

    #endregion
}

using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gift screen, with three tabs: BtnSend (SGSendGroup: a friend, money and items to give),
/// BtnGet (the gifts under way, User.sendGiftData.NotifyList) and BtnRecord (the finished ones,
/// RecordList). Shown with a tab's button object, it opens on that tab, else on BtnSend. The red dot
/// on BtnGet marks gifts that wait for the player's answer; a gift that timed out while the screen
/// was closed is told when it opens.
/// </summary>
public class SendGiftUI : UIBase
{
    private const string TabSend = "BtnSend";
    private const string TabGet = "BtnGet";
    private const string TabRecord = "BtnRecord";

    private GameObject m_CloseBtn;
    private GameObject m_BlockPage;
    private GameObject m_BtnSend;
    private GameObject m_BtnGet;
    private GameObject m_BtnRecord;
    private GameObject m_RedDotSG;
    private SGSendGroup m_SendGroup;
    private GameObject m_GetGroup;
    private GameObject m_RecordGroup;
    private Text m_GetList;
    private Text m_RecordList;

    public SendGiftUI() : base(Layer.Third)
    {
    }

    public override void init()
    {
        m_CloseBtn = UIGameObject.transform.Find("CloseBtn").gameObject;
        m_BlockPage = UIGameObject.transform.Find("BG/BlockPage").gameObject;
        m_BtnSend = UIGameObject.transform.Find("Tab/" + TabSend).gameObject;
        m_BtnGet = UIGameObject.transform.Find("Tab/" + TabGet).gameObject;
        m_BtnRecord = UIGameObject.transform.Find("Tab/" + TabRecord).gameObject;
        m_RedDotSG = UIGameObject.transform.Find("Tab/" + TabGet + "/RedDot").gameObject;
        m_SendGroup = UIGameObject.transform.Find("SendGroup").GetComponent<SGSendGroup>();
        m_GetGroup = UIGameObject.transform.Find("GetGroup").gameObject;
        m_RecordGroup = UIGameObject.transform.Find("RecordGroup").gameObject;
        m_GetList = UIGameObject.transform.Find("GetGroup/Text").GetComponent<Text>();
        m_RecordList = UIGameObject.transform.Find("RecordGroup/Text").GetComponent<Text>();

        AddButtonEvent(m_CloseBtn, ClickClose, EffectSound.UI_Close);
        AddButtonEvent(m_BlockPage, ClickClose, EffectSound.UI_Close);
        AddButtonEvent(m_BtnSend, ClickTab, EffectSound.UI_Page);
        AddButtonEvent(m_BtnGet, ClickTab, EffectSound.UI_Page);
        AddButtonEvent(m_BtnRecord, ClickTab, EffectSound.UI_Page);
    }

    public override void showUI()
    {
        Open(TabSend);
    }

    /// <summary>
    /// args[0] is the button object of the tab to open (only its name counts).
    /// </summary>
    public override void showUI(params object[] args)
    {
        GameObject tab = args.Length > 0 ? args[0] as GameObject : null;
        Open(tab != null ? tab.name : TabSend);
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

    public void EnableRedDotSG(bool enable)
    {
        m_RedDotSG.SetActive(enable);
    }

    private void Open(string tab)
    {
        base.showUI();
        MessageHandler.instance.AddBoradcastListener(MessageTypeID.S_GIFT_FIRST_SEND_RESPONSE, RecvSendGift);
        HotKeyManager.Escmanger.Remove(hideUI);
        HotKeyManager.Escmanger.Add(hideUI);
        EnableRedDotSG(NotifyCenter.instance.SendGiftMessage);
        ShowTab(tab);

        if (NotifyCenter.instance.SendGiftTimeout)
        {
            NotifyCenter.instance.SendGiftTimeout = false;
            UIManager.instance.GetUI<MessageBoxUI>().ShowLobbyWindow(StringTable_AMFConfig.instance.GetString(51009), MessageBoxType.BOX_OK, null, null);
        }
    }

    /// <summary>
    /// An unknown name opens BtnSend.
    /// </summary>
    private void ShowTab(string tab)
    {
        if (tab != TabGet && tab != TabRecord)
        {
            tab = TabSend;
        }
        m_SendGroup.gameObject.SetActive(tab == TabSend);
        m_GetGroup.SetActive(tab == TabGet);
        m_RecordGroup.SetActive(tab == TabRecord);

        switch (tab)
        {
            case TabSend:
                m_SendGroup.Rest();
                m_SendGroup.UpdateInfo();
                break;
            case TabGet:
                m_GetList.text = ListText(User.instance.sendGiftData.NotifyList);
                break;
            case TabRecord:
                m_RecordList.text = ListText(User.instance.sendGiftData.RecordList);
                break;
        }
    }

    /// <summary>
    /// One line a gift: giver, receiver and when it was made.
    /// </summary>
    private static string ListText(List<NotifyData> list)
    {
        StringBuilder text = new StringBuilder();
        if (list != null)
        {
            foreach (NotifyData data in list)
            {
                text.AppendLine(string.Format("{0} > {1}  {2}", data.senderName, data.targerName, TimerManager.instance.TransStringTimeTotal(data.createTime)));
            }
        }
        return text.ToString();
    }

    /// <summary>
    /// The answer to a gift sent (its error code): a refusal shows its text; a gift given takes the
    /// chosen items from the player's items, the send tab starts over and the gift lists are asked
    /// for again, so the records list it.
    /// </summary>
    private void RecvSendGift(object obj)
    {
        if (!MessageErrorCodeManager.instance.CheckReturnSucess(obj.ToString(), MessageBoxPos.Msg))
        {
            return;
        }
        foreach (SSimpleItem item in m_SendGroup.GetComponentInChildren<SGSelectItemGroup>().DicSelectItem)
        {
            for (int i = 0; i < item.getCount(); i++)
            {
                ItemBoxController.Instance.TakeOne(item);
            }
        }
        (StageManager.instance.getStageByType(StageType.STAGE_MAIN) as MainStage).UpdateSendGiftNotifyData();
        ShowTab(TabSend);
    }

    private void ClickTab(GameObject obj)
    {
        ShowTab(obj.name);
    }

    private void ClickClose(GameObject obj)
    {
        hideUI();
    }
}

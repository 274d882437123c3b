/*
 * Shows two scrolling text logs in one panel: a hall log fed by server broadcasts and a personal
 * log fed by setPlayerContent. Each new batch is turned into rich-text lines, coloured by item
 * class and with placeholder text for empty draws, then trimmed to a cap and joined into one Text.
 * That Text is rewritten only while its scroll view is active. SetFocus shows one view, hides the
 * other and redraws the shown one, so lines added while a view was hidden appear when its tab is
 * opened. Disabling the panel unsubscribes from the broadcast and drops every stored line.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using Sw8Share;

public class Quanotra_Record : MonoBehaviour
{

    /// <summary>
    /// Serializable so each tab can be set up in the Inspector as a focused and unfocused image
    /// pair plus the button that selects the tab.
    /// </summary>
    [Serializable]    
    public struct QuanotraTab
    {
        public Image image_Focuse;
        public Image image_UnFocuse;
        public Button Btn;
    }

    //Mono Element------------------------------
    public QuanotraController main_Controller;
    public Text HallRecordText;
    public Text PersionRecordText;
    public ScrollRect HallRecord_ScrollRect;
    public ScrollRect PersionRecord_ScrollRect;

    [SerializeField]
    QuanotraTab HallTag;
    [SerializeField]
    QuanotraTab PresonalTag;
    //-----------------------------------------
    //Mono Variable-----------------------------
    private List<MarqueeTextContainer> HallRecordList = new List<MarqueeTextContainer>();
    /// <summary>
    /// Personal lines are stored already formatted, with no raw records behind them; the list is
    /// capped at 200.
    /// </summary>
    private List<string> PersionRecordList = new List<string>();
    /// <summary>
    /// Formatted hall lines, cleared and rebuilt from HallRecordList on every setHallContent call.
    /// </summary>
    private List<string> HallRecordList_string = new List<string>();
    //-----------------------------------------

    void OnEnable ()
    {
        // The listener is registered while the panel is enabled and removed in OnDisable, so
        // broadcasts that arrive while the panel is closed are not recorded.
        MessageHandler.instance.AddBoradcastListener(MessageTypeID.S_QUANOTRA_BROADCAST_HALL_RECORD, Receive_S_QUANOTRA_BROADCAST_HALL_RECORD);

        // The hall tab is the one shown each time the panel opens.
        SetFocus(true);

        // Repeats setDown after a 0.01-second delay, in addition to the call made inside SetFocus.
        InvokeAction.InvokeCoroutine(this, () =>
        {
            setDown();
        }, 0.01f);
    }

    void OnDisable ()
    {
        MessageHandler.instance.RemoveBoradcastListener(MessageTypeID.S_QUANOTRA_BROADCAST_HALL_RECORD);

        // Both logs start empty on the next open, so personal results added before closing are not
        // kept.
        PersionRecordList.Clear();
        HallRecordList.Clear();
        HallRecordList_string.Clear();
        HallRecord_ScrollRect.gameObject.SetActive(false);
        PersionRecord_ScrollRect.gameObject.SetActive(false);
        HallRecordText.text = string.Empty;
        PersionRecordText.text = string.Empty;

        setDown();
    }

    #region 個人紀錄
    /// <summary>
    /// Appends one formatted line per draw result to the personal log in list order, then refreshes
    /// the log without forcing a scroll. An empty list returns before any refresh.
    /// </summary>
    public void setPlayerContent(List<QuanotraDrawResult> m_drawItems)
    {
        if (m_drawItems.Count == 0)
            return;

        SSimpleItem sSimpleItem = null;
        for (int j = 0; j < m_drawItems.Count; j++)
        {
            // A draw with no item becomes a placeholder with id Thank and count 1. That id skips
            // the item lookup below and shows text 6010017.
            if (m_drawItems[j].getItem() == null)
            {
                SSimpleItem Thank = new SSimpleItem();
                Thank.setCount(1);
                Thank.setItemId("Thank");
                Thank.setSn("Thank");
                sSimpleItem = Thank;
            }
            else
            {
                sSimpleItem = m_drawItems[j].getItem();
            }

            string itemId = sSimpleItem.getItemId();

            string formatStr = string.Empty;
            ItemData itemData = null;

            if (itemId != "Thank")
            {
                itemData = ItemBoxController.Instance.GetItem(itemId);

                if (itemData != null && itemData.classId == 6)
                {
                    formatStr = string.Format(StringTable_AMFConfig.instance.GetString(6010012), sSimpleItem.getRefineLevel(), formatStr);
                }

                // Point items (class 5) use the item name as a format string, filled with the
                // first dynamic value as a whole number with group separators; for example, 12000
                // is shown as 12,000 under a comma culture.
                if (itemData != null && itemData.classId == 5)                          //點數
                {
                    formatStr = string.Format(itemData.name, Convert.ToInt32(sSimpleItem.getDynamicValues()[0]).ToString("N0"));
                    formatStr = "<color=#FFEE59FF>" + formatStr + "</color>";
                }
                else if (itemData != null && itemData.classId == 6)                     //老虎機局部免費
                {
                    // Class 6 uses template 6010012 with the refine level and the item name, shown
                    // in purple.
                    formatStr = string.Format(StringTable_AMFConfig.instance.GetString(6010012), sSimpleItem.getRefineLevel(), itemData.name);
                    formatStr = "<color=#BD66C6>" + formatStr + "</color>";
                }
                else if (itemData != null && itemId != "Thank")
                {
                    // Any other known item shows its name in blue. An unknown id leaves formatStr
                    // empty, so the line still appears, with a blank name.
                    formatStr = "<color=#277Fe7>" + itemData.name + "</color>";
                }
            }
            else
            {
                formatStr = StringTable_AMFConfig.instance.GetString(6010017);
            }

            // Template 6010007 receives the formatted name and the item count.
            string itemInfo = string.Format(StringTable_AMFConfig.instance.GetString(6010007), formatStr, sSimpleItem.getCount());

            PersionRecordList.Add(itemInfo);
        }

        UpDatePersonalScore();
    }

    /// <summary>
    /// Trims the personal log and, when its view is active, redraws it. When isSetDown is true the
    /// view always snaps; otherwise it snaps only under the threshold rule below.
    /// </summary>
    private void UpDatePersonalScore(bool isSetDown = false)
    {
        if (PersionRecordList.Count == 0)
            return;

        // Drops the oldest lines from the front; for example, 230 lines lose the first 30. This
        // trim runs even while the view is hidden.
        if (PersionRecordList.Count > 200)
        {
            int remove = PersionRecordList.Count - 200;
            PersionRecordList.RemoveRange(0, remove);
        }

        // While the view is hidden the text is left stale; SetFocus(false) redraws it when the tab
        // is opened.
        if (!PersionRecord_ScrollRect.gameObject.activeSelf)
            return;

        PersionRecordText.text = string.Empty;
        PersionRecordText.text = string.Join("\n", PersionRecordList.ToArray());

        if (isSetDown == true)
            PersionRecord_ScrollRect.content.SetPositionY(PersionRecord_ScrollRect.content.sizeDelta.y*0.02f);
        else
        {
            // The threshold is 10 lines' share of the scrollbar. With 100 lines, move is 0.1, so
            // the view snaps only while the scrollbar value is at most 0.1; with 20 or fewer lines
            // it always snaps. Because count is a float, the division is not truncated.
            float first_Size = 10;
            float count = PersionRecordList.Count;

            float move = first_Size / count;

            if (PersionRecord_ScrollRect.verticalScrollbar.value <= move || PersionRecordList.Count <= 20)
                PersionRecord_ScrollRect.content.SetPositionY(PersionRecord_ScrollRect.content.sizeDelta.y * 0.02f);
        }
    }
    #endregion

    #region 大廳紀錄
    /// <summary>
    /// Adds a broadcast batch to the hall log, keeps the newest 100 records and rebuilds every hall
    /// line from scratch. A null or empty batch changes nothing.
    /// </summary>
    public void setHallContent(List<MarqueeTextContainer> list, bool isSetDown = false)
    {
        if (list == null || list.Count == 0)
            return;

        if (HallRecordList == null || HallRecordList.Count == 0)
        {
            // The first batch is stored as the list object itself, so later AddRange and
            // RemoveRange calls change that same list.
            HallRecordList = list;
        }
        else
        {
            HallRecordList.AddRange(list);
        }

        // For example, 90 stored records plus a batch of 20 gives 110, and the oldest 10 are
        // removed.
        if (HallRecordList.Count > 100)
        {
            int remove = HallRecordList.Count - 100;
            HallRecordList.RemoveRange(0, remove);
        }

        HallRecordList_string.Clear();

        for (int j = 0; j < HallRecordList.Count; j++)
        {
            string nick = HallRecordList[j].getName();
            string nickName = User.NickNameDefaultFormat(nick, 15);

            SSimpleItem item = HallRecordList[j].getItem();
            ItemData itemData = null;
            string formatStr = string.Empty;
            itemData = ItemBoxController.Instance.GetItem(item.getItemId());

            string itemRowColorStr = string.Empty;

            // Records whose item id has no ItemData are skipped.
            if (itemData == null)
                continue;

            // Uses the same colour and format rules as the personal log: class 5 shows points,
            // class 6 uses the refine template, and every other class shows the plain name in
            // blue.
            if (itemData.classId == 5)                          //點數
            {
                formatStr = string.Format(itemData.name, Convert.ToInt32(item.getDynamicValues()[0]).ToString("N0"));
                itemRowColorStr = "<color=#FFEE59FF>" + formatStr + "</color>";
            }
            else if (itemData.classId == 6)                     //老虎機局部免費
            {
                formatStr = string.Format(StringTable_AMFConfig.instance.GetString(6010012), item.getRefineLevel(), itemData.name);
                itemRowColorStr = "<color=#BD66C6>" + formatStr + "</color>";
            }
            else
            {
                itemRowColorStr = "<color=#277Fe7>" + itemData.name + "</color>";
            }

            // Template 6010011 takes the formatted nickname, the coloured item text and the item
            // count.
            string contentString = string.Format(StringTable_AMFConfig.instance.GetString(6010011), nickName, itemRowColorStr, item.getCount());
            HallRecordList_string.Add(contentString);
        }

        UpDateHallScore(isSetDown);
    }

    /// <summary>
    /// Redraws the hall text only when there are lines and the hall view is active. The snap
    /// threshold is 5 lines' share, so 50 lines give 0.1, and the view always snaps at 15 lines or
    /// fewer.
    /// </summary>
    private void UpDateHallScore(bool isSetDown = false)
    {
        if (HallRecordList_string == null || HallRecordList_string.Count == 0)
            return;

        if (!HallRecord_ScrollRect.gameObject.activeSelf)
            return;

        HallRecordText.text = string.Empty;
        HallRecordText.text = string.Join("\n", HallRecordList_string.ToArray());
        if (isSetDown == true)
            HallRecord_ScrollRect.content.SetPositionY(HallRecord_ScrollRect.content.sizeDelta.y * 0.02f);
        else
        {
            float first_Size = 5;
            float count = HallRecordList_string.Count;

            float move = first_Size / count;

            if (HallRecord_ScrollRect.verticalScrollbar.value <= move || HallRecordList_string.Count <= 15)
                HallRecord_ScrollRect.content.SetPositionY(HallRecord_ScrollRect.content.sizeDelta.y * 0.02f);
        }
    }
    #endregion

    /// <summary>
    /// The focused tab's button is made non-interactable, so clicking the active tab again has no
    /// effect.
    /// </summary>
    public void HallRecordClick ()
    {
        SetFocus(true);
    }

    public void PersonalRecordClick ()
    {
        SetFocus(false);
    }

    /// <summary>
    /// Snaps both views first, then swaps which tab looks focused, shows only the chosen scroll
    /// view and redraws it with a forced snap. This redraw is what makes lines received while the
    /// view was hidden visible.
    /// </summary>
    private void SetFocus(bool isHall)
    {
        setDown();

        if (isHall)
        {
            HallTag.Btn.interactable = false;
            HallTag.image_Focuse.gameObject.SetActive(true);
            HallTag.image_UnFocuse.gameObject.SetActive(false);
            PresonalTag.Btn.interactable = true;
            PresonalTag.image_Focuse.gameObject.SetActive(false);
            PresonalTag.image_UnFocuse.gameObject.SetActive(true);

            HallRecord_ScrollRect.gameObject.SetActive(true);
            PersionRecord_ScrollRect.gameObject.SetActive(false);
            UpDateHallScore(true);
        }
        else
        {
            HallTag.Btn.interactable = true;
            HallTag.image_Focuse.gameObject.SetActive(false);
            HallTag.image_UnFocuse.gameObject.SetActive(true);
            PresonalTag.Btn.interactable = false;
            PresonalTag.image_Focuse.gameObject.SetActive(true);
            PresonalTag.image_UnFocuse.gameObject.SetActive(false);

            HallRecord_ScrollRect.gameObject.SetActive(false);
            PersionRecord_ScrollRect.gameObject.SetActive(true);
            UpDatePersonalScore(true);
        }
    }

    //Event--------------------------------------
    private void Receive_S_QUANOTRA_BROADCAST_HALL_RECORD(object obj)
    {
        // Messages that are not an SQuanotraBroadCastHallRecord are ignored, and a batch whose
        // error code fails CheckReturnSucess is not added.
        SQuanotraBroadCastHallRecord responseVO = obj as SQuanotraBroadCastHallRecord;
        if (responseVO == null) return;
        if (!MessageErrorCodeManager.instance.CheckReturnSucess(responseVO.getErrorCode().ToString(), MessageBoxPos.Msg))
        {
            return;
        }
        setHallContent(responseVO.getRecords());
    }
    //-------------------------------------------

    private void setDown()
    {
        //setDown
        HallRecord_ScrollRect.content.SetPositionY(HallRecord_ScrollRect.content.sizeDelta.y * 0.02f);
        // Moves both views, including the hidden one, to the same position the refresh methods use
        // when isSetDown is true.
        PersionRecord_ScrollRect.content.SetPositionY(PersionRecord_ScrollRect.content.sizeDelta.y * 0.02f);
    }
}

/*
 * Fills a scroll view with one pooled grid entry per purchase item, setting each entry's texts,
 * icon, badge and end time. The dictionary overload orders the items and hands them to the list
 * overload. That overload reuses existing entries under the scroll content, creates more from the
 * prototype and hides any spare ones. monthEndTime and weekEndTime are static, so values written
 * elsewhere appear the next time any list is built. The IsShowDailyRewardUI flag, which is set
 * elsewhere, is used up once by showDailyRewardUI.
 */
using Effect;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using DG.Tweening;

[Serializable]
public class DepositScrollRect
{
    [SerializeField]
    private ScrollRect scrollRect;

    [SerializeField]
    private DepositGridItem itemPrototype;

    [SerializeField]
    private List<Sprite> sprites;

    /// <summary>
    /// Holds -1 until an end time is written; read for MONTH and WEEK entries each time the list is
    /// built.
    /// </summary>
    public static long monthEndTime = -1;
    public static long weekEndTime = -1;

    public static Dictionary<string, long> endTimes;

    /// <summary>
    /// Set to true elsewhere and cleared by showDailyRewardUI, so the daily reward UI opens at most
    /// once per setting.
    /// </summary>
    public static bool IsShowDailyRewardUI = false;

    public void UpdateGridItemList(Dictionary<string, IPurchaseItemInfo> PurchaseItemInfoDic)
    {
        // The waiting UI stays up until the list overload hides it at its end.
        UIManager.instance.SetWaitingUIshow(true, 0, false, 0);
        List<KeyValuePair<string, IPurchaseItemInfo>> sortList = new List<KeyValuePair<string, IPurchaseItemInfo>>(PurchaseItemInfoDic);
        // Sorts ascending by getFromValueNum before the special types are pulled to the front.
        sortList.Sort((x, y) => { return x.Value.getFromValueNum().CompareTo(y.Value.getFromValueNum()); });

        // Each pass moves the first item of that type to index 0, so later types land in front of
        // earlier ones. For example, sorted [EXCHANGE 100, FREE_EXCHANGE, WEEK, MONTH] becomes
        // [MONTH, WEEK, FREE_EXCHANGE, EXCHANGE 100]. Only the first item of each type moves, and
        // a type with no item is skipped.
        PurchaseType[] ptArray = { PurchaseType.FREE_EXCHANGE, PurchaseType.WEEK, PurchaseType.MONTH };

        for (int i = 0; i < ptArray.Length; i++)
        {
            PurchaseType pt = ptArray[i];
            var elememt = sortList.Where(x => x.Value.getType() == (int)pt).ToArray();

            if (elememt.Length > 0)
            {
                sortList.Remove(elememt[0]);
                sortList.Insert(0, elememt[0]);
            }
        }

        UpdateGridItemList(sortList);
    }

    public void UpdateGridItemList(List<KeyValuePair<string, IPurchaseItemInfo>> itmeList)
    {
        // Existing DepositGridItem children are queued for reuse in hierarchy order. Each list
        // item takes one from the queue, and a new copy of itemPrototype is made only when the
        // queue is empty.
        Queue<DepositGridItem> gridItemQueue = new Queue<DepositGridItem>(scrollRect.content.GetComponentsInChildren<DepositGridItem>());

        foreach (KeyValuePair<string, IPurchaseItemInfo> singleItem in itmeList)
        {
            DepositGridItem gridItem = (gridItemQueue.Count > 0 ? gridItemQueue.Dequeue() : GameObject.Instantiate(itemPrototype.gameObject).GetComponent<DepositGridItem>());
            // The dictionary key becomes the object name; ExchangePage.ClickExchangeCoinBtn looks
            // the item up in ExchangeDataDic by the clicked object's name.
            gridItem.name = singleItem.Key;
            gridItem.transform.SetParent(scrollRect.content, false);
            gridItem.transform.localScale = Vector3.one;
            gridItem.gameObject.SetActive(true);
            gridItem.TextDetail.gameObject.SetActive(true);
            gridItem.TextTimeLeft.gameObject.SetActive(false);


            IPurchaseItemInfo info = singleItem.Value;

            int keyOfStringTable = 0;
            // A text that parses as an int is treated as a string-table key and replaced by that
            // string; any other text is shown as given. For example, "25" becomes GetString(25),
            // while "Gold" stays "Gold".
            String fromText = int.TryParse(info.getFromText(), out keyOfStringTable) ? StringTable_AMFConfig.instance.GetString(keyOfStringTable) : info.getFromText();
            String toText = int.TryParse(info.getToText(), out keyOfStringTable) ? StringTable_AMFConfig.instance.GetString(keyOfStringTable) : info.getToText();
            switch ((PurchaseType)info.getType())
            {
                case PurchaseType.DEPOSIT:
                    gridItem.TextFrom.text = String.Format("{0}{1}", fromText, info.getFromValue());
                    // N0 adds group separators and drops decimals, e.g. 12000 shows as "12,000"
                    // under a culture that groups with commas.
                    gridItem.TextTo.text = String.Format("{0:N0} {1}", info.getToValueNum(), toText);
                    break;
                case PurchaseType.EXCHANGE:
                    gridItem.TextFrom.text = String.Format("{0:N0} {1}", info.getFromValue(), fromText);
                    gridItem.TextTo.text = String.Format("{0:N0} {1}", info.getToValueNum(), toText);
                    break;
                case PurchaseType.MONTH:
                    // The text holds two variants split by '#'. In OfficalWeb mode index 1 follows
                    // the value; otherwise index 0 precedes it.
                    string[] MonthArray = fromText.Split('#');
                    gridItem.TextFrom.text = (UtilityConfig.GetGameSetting().e_DepositMode == DepositMode.OfficalWeb ? String.Format("{0:N0} {1}", info.getFromValue(), MonthArray[1]) : String.Format("{0}{1}", MonthArray[0], info.getFromValue()));
                    gridItem.TextTo.text = toText;
                    gridItem.UpDateEndTime(monthEndTime, 1301026);
                    break;
                case PurchaseType.WEEK:
                    string[] WeekArray = fromText.Split('#');
                    gridItem.TextFrom.text = (UtilityConfig.GetGameSetting().e_DepositMode == DepositMode.OfficalWeb ? String.Format("{0:N0} {1}", info.getFromValue(), WeekArray[1]) : String.Format("{0}{1}", WeekArray[0], info.getFromValue()));
                    gridItem.TextTo.text = toText;
                    gridItem.UpDateEndTime(weekEndTime, 60200127);
                    break;
                case PurchaseType.FREE_EXCHANGE:
                    // A free exchange has no fixed price, so the from text is cleared.
                    gridItem.TextFrom.text = String.Empty;
                    gridItem.TextTo.text = toText;
                    break;
            }

            gridItem.TextDetail.text = (int.TryParse(info.getEventDesc(), out keyOfStringTable)) ? StringTable_AMFConfig.instance.GetString(keyOfStringTable) : info.getEventDesc();

            // Sprites are matched by the icon id's file name without extension, e.g.
            // "icons/coin.png" matches a sprite named "coin". If none matches, a sprite named
            // "other" is used; if that is missing too, the image gets no sprite.
            var iconList = sprites.Where(x => x.name == Path.GetFileNameWithoutExtension(info.getIconId())).ToArray();
            var notFoundList = sprites.Where(x => x.name == "other").ToArray();
            gridItem.ItemIMG.sprite = (iconList.Length > 0 ? iconList[0] : (notFoundList.Length > 0 ? notFoundList[0] : null));
            gridItem.ItemIMG.rectTransform.sizeDelta = new Vector2(94, 94);

            gridItem.HotIMG.SetActive(info.isRecommand());
            gridItem.ScrollDragChild.DragChildSet(scrollRect);
        }

        // Pooled entries left over from a longer earlier list are hidden rather than destroyed, so
        // a shorter list shows no stale rows.
        while (gridItemQueue.Count > 0)
        {
            gridItemQueue.Dequeue().gameObject.SetActive(false);
        }

        UIManager.instance.SetWaitingUIshow(false, 0, false, 0);
    }

    public void showDailyRewardUI(object obj)
    {
        // Returns unless the flag was set. The flag is cleared before the UI opens, so repeated
        // calls do nothing.
        if (!IsShowDailyRewardUI)
        {
            return;
        }

        IsShowDailyRewardUI = false;
        UIManager.instance.SetWaitingUIshow(true, 8000136, false, 0);
        UIManager.instance.GetUI<MainStageUI>().OpenDailyRewardUI(null);
        LoginConfig.IshasFirstRewardPlayer = true;
        UIManager.instance.GetUI<MainStageUI>().DailyRewardBtn.SetActive(true);
        UIManager.instance.SetWaitingUIshow(false, 0, false, 0);
    }

}

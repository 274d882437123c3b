/*
 * Shows a summary of a batch of draws from the controller, printed one line at a time. setContent
 * merges the draw results into ItemsDic by prize kind, formats one line per entry into InfoList
 * and starts printInfo. printInfo appends a line and reschedules itself every printSpeed seconds
 * until every line is shown. When printing ends, or when the window closes before that final step
 * has run, the controller's record update and marquee post are called.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Sw8Share;

public class Quanotra_Speed : MonoBehaviour 
{
    public Text m_Content;
    public QuanotraController main_Controller;
    public Scrollbar m_Scrollbar;

    /// <summary>
    /// Index of the next InfoList line to print; setContent resets it to 0.
    /// </summary>
    private int printNum = 0;

    /// <summary>
    /// Merged prizes keyed by a string that depends on the prize kind; the values are copies made
    /// by getNewSSimpleitem.
    /// </summary>
    private Dictionary<string, SSimpleItem> ItemsDic = new Dictionary<string, SSimpleItem>();
    private List<string> InfoList = new List<string>();

    /// <summary>
    /// Seconds between printed lines; with the default of 0.5, eight lines take about four seconds.
    /// </summary>
    public float printSpeed = 0.5f;

    void OnEnable()
    {
        HotKeyManager.Escmanger.Add(CloseWindow);
    }

    void OnDisable()
    {
        HotKeyManager.Escmanger.Remove(CloseWindow);

        // InfoList is cleared only by the final delayed step of printInfo, so a non-empty list
        // here means that step has not run. The record update and marquee post are then made here
        // instead.
        if (InfoList.Count > 0)
        {
            main_Controller.SpeedExchangeUpdateRecord();
            main_Controller.MARQUEEPOST();
        }

        InfoList.Clear();
        ItemsDic.Clear();
        m_Content.text = string.Empty;
    }

    public void CloseWindow ()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Rebuilds the summary from main_Controller.getdrawItems and restarts printing from the first
    /// line; the header replaces any earlier text.
    /// </summary>
    public void setContent()
    {
        InfoList.Clear();
        ItemsDic.Clear();

        List<QuanotraDrawResult> drawItems = main_Controller.getdrawItems;

        // The header comes from template 6010020 and holds the total number of draws, counted
        // before merging.
        m_Content.text = string.Format(StringTable_AMFConfig.instance.GetString(6010020), drawItems.Count) + "\n";

        SSimpleItem item;

        //分類
        for (int i = 0; i < drawItems.Count; i++)
        {
            // A draw with no item becomes a Thank placeholder with count 1, as in Quanotra_Record.
            if (drawItems[i].getItem() == null)
            {
                SSimpleItem Thank = new SSimpleItem();
                Thank.setCount(1);
                Thank.setItemId("Thank");
                Thank.setSn("Thank");
                item = Thank;
            }
            else
            {
                item = drawItems[i].getItem();
            }

            ItemData itemData = ItemBoxController.Instance.GetItem(item.getItemId());

            // Point items are keyed by their value alone, so different class 5 items with the same
            // value share one entry. For example, two draws of a 500-point prize, each with count
            // 1, become one entry with count 2.
            if (itemData != null && itemData.classId == 5)                                  //點數
            {
                string score = Convert.ToInt32(item.getDynamicValues()[0]).ToString();

                if (ItemsDic.ContainsKey(score))
                {
                    int NewCount = ItemsDic[score].getCount() + item.getCount();
                    ItemsDic[score].setCount(NewCount);
                }
                else
                {
                    SSimpleItem ExistItem = getNewSSimpleitem(item);
                    ItemsDic.Add(score, ExistItem);
                }
            }
            else if (itemData != null && itemData.classId == 6)                             //老虎機局部免費
            {
                // Class 6 items are keyed by the id followed by the refine level, so the same item
                // at levels 2 and 3 gives two entries.
                string Key = item.getItemId() + item.getRefineLevel().ToString();

                if (ItemsDic.ContainsKey(Key))
                {
                    int NewCount = ItemsDic[Key].getCount() + item.getCount();
                    ItemsDic[Key].setCount(NewCount);
                }
                else
                {
                    SSimpleItem ExistItem = getNewSSimpleitem(item);
                    ItemsDic.Add(Key, ExistItem);
                }
            }
            else if (itemData != null && itemData.classId == 7)                             //指定點數
            {
                // Fixed-point prizes are grouped by id plus count, and each draw adds 1 instead of
                // the item's count; the count is displayed back later as the part of the key after
                // the item id.
                string Key = item.getItemId() + item.getCount();

                if (ItemsDic.ContainsKey(Key))
                {
                    int NewCount = ItemsDic[Key].getCount() + 1;
                    ItemsDic[Key].setCount(NewCount);
                }
                else
                {
                    SSimpleItem ExistItem = getNewSSimpleitem(item);
                    ExistItem.setCount(1);
                    ItemsDic.Add(Key, ExistItem);
                }
            }
            else
            {
                // Every other item, including items with no ItemData, is keyed by its id, and the
                // counts are summed.
                if (ItemsDic.ContainsKey(item.getItemId()))
                {
                    int NewCount = ItemsDic[item.getItemId()].getCount() + item.getCount();
                    ItemsDic[item.getItemId()].setCount(NewCount);
                }
                else
                {
                    SSimpleItem ExistItem = getNewSSimpleitem(item);
                    ItemsDic.Add(item.getItemId(), ExistItem);
                }
            }
        }
        //分類後印出
        foreach (KeyValuePair<string, SSimpleItem> kvp in ItemsDic)
        {
            // For class 5 entries the key is the value, so the id and dynamic values come from the
            // first draw stored under that key.
            string itemId = kvp.Value.getItemId();

            string formatStr = string.Empty;
            ItemData itemData = null;

            // Uses the same formatting as the personal log, plus class 7, which shows the name
            // followed by the count taken from the key.
            if (itemId != "Thank")
            {
                itemData = ItemBoxController.Instance.GetItem(itemId);

                if (itemData != null && itemData.classId == 6)
                {
                    formatStr = string.Format(StringTable_AMFConfig.instance.GetString(6010012), kvp.Value.getRefineLevel(), formatStr);
                }

                if (itemData != null && itemData.classId == 5)                          //點數
                {
                    formatStr = string.Format(itemData.name, Convert.ToInt32(kvp.Value.getDynamicValues()[0]).ToString("N0"));
                    formatStr = "<color=#FFEE59FF>" + formatStr + "</color>";
                }
                else if (itemData != null && itemData.classId == 6)                     //老虎機局部免費
                {
                    formatStr = string.Format(StringTable_AMFConfig.instance.GetString(6010012), kvp.Value.getRefineLevel(), itemData.name);
                    formatStr = "<color=#BD66C6>" + formatStr + "</color>";
                }
                else if (itemData != null && itemData.classId == 7)                     //指定區
                {
                    // Keeps the part of the key after the item id, which is the count.
                    string FirstNumber = kvp.Key.Substring(itemId.Length);
                    formatStr = itemData.name + string.Format("({0})", FirstNumber); ;
                    formatStr = "<color=#277Fe7>" + formatStr + "</color>";
                }
                else if (itemData != null && itemId!="Thank")
                {
                    formatStr = "<color=#277Fe7>" + itemData.name + "</color>";
                }
            }
            else
            {
                formatStr = StringTable_AMFConfig.instance.GetString(6010017);
            }

            // Each line is the formatted name, then " X ", then the merged count; a prize drawn
            // three times ends in "X 3".
            string contentString = string.Format("{0} X {1}", formatStr, kvp.Value.getCount());
            InfoList.Add(contentString);
        }

        printNum = 0;

        printInfo();
    }

    /// <summary>
    /// Prints the next line and schedules itself again after printSpeed seconds. Once printNum
    /// reaches the end, it schedules the final step 0.5 seconds later instead.
    /// </summary>
    private void printInfo ()
    {
        // After the last line has been printed, the lists are cleared when the records are updated
        // so OnDisable does not update the records a second time.
        if (printNum >= InfoList.Count)
        {
            InvokeAction.InvokeCoroutine(this, () =>
            {
                // Checked again after the delay because a setContent call in between resets
                // printNum and refills the lists. In that case the new lines are kept, though the
                // update and marquee calls still run.
                if (printNum >= InfoList.Count)
                {
                    InfoList.Clear();
                    ItemsDic.Clear();
                }
                main_Controller.SpeedExchangeUpdateRecord();
                main_Controller.MARQUEEPOST();
            }, 0.5f);

            GC.Collect();
            return;
        }

        m_Content.text = m_Content.text + InfoList[printNum] + "\n";
        
        m_Scrollbar.value = 0;

        printNum++;

        InvokeAction.InvokeCoroutine(this, () => 
        {
            printInfo();
        }, printSpeed);
    }

    /// <summary>
    /// Copies each field into a new SSimpleItem, so summing counts in ItemsDic leaves the
    /// controller's draw results unchanged.
    /// </summary>
    private SSimpleItem getNewSSimpleitem(SSimpleItem item)
    {
        SSimpleItem NewItem = new SSimpleItem();
        NewItem.setCount(item.getCount());
        NewItem.setDynamicValues(item.getDynamicValues());
        NewItem.setExpireTime(item.getExpireTime());
        NewItem.setItemId(item.getItemId());
        NewItem.setRefineEndTime(item.getRefineEndTime());
        NewItem.setRefineLevel(item.getRefineLevel());
        NewItem.setSn(item.getSn());

        return NewItem;
    }
}

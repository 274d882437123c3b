/*
 * Shows a summary of items turned into coins: a header line with the coin total, then one line per
 * item group, each appended after a delay. setContent drops entries whose item lookup fails or
 * whose class is not 5, groups the rest and builds the display strings. It then starts printInfo,
 * which reschedules itself every printSpeed seconds until every line is shown. Closing or
 * disabling the window clears the item box's gold-card flag and refreshes its item list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Itembox_GetAllCoinWindow : MonoBehaviour
{
    public Text m_Content;
    public Scrollbar m_Scrollbar;

    private Dictionary<string, SSimpleItem> ItemsDic = new Dictionary<string, SSimpleItem>();
    private List<string> InfoList = new List<string>();

    private int printNum = 0;
    public float printSpeed = 0.3f;

    void OnEnable()
    {
        // Lets the Esc key close the window; OnDisable removes the handler again.
        HotKeyManager.Escmanger.Add(CloseWindow);
    }

    void OnDisable()
    {
        UIManager.instance.GetUI<ItemBoxUI>().isChangeGoldCard = false;
        UIManager.instance.GetUI<ItemBoxUI>().updatePlayerItem();
        HotKeyManager.Escmanger.Remove(CloseWindow);
        // Clearing the lists and text means a re-enabled window starts empty.
        InfoList.Clear();
        ItemsDic.Clear();
        m_Content.text = string.Empty;
    }

    public void CloseWindow()
    {
        UIManager.instance.GetUI<ItemBoxUI>().isChangeGoldCard = false;
        UIManager.instance.GetUI<ItemBoxUI>().updatePlayerItem();
        // Destroying the object also runs OnDisable, which unregisters the Esc handler.
        GameObject.Destroy(gameObject);
    }

    /// <summary>
    /// 外部叫用設定方法
    /// </summary>
    public void setContent(List<SSimpleItem> list, long coinValue)
    {
        // 清除之前紀錄
        InfoList.Clear();
        ItemsDic.Clear();

        SSimpleItem target;
        // N0 adds group separators, e.g. 1234567 becomes "1,234,567" under an English culture. The
        // colored value is then inserted into string-table entry 6010802.
        string coint_str = string.Format("<color=#00DEFFFF> {0} </color>", coinValue.ToString("N0"));
        m_Content.text = string.Format(StringTable_AMFConfig.instance.GetString(6010802), coint_str) + "\n";

        // 整理道具，依道具不同放置不同容器
        for (int i = 0; i < list.Count; i++)
        {
            target = list[i];
            var itemdata = ItemBoxController.Instance.GetItem(target.getItemId());
            if (itemdata == null || itemdata.classId != 5)
                continue;

            // 重複道具是利用數量代表
            string key = Convert.ToInt32(target.getDynamicValues()[0]).ToString();
            if (ItemsDic.ContainsKey(key))
            {
                int num = ItemsDic[key].getCount() + 1;
                ItemsDic[key].setCount(num);
            }
            else
            {
                // A copy with count 1 is stored so that later setCount calls do not change the
                // caller's list.
                SSimpleItem item = getNewSSimpleitem(target);
                ItemsDic.Add(key, item);
            }
        }
        // 開始進行安排字串組合
        foreach (KeyValuePair<string, SSimpleItem> target2 in ItemsDic)
        {
            string itemid = target2.Value.getItemId();
            string lineString = string.Empty;
            ItemData item = null;
            item = ItemBoxController.Instance.GetItem(itemid);
            if (item == null || item.classId != 5)
                continue;

            // The item name is used as a format pattern whose {0} receives the dynamic value. The
            // line then ends with " X " and the group count.
            lineString = string.Format(item.name, Convert.ToInt32(target2.Value.getDynamicValues()[0]).ToString("N0"));
            // 高亮處理
            lineString = "<color=#FFEE59FF>" + lineString + "</color>";
            lineString = string.Format("{0} X {1}", lineString, target2.Value.getCount());
            InfoList.Add(lineString);
        }
        printNum = 0;
        printInfo();
    }

    private void printInfo()
    {
        // Once every line is shown, the flag is cleared, the item list is refreshed and the
        // scrollbar is set to 1.
        if (printNum >= InfoList.Count)
        {
            UIManager.instance.GetUI<ItemBoxUI>().isChangeGoldCard = false;
            UIManager.instance.GetUI<ItemBoxUI>().updatePlayerItem();
            m_Scrollbar.value = 1.0f;
            GC.Collect();
            return;
        }

        m_Content.text += InfoList[printNum] + "\n";
        m_Scrollbar.value = 0.0f;
        printNum++;
        // Each call adds one line and schedules the next after printSpeed seconds. Four lines at
        // 0.3 take about 1.2 seconds.
        InvokeAction.InvokeCoroutine(this, () => printInfo(), printSpeed);
    }

    private SSimpleItem getNewSSimpleitem(SSimpleItem item)
    {
        SSimpleItem target = new SSimpleItem();
        target.setCount(1);
        target.setDynamicValues(item.getDynamicValues());
        target.setExpireTime(item.getExpireTime());
        target.setItemId(item.getItemId());
        target.setRefineEndTime(item.getRefineEndTime());
        target.setRefineLevel(item.getRefineLevel());
        target.setSn(item.getSn());
        return target;
    }
}

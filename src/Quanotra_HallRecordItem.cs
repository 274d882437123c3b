/*
 * Shows one row of a hall's prize record in a loop scroll. InputData stores the shared list of
 * MarqueeTextContainer, ScrollCellIndex places the row at an index, and setData writes the
 * winner's name, the prize and its count into Detail. A row past the end of the list is hidden and
 * a negative index destroys the row.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Quanotra_HallRecordItem : MonoBehaviour, LoopScrollRectItem
{
    public Text Detail;

    /// <summary>
    /// 得獎清單
    /// </summary>
    private List<MarqueeTextContainer> m_DataList;

    public int itemIndex { get; set; }

    public void Awake()
    {
        Detail.text = string.Empty;
    }

    private void ScrollCellIndex(int index)
    {
        if (index < 0)
        {
            Destroy(gameObject);
            return;
        }
        itemIndex = index;
        gameObject.name = "HallRecordItem" + itemIndex;
        if (m_DataList == null || index >= m_DataList.Count)
        {
            this.gameObject.SetActive(false);
            return;
        }
        this.gameObject.SetActive(true);
        setData(index);
    }

    public void InputData(params object[] args)
    {
        // args[0] must be a List<MarqueeTextContainer>, since its Count is read below; InputData
        // only shows or hides the row, and ScrollCellIndex writes its text.
        m_DataList = args[0] as List<MarqueeTextContainer>;
        if (itemIndex < 0)
        {
            Destroy(gameObject);
            return;
        }
        if (itemIndex >= m_DataList.Count)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            this.gameObject.SetActive(true);
        }
    }

    private void setData(int index)
    {
        if (m_DataList.Count == 0 || index >= m_DataList.Count)
        {
            return;
        }
        string mID = m_DataList[index].getName();

        string m = User.NickNameDefaultFormat(mID, 15);

        SSimpleItem item = m_DataList[index].getItem();
        ItemData mItem = null;
        string mfloats = string.Empty;
        // An item that is missing from ItemBoxController leaves the row empty.
        mItem = ItemBoxController.Instance.GetItem(item.getItemId());
        if (mItem == null)
        {
            Detail.text = string.Empty;
            return;
        }
        string ColorString = string.Empty;

        // classId 5 uses the item name as a format string for the first dynamic value, for example
        // 1500 shown as 1,500. classId 6 puts the refine level and the name into string 6010012.
        // Any other item shows its name alone, and each kind gets its own color.
        if (mItem.classId == 5)//現金
        {
            mfloats = string.Format(mItem.name, Convert.ToInt32(item.getDynamicValues()[0]).ToString("N0"));
            ColorString = "<color=#FFEE59FF>" + mfloats + "</color>";
        }
        else if (mItem.classId == 6)//帶Level
        {
            mfloats = string.Format(StringTable_AMFConfig.instance.GetString(6010012), item.getRefineLevel(), mItem.name);
            ColorString = "<color=#BD66C6>" + mfloats + "</color>";
        }
        else
        {
            ColorString = "<color=#277Fe7>" + mItem.name + "</color>";
        }


        // String 6010011 is filled with the formatted name, the colored prize and the item count.
        Detail.text = string.Format(StringTable_AMFConfig.instance.GetString(6010011), m, ColorString, item.getCount());
    }



    void OnDestroy()
    {
        m_DataList = null;
    }
}

/*
 * Shows one row of the personal record in a loop scroll, where the list holds ready-made strings.
 * InputData stores the list and shows or hides the row for its index, and ScrollCellIndex writes
 * the string at that index into Detail. A negative index destroys the row.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Quanotra_PersonalRecordItem : MonoBehaviour, LoopScrollRectItem
{
    public Text Detail;

    /// <summary>
    /// 得獎清單
    /// </summary>
    private List<string> m_DataList;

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
        gameObject.name = "PersonalRecordItem" + itemIndex;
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
        // args[0] must be a List<string>, since its Count is read right away.
        m_DataList = args[0] as List<string>;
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
        if (m_DataList.Count == 0 || index >= m_DataList.Count || index < 0)
        {
            return;
        }
        Detail.text = m_DataList[index];
    }

    void OnDestroy()
    {
        m_DataList = null;
    }
}

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the bank's record list, reused by the loop scroll as the list scrolls: the time of a
/// bankbook entry, how the bank changed, by how much and the balance after it.
/// </summary>
public class BankRecordItem : MonoBehaviour, LoopScrollRectItem
{
    private BankUI m_BankUI;
    private Text m_Time;
    private Text m_ChangeWay;
    private Text m_ChangeValue;
    private Text m_AfterChange;
    private SSimpleBankLog m_BankLog;
    private int m_ListTotalCount;

    public int itemIndex { get; set; }

    public void Awake()
    {
        m_Time = transform.Find("Time").GetComponent<Text>();
        m_ChangeWay = transform.Find("ChangeWay").GetComponent<Text>();
        m_ChangeValue = transform.Find("ChangeValue").GetComponent<Text>();
        m_AfterChange = transform.Find("AfterChange").GetComponent<Text>();
    }

    public void InputData(params object[] args)
    {
        m_ListTotalCount = ((List<SSimpleBankLog>)args[0]).Count;
    }

    /// <summary>
    /// Reaching the last loaded row asks the bank for older records before this row is filled.
    /// </summary>
    private void ScrollCellIndex(int index)
    {
        m_BankUI = UIManager.instance.GetUI<BankUI>();
        itemIndex = index;
        if (index >= m_ListTotalCount - 1)
        {
            m_BankUI.BankRecordListDataUpdate();
        }
        // A row past the end of the list is blanked rather than keeping the record it showed
        // before it was reused.
        if (!m_BankUI.GetBankLogData(index, out m_BankLog))
        {
            m_Time.text = string.Empty;
            m_ChangeWay.text = string.Empty;
            m_ChangeValue.text = string.Empty;
            m_AfterChange.text = string.Empty;
            return;
        }
        m_Time.text = TimerManager.instance.TransStringTimeTotal(m_BankLog.eventDate);
        m_ChangeWay.text = StringTable_AMFConfig.instance.GetChangeWayDesc(m_BankLog.changeWay, (byte)StorageLogType.STORAGE_BANK);
        m_ChangeValue.text = CoinConversion.NumbToStr(CoinConversion.Parse(m_BankLog.bankGoldChangeValue));
        m_AfterChange.text = CoinConversion.NumbToStr(CoinConversion.Parse(m_BankLog.bankGoldAfterChange));
    }
}

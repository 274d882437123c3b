/*
 * Fills one row of a scrolling list of suspended accounts. ScrollCellIndex drives each row: it
 * looks up AnnouncementUI, asks for more list data when the last loaded row is reached, sets the
 * row stripe, then fills the row with the record for that index.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class SuspensionItem : MonoBehaviour , LoopScrollRectItem
{
    private AnnouncementUI m_AnnouncementUI;
    private GameObject m_OddBG;
    private Text m_Name;
    private Text m_Reason;
    private Text m_StartDate;
    private Text m_EndDate;
    private TerminatedAccountData m_SuspensionData;
    /// <summary>
    /// Number of rows loaded so far, set through InputData; ScrollCellIndex compares the row index
    /// against it.
    /// </summary>
    private int m_ListTotalCount;
    
    public int itemIndex { get; set; }
    
    public void Awake()
    {
        m_OddBG = transform.Find("OddBG").gameObject;
        m_Name = transform.Find("Name").GetComponent<Text>();
        m_Reason = transform.Find("Reason").GetComponent<Text>();
        m_StartDate = transform.Find("StartDate").GetComponent<Text>();
        m_EndDate = transform.Find("EndDate").GetComponent<Text>();
    }

    public void Init()
    {
        m_Name.text = string.Empty;
        m_Reason.text = string.Empty;
        m_StartDate.text = string.Empty;
        m_EndDate.text = string.Empty;
    }

    public void CreateData(int index)
    {
        itemIndex = index;
        // Rows at even indexes show the stripe. Index 0 gives (0 + 1) % 2 = 1, so the stripe is
        // on; index 1 turns it off.
        if ((index + 1) % 2 != 0)
        {
            m_OddBG.SetActive(true);
        }
        else
        {
            m_OddBG.SetActive(false);
        }
    }

    public void UpdateData(int pageIndex)
    {
        itemIndex = pageIndex;
        // m_AnnouncementUI is assigned only in ScrollCellIndex, so this needs that call first.
        // When no record exists for the index, the row is blanked.
        if (!m_AnnouncementUI.GetSuspensionData(itemIndex, out m_SuspensionData))
        {
            m_Name.text = string.Empty;
            m_Reason.text = string.Empty;
            m_StartDate.text = string.Empty;
            m_EndDate.text = string.Empty;
            return;
        }
        // The colour tag size is three quarters of the font size, rounded, so a font size of 24
        // gives 18.
        m_Name.text = User.NickNameFormat(m_SuspensionData.getPlayerName(), "#c00000", (int) Math.Round((double) (m_Name.fontSize * 0.75f), 0));
        m_Reason.text = m_SuspensionData.getReason();
        m_StartDate.text = TimerManager.instance.transDateTime(m_SuspensionData.getStartTime(), LoginConfig.localTimeZone, 10000000).ToString("yyyy/MM/dd");
        long num = m_SuspensionData.getEndTime();
        // An end time of -1 marks a suspension with no end date, and a fixed label replaces the
        // date.
        m_EndDate.text = (num != -1L) ? TimerManager.instance.transDateTime(m_SuspensionData.getEndTime(), LoginConfig.localTimeZone, 10000000).ToString("yyyy/MM/dd") : "永久停權";
    }

    public void InputData(params object[] args)
    {
        m_ListTotalCount = (int)args[0];
    }

    private void ScrollCellIndex(int index)
    {
        m_AnnouncementUI = UIManager.instance.GetUI<AnnouncementUI>();
        itemIndex = index;
        // With 20 rows loaded, index 19 triggers a request for more data before the row is filled.
        if (index >= m_ListTotalCount - 1)
        {
            m_AnnouncementUI.SuspensionListDataUpdate();
        }
        CreateData(index);
        UpdateData(index);
    }
}

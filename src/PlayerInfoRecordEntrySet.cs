/*
 * Component for one game-record row: shows a log entry's fields and, on click, opens
 * PlayerInfoUI's record popup for that entry.
 */
using UnityEngine;
using UnityEngine.UI;

[SerializeField]
public class PlayerInfoRecordEntrySet:MonoBehaviour
{
    public Text		m_Index;
    public Text		m_Time;
    public Text		m_RoundNum;
	public Text		m_Bet;
	public Text		m_Score;
	public Text		m_LastMoney;
    public GameObject m_Content;
    public  GameLogInfo m_LogInfo = null;
	public void SetContent(string index,GameLogInfo info)
	{
		m_Index.text		    = index;
		m_Time.text			    = TimerManager.instance.TransStringTimeTotal(info.time, 10000);
        m_RoundNum.text         = info.roundNumber;
		m_Bet.text			    = info.bet.ToString();
		m_Score.text	    	= info.score;
		m_LastMoney.text		= info.lastplayerMoney;
        // The entry is kept so a click can pass it to the popup.
        m_LogInfo               = info;
        m_Content.SetActive(true);
        EventTriggerListener.Get(m_Content).onClick += OpenPopupUI;
	}
	
	/// <summary>
	/// Each SetContent adds a click subscription that this removes once, so the two are called in
	/// pairs.
	/// </summary>
	public void ClearContent()
	{
		m_Index.text		    = string.Empty;
		m_Time.text			    = string.Empty;
        m_RoundNum.text         = string.Empty;
		m_Bet.text			    = string.Empty;
		m_Score.text		    = string.Empty;
        m_LastMoney.text        = string.Empty;
        // Nulling the entry makes a click on a cleared row do nothing.
        m_LogInfo               = null;
        m_Content.SetActive(false);
        EventTriggerListener.Get(m_Content).onClick -= OpenPopupUI;
	}

    private void OpenPopupUI(object obj)
    {
        PlayerInfoUI    playerinfo   =   UIManager.instance.GetUI<PlayerInfoUI>();
        if(playerinfo != null && m_LogInfo != null)
        {
            playerinfo.SetPopupRecordPage(m_LogInfo);
        }
    }
}

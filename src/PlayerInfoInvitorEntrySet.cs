/*
 * Component for one invitee row: shows name, level, commission and rate, and on click asks for
 * that player's commission detail by guid.
 */
using UnityEngine;
using UnityEngine.UI;

[SerializeField]
public class PlayerInfoInvitorEntrySet : MonoBehaviour
{
    public Text		m_PlayerName;
    public  Text    m_LV;
    public Text		m_Commission;
    public Text		m_Rate;
    public GameObject	m_ContentBtn;
    private string      m_guid = string.Empty;
    /// <summary>
    /// Each call adds one more click subscription, so it should be paired with ClearContent before
    /// the row is filled again.
    /// </summary>
    public void SetContent(string name ,string level,string commission , string rate,string guid)
    {
        m_PlayerName.text	= name;
        // Level is shown with a "LV." prefix, e.g. "5" becomes "LV.5".
        m_LV.text = "LV."+level;
        m_Commission.text	= commission;
        m_Rate.text			= rate;
        m_guid  = guid;
        m_ContentBtn.SetActive(true);
        EventTriggerListener.Get(m_ContentBtn).onClick += OpenPopupUI;
    }

    public void ClearContent()
    {
        m_PlayerName.text	= string.Empty;
        m_LV.text = string.Empty;
        m_Commission.text	= string.Empty;
        m_Rate.text			= string.Empty;
        m_guid  = string.Empty;
        m_ContentBtn.SetActive(false);
        EventTriggerListener.Get(m_ContentBtn).onClick -= OpenPopupUI;
    }

    private void OpenPopupUI(object obj)
    {
        // The request goes out before PlayerInfoUI is looked up, so it is sent even when that UI
        // is absent.
        MessageHandler.instance.send(MessageTypeID.C_CHARACTER_INFO_GET_COMMISSION_DETAIL_REQUEST, this.m_guid, null, false, ModuleIDType.DYNAMIC);
        PlayerInfoUI playerinfo =   UIManager.instance.GetUI<PlayerInfoUI>();
        if (playerinfo != null)
        {
            playerinfo.SetPopupInvitorPagePlayerName(this.m_PlayerName.text);
        }
    }
}

/*
 * Fills one row of a jackpot notice list. The time is shown as given, while the other four fields
 * are wrapped in corner brackets, and the game type is turned into a display name through
 * configuration. ClearContent blanks all five texts.
 */
using UnityEngine;
using UnityEngine.UI;
using AMF.Config;

[SerializeField]
public class JackpotNotifyEntrySet : MonoBehaviour
{
    public Text m_Time;
    public Text m_PlayerName;
    public Text m_Game;
    public Text m_Award;
    public Text m_Money;

    public void SetContent(string time, string name, string gameType, string award, long money)
    {
        m_Time.text = time;
        m_PlayerName.text = "「" + name + "」";
        m_Game.text = "「" + BasicSetting_AMFConfig.instance.GetGameName(gameType) + "」";
        m_Award.text = "「" + award + "」";
        m_Money.text = "「" + money.ToString() + "」";
    }

    public void ClearContent()
    {
        m_Time.text = string.Empty;
        m_PlayerName.text = string.Empty;
        m_Game.text = string.Empty;
        m_Award.text = string.Empty;
        m_Money.text = string.Empty;
    }
}

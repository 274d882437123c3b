/*
 * Component for one record row on Android that fills either a coin log entry or an item log entry.
 * Each SetContent overload shows just one of the two gain fields: Gain for coins and Gain_1 for
 * items.
 */
using UnityEngine;
using UnityEngine.UI;

[SerializeField]
public class PlayerInfoRecordEntrySet_Android:MonoBehaviour
{
    public Text         Time;
    public Text		    Game;
	public Text		    RoundNum;
	public Text		    Bet;
	public Text		    Score;
	public Text		    Gain;
    public Text         Gain_1;

	public void SetContent(string game, GameLogInfo info)
    {
        Gain.gameObject.SetActive(true);
        Gain_1.gameObject.SetActive(false);

        Game.text               = game;
        // Dashes become line breaks so the time can span several lines in the cell.
        Time.text               = TimerManager.instance.TransStringTimeTotal(info.time, 10000).Replace("-", "\n");
        RoundNum.text           = info.roundNumber;
        // Coin fields are parsed and then formatted again by CoinConversion.
        Bet.text                = CoinConversion.NumbToStr(CoinConversion.Parse(info.bet));
        Score.text              = CoinConversion.NumbToStr(CoinConversion.Parse(info.score));
        Gain.text               = CoinConversion.NumbToStr(CoinConversion.Parse(info.lastplayerMoney));
	}

    public void SetContent(string game, ItemTypeGameLogInfo info)
	{
        SSimpleItem item   = info.getItem();
        // GetItem must return a non-null item, because its name is read below.
        ItemData    bet    = ItemBoxController.Instance.GetItem(info.getBetItemId());

        Gain.gameObject.SetActive(false);
        Gain_1.gameObject.SetActive(true);

        int         count   = 0;
        string      itemName = string.Empty;

        // With no result item, the row shows string 6010017 alone, and count 1 is not displayed.
        if (item == null)
        {
            count           = 1;
            itemName        = StringTable_AMFConfig.instance.GetString(6010017);
            Gain_1.text     = itemName;
        }
        else
        {
            count           = item.getCount();
            itemName        = ItemBoxController.Instance.getItemName(item);
            // N0 adds group separators and no decimals, e.g. "Gem X 1,234" in an invariant-like
            // culture.
            Gain_1.text     = string.Format("{0} X {1}", itemName, count.ToString("N0"));
        }

        Game.text               =   game;
        Time.text               =   TimerManager.instance.TransStringTimeTotal(info.time, 10000).Replace("-", "\n");
        RoundNum.text           =   info.roundNumber;
        Bet.text                =   bet.name;
        Score.text              =   info.getBetItemChangeValue().ToString("N0");
	}

    /// <summary>
    /// Only the texts are cleared; Gain and Gain_1 keep the active state from the last SetContent.
    /// </summary>
    public void ClearContent()
	{
        Game.text               = string.Empty;
		Time.text			    = string.Empty;
        RoundNum.text           = string.Empty;
		Bet.text			    = string.Empty;
		Score.text		        = string.Empty;
        Gain.text               = string.Empty;
        Gain_1.text             = string.Empty;
	}
}

/*
 * Extends GameLogInfo with three values that are set and read only through plain accessors: the
 * item won, the bet item's id and the change in that item's amount.
 */
using UnityEngine;

/// <summary>
///     返回遊戲前端LOG紀錄(獎品)
/// </summary>
public class ItemTypeGameLogInfo : GameLogInfo
{
    //遊戲結果獲得的道具
    private SSimpleItem item;

    //道具Id
    private string betItemId;

    //道具金額變化
    private int betItemChangeValue;

    public SSimpleItem getItem()
    {
        return this.item;
    }

    public void setItem(SSimpleItem item)
    {
        this.item = item;
    }

    public string getBetItemId()
    {
        return this.betItemId;
    }

    public void setBetItemId(string betItemId)
    {
        this.betItemId = betItemId;
    }

    /// <summary>
    /// No range is enforced here, so the change can be any int, including negative values.
    /// </summary>
    public int getBetItemChangeValue()
    {
        return this.betItemChangeValue;
    }

    public void setBetItemChangeValue(int betItemChangeValue)
    {
        this.betItemChangeValue = betItemChangeValue;
    }
}

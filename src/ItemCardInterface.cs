using UnityEngine;

/// <summary>
/// Item_Cat介面型態用於實作
/// </summary>
public interface ItemCardInterface
{
    /// <summary>
    /// 紀錄投注次數
    /// </summary>
    int m_betCount { get; }
    /// <summary>
    /// 重置暫存的投注次數
    /// </summary>
    void resetTempBetCount();
    /// <summary>
    /// 查看下注次數按鈕按下時觸發
    /// </summary>
    /// <param name="cardBetMax"></param>
    void Item_BetMaxClick(int cardBetMax);
    /// <summary>
    /// 顯示下注資訊的物件
    /// </summary>
    GameObject BetText { get; }
}

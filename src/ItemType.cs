/// <summary>
/// 遊戲列表選項類型
/// </summary>
public enum ItemType
{
    /// <summary>
    /// 遊戲
    /// </summary>
    GAME,
    /// <summary>
    /// 玩家
    /// </summary>
    PLAYER,
    /// <summary>
    /// bonus
    /// </summary>
    BONUS
}

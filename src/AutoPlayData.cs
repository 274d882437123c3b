using System;

/// <summary>
/// The auto-play settings that AutoPlayUI edits and hands to the game: the rounds to play
/// (int.MaxValue for unlimited) and each stop condition with its limit. Plain fields, so that a
/// copy can be made through JSON and the limits can be parsed into with out.
/// </summary>
[Serializable]
public class AutoPlayData
{
    public int betcount;
    public int playcount;

    /// <summary>
    /// Stop when a bonus or free game comes up.
    /// </summary>
    public bool isBonousOrFreestop;

    /// <summary>
    /// Stop the reels at once in every round.
    /// </summary>
    public bool isAutoAllStop;

    /// <summary>
    /// Stop when a jackpot is won.
    /// </summary>
    public bool isJPWinStop;

    /// <summary>
    /// Play the reminder sound when a limit is reached.
    /// </summary>
    public bool isStopRemind;

    /// <summary>
    /// Go on playing while the player is offline.
    /// </summary>
    public bool isOfflineAutoPlay;

    /// <summary>
    /// Stop when one round wins more than valueScoreover.
    /// </summary>
    public bool isScoreover;
    public long valueScoreover;

    /// <summary>
    /// Stop when the coins rise above valueCoinOver.
    /// </summary>
    public bool isCoinOver;
    public long valueCoinOver;

    /// <summary>
    /// Stop when the coins fall below valueCoinLess.
    /// </summary>
    public bool isCoinLess;
    public long valueCoinLess;
}

/*
 * Auto-play settings for this slot, adding an on/off flag to the inherited settings.
 */
using UnityEngine;

[System.Serializable]
public class LNSNAutoPlayData : AutoPlayData
{
    public bool IsAutoPlay;

    public LNSNAutoPlayData()
    {
        IsAutoPlay = false;
    }

    /// <summary>
    /// Builds a new instance and copies IsAutoPlay and the listed inherited fields one by one. Any
    /// field not named here keeps its default value in the copy.
    /// </summary>
    public LNSNAutoPlayData Clone()
    {
        return new LNSNAutoPlayData
        {
            IsAutoPlay = this.IsAutoPlay,
            betcount = this.betcount,
            playcount = this.playcount,
            isBonousOrFreestop = this.isBonousOrFreestop,
            isAutoAllStop = this.isAutoAllStop,
            isJPWinStop = this.isJPWinStop,
            isStopRemind = this.isStopRemind,
            isOfflineAutoPlay = this.isOfflineAutoPlay,
            isScoreover = this.isScoreover,
            valueScoreover = this.valueScoreover,
            isCoinOver = this.isCoinOver,
            valueCoinOver = this.valueCoinOver,
            isCoinLess = this.isCoinLess,
            valueCoinLess = this.valueCoinLess
        };
    }
}

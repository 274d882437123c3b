/*
 * Holds the slot's session state on a component: bet values, rows per reel, jackpot and bonus
 * flags, scores, auto-play settings and tuning values, all exposed through plain properties.
 * ResetGameData puts every field except the tuning values back to its starting value.
 */
using UnityEngine;

public class LNSNGameData : MonoBehaviour
{
    public bool isNeedTestResult = false;
    public bool isWaitingBonus = false;
    public LNSN_Game_State state = LNSN_Game_State.NOT_STARTED;

    [SerializeField]
    private int betCount = 0;
    /// <summary>
    /// -1 is the starting and reset value, distinct from the 0 used for betCount.
    /// </summary>
    [SerializeField]
    private int tempBetCount = -1;
    [SerializeField]
    private int betMax = 0;
    /// <summary>
    /// Rows per reel, matching the default bonus layout.
    /// </summary>
    [SerializeField]
    private int[] gridSizeAry = new int[] { 3, 4, 5, 4, 3 };
    [SerializeField]
    private bool isJp = false;
    [SerializeField]
    private bool isBonus = false;
    [SerializeField]
    private int score = 0;
    /// <summary>
    /// The bonus state adds each winning result to this, and its score callback shows it.
    /// </summary>
    [SerializeField]
    private int tempScore = 0;
    private int unfullCount = 0; // 未滿的輪軸數
    [SerializeField]
    private LNSNAutoPlayData autoPlayData = new LNSNAutoPlayData();

    [SerializeField]
    private LNSNAdjustData adjustData = new LNSNAdjustData();

    public int BetCount { get { return betCount; } set { betCount = value; } }

    public int TempBetCount { get { return tempBetCount; } set { tempBetCount = value; } }

    public int BetMax { get { return betMax; } set { betMax = value; } }

    public int[] GridSizeAry { get { return gridSizeAry; } set { gridSizeAry = value; } }

    public bool IsJp { get { return isJp; } set { isJp = value; } }

    public bool IsBonus { get { return isBonus; } set { isBonus = value; } }

    public int Score { get { return score; } set { score = value; } }

    public int TempScore { get { return tempScore; } set { tempScore = value; } }

    public int UnfullCount { get { return unfullCount; } set { unfullCount = value; } }

    public LNSNAutoPlayData AutoPlayData { get { return autoPlayData; } set { autoPlayData = value; } }

    public LNSNAdjustData AdjustData { get { return adjustData; } set { adjustData = value; } }

    public void ResetGameData()
    {
        isNeedTestResult = false;
        isWaitingBonus = false;
        state = LNSN_Game_State.NOT_STARTED;

        betCount = 0;
        tempBetCount = -1;
        betMax = 0;
        gridSizeAry = new int[] { 3, 4, 5, 4, 3 };
        isJp = false;
        isBonus = false;
        score = 0;
        tempScore = 0;
        unfullCount = 0;

        // A fresh instance leaves auto-play off; adjustData is not reset.
        autoPlayData = new LNSNAutoPlayData();
    }
}

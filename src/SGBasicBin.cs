using System.Collections.Generic;

/// <summary>
/// The SG slot game's basic table as SGBasicBin_AMFConfig fills it: bet cost and limit, the
/// symbols, pay lines, payouts, bonus triggers, the stamp, ball and flag games' symbols and the
/// win score effects.
/// </summary>
public class SGBasicBin
{
    private static SGBasicBin m_instance = null;

    public int betCost;
    public int betCountMax;
    public int freeSpinCount;
    public int flagStageCount;
    public List<SlotSymbolInfo> symbolList = new List<SlotSymbolInfo>();
    public List<Slot5ReelPayLineInfo> payLineList = new List<Slot5ReelPayLineInfo>();
    public List<SlotRegularPayoutInfo> payoutRateList = new List<SlotRegularPayoutInfo>();
    public List<SGBonusGameTriggerInfo> bonusGameTriggerList = new List<SGBonusGameTriggerInfo>();
    public List<SGStampGameSymbolInfo> stampSymbolList = new List<SGStampGameSymbolInfo>();
    public List<SGBallGameSymbolInfo> ballSymbolList = new List<SGBallGameSymbolInfo>();
    public List<SGFlagGameSymbolInfo> flagSymbolList = new List<SGFlagGameSymbolInfo>();
    public List<SGWinScoreEffect> winScoreEffectList = new List<SGWinScoreEffect>();

    /// <summary>
    /// The symbols by their id, made from symbolList by TransSymbolList.
    /// </summary>
    public Dictionary<int, SlotSymbolInfo> symbolMap = new Dictionary<int, SlotSymbolInfo>();

    public static SGBasicBin Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new SGBasicBin();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Indexes symbolList by symbol id; a later symbol with the same id replaces the earlier.
    /// </summary>
    public void TransSymbolList()
    {
        symbolMap.Clear();
        foreach (SlotSymbolInfo symbol in symbolList)
        {
            symbolMap[symbol.symbolId] = symbol;
        }
    }
}

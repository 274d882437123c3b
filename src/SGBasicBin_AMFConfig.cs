/*
 * Fills the shared SGBasicBin data object from SGBasicBin.bin. The constructor does nothing, so
 * LoadData must be called explicitly before SGBasicBin holds data. LoadData copies scalar
 * settings, converts each list entry with AMFunction.AMFTrans into its typed info object, and
 * finishes with TransSymbolList. GetMaxBetCount then combines those settings with the user's level
 * and active buff.
 */
using UnityEngine;

/// <summary>
/// 水果王者資訊檔載入類別
/// 屬於水果王者專用類別
/// </summary>
public class SGBasicBin_AMFConfig : AMFConfigLoader
{
    private static SGBasicBin_AMFConfig m_instance = null;

    private SGBasicBin_AMFConfig()
    {
    }

    public static SGBasicBin_AMFConfig instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new SGBasicBin_AMFConfig();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// 載入資料
    /// </summary>
    public void LoadData()
    {
        LoadFromPath("SGBasicBin.bin");

        // Every key here is read without a Contains check. An (int) cast unboxes only a boxed int,
        // so a value stored as another numeric type throws InvalidCastException.
        SGBasicBin.Instance.betCost = (int)amfConfigData["betCost"];
        SGBasicBin.Instance.betCountMax = (int)amfConfigData["betCountMax"];

        object[] tempArray = (object[])amfConfigData["symbolList"];
        // Entries are appended with Add, and this method does not clear the lists beforehand.
        foreach (object var in tempArray)
            SGBasicBin.Instance.symbolList.Add(AMFunction.AMFTrans<SlotSymbolInfo>(var, new SlotSymbolInfo()));

        tempArray = (object[])amfConfigData["payLineList"];
        foreach (object var in tempArray)
            SGBasicBin.Instance.payLineList.Add(AMFunction.AMFTrans<Slot5ReelPayLineInfo>(var, new Slot5ReelPayLineInfo()));

        tempArray = (object[])amfConfigData["payoutRateList"];
        foreach (object var in tempArray)
            SGBasicBin.Instance.payoutRateList.Add(AMFunction.AMFTrans<SlotRegularPayoutInfo>(var, new SlotRegularPayoutInfo()));

        tempArray = (object[])amfConfigData["bonusGameTriggerList"];
        foreach (object var in tempArray)
            SGBasicBin.Instance.bonusGameTriggerList.Add(AMFunction.AMFTrans<SGBonusGameTriggerInfo>(var, new SGBonusGameTriggerInfo()));


        tempArray = (object[])amfConfigData["stampSymbolList"];
        foreach (object var in tempArray)
            SGBasicBin.Instance.stampSymbolList.Add(AMFunction.AMFTrans<SGStampGameSymbolInfo>(var, new SGStampGameSymbolInfo()));

        SGBasicBin.Instance.freeSpinCount = (int)amfConfigData["freeSpinCount"];

        tempArray = (object[])amfConfigData["ballSymbolList"];
        foreach (object var in tempArray)
            SGBasicBin.Instance.ballSymbolList.Add(AMFunction.AMFTrans<SGBallGameSymbolInfo>(var, new SGBallGameSymbolInfo()));

        tempArray = (object[])amfConfigData["flagSymbolList"];
        foreach (object var in tempArray)
            SGBasicBin.Instance.flagSymbolList.Add(AMFunction.AMFTrans<SGFlagGameSymbolInfo>(var, new SGFlagGameSymbolInfo()));

        SGBasicBin.Instance.flagStageCount = (int)amfConfigData["flagStageCount"];

        tempArray = (object[])amfConfigData["winScoreEffectList"];
        foreach (object var in tempArray)
            SGBasicBin.Instance.winScoreEffectList.Add(AMFunction.AMFTrans<SGWinScoreEffect>(var, new SGWinScoreEffect()));


        // Called only after every list and count above has been set.
        SGBasicBin.Instance.TransSymbolList();
    }

    /// <summary>
    /// 依VIP等級來判斷可施放之最大下注數
    /// </summary>
    /// <returns></returns>
    public int GetMaxBetCount()
    {
        // Accounts with level 0 or below get a maximum of 1.
        if (User.instance.userData.Level <= 0)
        {
            //測試帳號，以1壓施放
            return 1;
        }
        if(ItemBoxController.Instance.now_BuffType == BuffCardType.ADVANCED_BET_KEY)
        {
            // With the ADVANCED_BET_KEY buff active, the cap comes from element 5 of that item's
            // refineLevelBetCount, ignoring level and betCountMax.
            return ItemBoxController.Instance.GetItem(BuffCardType.ADVANCED_BET_KEY.ToString()).refineLevelBetCount[5];
        }
        else
        {
            // Otherwise the level is the cap, clamped to betCountMax: level 3 with betCountMax 10
            // gives 3, and level 15 gives 10.
            return (User.instance.userData.Level > SGBasicBin.Instance.betCountMax ? SGBasicBin.Instance.betCountMax : User.instance.userData.Level);
        }     
    }
}

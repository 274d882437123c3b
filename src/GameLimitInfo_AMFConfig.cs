using System.Collections.Generic;

/// <summary>
/// The feature limit table: for each limited feature, the limit codes of each player tier, which
/// GameLimitInfo reads (1: allowed; 2: allowed from level 50; 0, 3, 4, 5: refused, with the
/// message of that code).
/// </summary>
public class GameLimitInfo_AMFConfig : AMFConfigLoader
{
    private static GameLimitInfo_AMFConfig m_instance = null;

    public DataMap dataMap = new DataMap();

    private GameLimitInfo_AMFConfig()
    {
        LoadData();
    }

    public static GameLimitInfo_AMFConfig Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new GameLimitInfo_AMFConfig();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// 載入資料
    /// </summary>
    private void LoadData()
    {
        LoadFromPath("GameLimitInfoBin.bin");
        if (amfConfigData.Contains("dataMap"))
            AMFunction.AMFTrans(amfConfigData["dataMap"], dataMap);
    }

    /// <summary>
    /// The limited features, each filled from the table entry of the same name.
    /// </summary>
    public class DataMap
    {
        public data CHAT_PUBLIC_TALK;
        public data CHAT_SECRET_TALK;
        public data CHAT_GROUP_TALK;
        public data CHAT_HOBON_DRAW;
        public data CHAT_ADD_FREIND;
        public data BILLING_STORE_MONEY;
        public data BILLING_TRANS_POINT;
        public data BASIC_GAME_NOTIFY;
        public data PUSH_INVIT_FRIEND;
        public data BANK_ATM;
        public data BANK_SET_PASSWORD;
        public data TRANS_SEND_GIFT;

        /// <summary>
        /// One feature's limit codes for each player tier (GameLimitInfo.Limit).
        /// </summary>
        public class data
        {
            public List<int> intro;
            public List<int> trans_no_verify;
            public List<int> trans_verify;
            public List<int> free_no_transandverify;
            public List<int> free_notrans;
            public List<int> free_player;
        }
    }
}

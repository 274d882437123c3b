/*
 * Holds the logged-in player's session state in one lazily created User singleton: module IDs, the
 * game list, purchase dictionaries, third-party login data, jackpot lookups and a clock taken from
 * the server. The player's numbers (balances, level, experience, items) live in UserData, which
 * User owns. SetUserInfo copies a server SSimplePlayer into both objects. The game limit mode from
 * GameLimitInfo decides which coin counts, trial or gold. The GameTime setter anchors the server
 * clock to the local UTC clock, and later reads add the time elapsed since then.
 */
using Cell;
using Framework;
using Service.Response;
using System.Collections.Generic;
using UnityEngine;
using Engine.UI;
using System;
using System.IO;
using System.Linq;
using UnityEngine.UI;
using Framework.Net;
using DG.Tweening;
using Engine;

public class User
{

    /// <summary>
    /// Built on the first read of instance. Clear_User_Instance sets it back to null, so the next
    /// read builds a fresh User with new UserData and ChatRoomData.
    /// </summary>
    private static User mInstance;

    /// <summary>
    /// The getters of userData, chatRoomData, sendGiftData and seatData rebuild these when null, so
    /// assigning null through a setter gives an empty object on the next read.
    /// </summary>
    private UserData mUserData;
    private ChatRoomData mChatRoomData;
    private SendGiftData mSendGiftData;
    private SeatData mSeatData;

    /// <summary>
    /// Overwritten on every CheckMDGHPlay call; it holds whatever that call's lookup found.
    /// </summary>
    private GameObject MDGH_PLAYUI;
    private string m_sLobbyModuleID = string.Empty;
    private string m_sModuleID = string.Empty;
    private string m_sNextModuleID = string.Empty;

    /// <summary>
    /// No initializer, so GameList and GameActivitySettings return null until something assigns
    /// them.
    /// </summary>
    private List<SHallTypeData> m_lGameList;

    private Dictionary<string, Dictionary<string, GameActivitySettings>> m_gameActivitySettings;

    private string m_sGameName;
    private string m_sGameType;

    public string userAccount = string.Empty;//玩家登入帳號
    public string verifyCode = string.Empty;//玩家驗證碼
    public bool IsSlamMode= false;//是否進入到動態狀態
    public bool IsGetRedMoney = false;

    public bool NeedKeepSeat = true;
    public bool trialAccount;
    public KickStatu IsBeKick;
    public float HeartBeatTime;
    public GUID accountId;
    public GUID guid;
    public string str_guid = string.Empty;
    public bool DataInit = false;

    public bool SystemEvent_FullScreen = false;
    /// <summary>
    /// Setting_ScreenSize stores the full screen flag under this key as the text of bool.ToString,
    /// i.e. "True" or "False".
    /// </summary>
    public string sSystemEvent_FullScreen_Key = "SystemEvent_FullScreen";

    #region 伺服器時間
    /// <summary>
    /// The server time value last given to the GameTime setter. The getter adds elapsed
    /// milliseconds to it.
    /// </summary>
    private long mGameTime;
    /// <summary>
    /// Local UtcNow at the moment GameTime was last set; the base from which all three time getters
    /// measure elapsed time.
    /// </summary>
    private DateTime mGameUTCTime;

    /// <summary>
    /// Server and local zone DateTimes worked out once in the GameTime setter; their getters only
    /// add the elapsed time.
    /// </summary>
    private DateTime mGame2ServerTime;
    private DateTime mGame2LocalTime;
	
	#region 儲值用物件
	/// <summary>
	/// Keyed by string, created empty, and filled only from outside this class.
	/// </summary>
	public Dictionary<string, IPurchaseItemInfo> PurchaseDataDic = new Dictionary<string, IPurchaseItemInfo>();
	public Dictionary<string, IPurchaseItemInfo> ExchangeDataDic = new Dictionary<string, IPurchaseItemInfo>();
	public Dictionary<string, string> ExtranetIPDataDic = new Dictionary<string, string> ();
    #endregion

    public long GameTime
    {
        // Example: set to 1,000,000 and read 2.5 s later, this returns 1,002,500. Before any set,
        // both fields hold defaults (0 and DateTime.MinValue), so the result is the milliseconds
        // elapsed since year 1.
        get { return mGameTime + Convert.ToInt64((DateTime.UtcNow - mGameUTCTime).TotalMilliseconds); }
        set
        {
            mGameTime = value;
            // Taken together with mGameTime so that the value and its anchor describe the same
            // instant.
            mGameUTCTime = DateTime.UtcNow;

            // TimerManager.instance must be ready whenever the setter runs, because both
            // conversions happen right here.
            mGame2ServerTime = TimerManager.instance.transDateTime(mGameTime, LoginConfig.serverTimeZone, 10000);
            mGame2LocalTime = TimerManager.instance.transDateTime(mGameTime, LoginConfig.localTimeZone, 10000);
        }
    }

    public System.DateTime Game2ServerTime
    {
        // Adds the same elapsed span as GameTime, so the three clocks advance together from one
        // anchor.
        get { return mGame2ServerTime + (System.DateTime.UtcNow - mGameUTCTime); }
    }

    public System.DateTime Game2LocalTime
    {
        get { return mGame2LocalTime + (System.DateTime.UtcNow - mGameUTCTime); }
    }

    #endregion
    /// <summary>
    /// Only drops the static reference. Code that still holds the old User keeps reading its stale
    /// data.
    /// </summary>
    public void Clear_User_Instance()
    {
        mInstance = null;
    }

    public static User instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new User();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// The only constructor is private, so instance is the one way to get a User. mSendGiftData and
    /// mSeatData stay null until their getters first run.
    /// </summary>
    private User()
    {
        mUserData = new UserData();
        mChatRoomData = new ChatRoomData();
    }

    public UserData userData
    {
        get
        {
            if (mUserData == null)
            {
                mUserData = new UserData();
            }
            return mUserData;
        }

        set
        {
            this.mUserData = value;
        }
    }

    public ChatRoomData chatRoomData
    {
        get
        {
            if (mChatRoomData == null)
            {
                mChatRoomData = new ChatRoomData();
            }
            return mChatRoomData;
        }

        set
        {
            mChatRoomData = value;
        }
    }
    public SendGiftData sendGiftData
    {
        get
        {
            if (mSendGiftData == null)
            {
                mSendGiftData = new SendGiftData();
            }
            return mSendGiftData;
        }

        set
        {
            mSendGiftData = value;
        }
    }

    public SeatData seatData
    {
        get
        {
            if (mSeatData == null)
            {
                mSeatData = new SeatData();
            }
            return mSeatData;
        }

        set
        {
            mSeatData = value;
        }
    }



    public List<SHallTypeData> GameList
    {

        get
        {
            return m_lGameList;
        }
        set
        {
            m_lGameList = value;
        }
    }



    public Dictionary<string, Dictionary<string, GameActivitySettings>> GameActivitySettings
    {

        get
        {
            return m_gameActivitySettings;
        }
        set
        {
            m_gameActivitySettings = value;
        }
    }



    public string GameName
    {

        get
        {
            return m_sGameName;
        }
        set
        {
            m_sGameName = value;
        }
    }

    public string GameType
    {

        get
        {
            return m_sGameType;
        }
        set
        {
            m_sGameType = value;
        }
    }

    public string LobbyModuleID
    {

        get
        {
            return m_sLobbyModuleID;
        }
        set
        {
            m_sLobbyModuleID = value;
        }
    }

    /// <summary>
    /// Unlike LobbyModuleID and NextModuleID, each assignment here also rewrites the static
    /// MessageAction.moduleID, including the one made in SetUserInfo.
    /// </summary>
    public string ModuleID
    {

        get
        {
            return m_sModuleID;
        }
        set
        {
            m_sModuleID = value;
            // 連線時會使用到傳送訊息的action中所帶的moduleID，要用User.ModuleID取代掉
            MessageAction.moduleID = m_sModuleID;
        }
    }


    public string NextModuleID
    {

        get
        {
            return m_sNextModuleID;
        }
        set
        {
            m_sNextModuleID = value;
        }
    }

    /// <summary>
    /// The server module that seats the current game's machines, from the basic settings table.
    /// </summary>
    public string SeatModuleID
    {
        // Looked up again on every read from the current GameName, so it follows GameName changes.
        get { return BasicSetting_AMFConfig.instance.GetModuleID(GameName); }
    }

    /// <summary>
    /// The coin that a seat plays with: trial coins for a free player, else gold coins (the
    /// PlayerAttributeType of the coin).
    /// </summary>
    public int currencyId
    {
        // Follows UserData.IsFreePlayer. In the limit modes intro, trans_no_verify and
        // trans_verify it gives GOLD_COIN, and in every other mode TRIAL_COIN.
        get { return userData.IsFreePlayer() ? PlayerAttributeType.TRIAL_COIN : PlayerAttributeType.GOLD_COIN; }
    }
	
    /// <summary>
    /// ModuleID is set first, so MessageAction.moduleID already matches the new zone before any
    /// other field changes. CoinConversion.Parse throws on null or malformed numeric text, and that
    /// would leave the user only partly updated.
    /// </summary>
    public void SetUserInfo(SSimplePlayer player)
    {
        ModuleID = player.getZoneId();
        guid = player.getGuid();
        str_guid = player.getStrGuid();
        accountId = player.getAccountId();
        userData.NickName = player.getName();
        // The Level setter plays the level-up effects only when the old level is nonzero and the
        // new one is higher. The first call on a fresh UserData stays silent, but a later call
        // with a higher level triggers them.
        userData.Level = player.getLevel();
        userData.VIP = player.getVip();
        userData.VIPExp = player.getVipExp();
        userData.LoginCount = player.getContinuousLoginCount();
        userData.FacePhoto = player.getFacephoto();
        userData.TrialAccount = player.getTrialAccount();
        // Kept as a copy on User because AppsFlyerManager.Login reads User.instance.trialAccount
        // to choose between the trial and account login events.
        trialAccount = userData.TrialAccount;
        userData.LuckyCoin = CoinConversion.Parse(player.getLuckyCoin());
        List<ItemField> items = player.getItemFields();
        userData.SilentExpireTime = player.getSilentExpireTime();
        userData.InviteCode = player.getinviteCode();
        userData.TotalExp = CoinConversion.Parse(player.getTotalExp());
        userData.CurrentExp = CoinConversion.Parse(player.getCurrentExp());
        userData.ToNextLevelExp = CoinConversion.Parse(player.getToNextLevelExp());
        userData.Gender = player.isGender();
        userData.Crystal = player.getCrystal();
        userData.BanTalkTime=player.getBanTalkTime();
        userData.Verified = player.isVerifiedMember;
        // Merges instead of replacing. Counts for IDs that are sent are overwritten, and IDs
        // missing from this player keep their old counts.
        for (int i = 0; i < items.Count; i++)
        {
            if (userData.ItemList.ContainsKey(items[i].getItemId()))
                userData.ItemList[items[i].getItemId()] = items[i].getCount();
            else
                userData.ItemList.Add(items[i].getItemId(), items[i].getCount());
        }
        // Replaced whole, unlike the merge into ItemList above.
        userData.UnSortItemList = player.getItems();



        // The same three modes as UserData.IsFreePlayer. Only one balance is refreshed: Money in
        // these modes, TrialCoin otherwise. The other keeps its previous value.
        GameLimitInfo.Limit l_eGameLimit = InstanceMaker<GameLimitInfo>.Instance.GetLimit();
        if (l_eGameLimit == GameLimitInfo.Limit.intro ||
            l_eGameLimit == GameLimitInfo.Limit.trans_no_verify ||
            l_eGameLimit == GameLimitInfo.Limit.trans_verify)
        {
            // 可加人民幣
            userData.Money = CoinConversion.Parse(player.getGoldCoin());
        }
        else
        {
            // 不可加人民幣
            userData.TrialCoin = CoinConversion.Parse(player.getTrialCoin());
        }
    }

    /// <summary>
    /// Names that contain "head", other than "head7", load straight from Resources, and the result
    /// is null if no such asset exists. Any other name gets a new 200x200 texture filled with
    /// head6's pixels as a placeholder. It is returned at once, and the ResourceCenter callback
    /// later writes the real pixels into the same texture, so whatever shows this sprite updates in
    /// place.
    /// </summary>
    public Sprite Get_Sprite_Facephoto(string a_facephoto_name)
    {
        Sprite tempSprit = null;
        if (a_facephoto_name.Contains("head") && a_facephoto_name != "head7")
        {
            tempSprit = Resources.Load<Sprite>("Texture/Heads/" + a_facephoto_name);
        }
        else
        {
            Sprite loadMySprite = Resources.Load<Sprite>("Texture/Heads/head6");
            Texture2D tempTexture = new Texture2D(200, 200, TextureFormat.RGBA32, false);
            tempSprit = Sprite.Create(tempTexture, new Rect(0, 0, tempTexture.width, tempTexture.height)
                , new Vector2(0.5f, 0.5f), 100f);

            // Resize comes first so the texture's size matches the pixel array from head6; Apply
            // then uploads the copied pixels.
            tempSprit.texture.Resize(loadMySprite.texture.width, loadMySprite.texture.height);
            tempSprit.texture.SetPixels32(loadMySprite.texture.GetPixels32());
            tempSprit.texture.Apply();
            //wait until get the head sprite
            ResourceCenter.instance.GetPlayerSprite(a_facephoto_name, (Image image, Sprite sprite) =>
            {
                //修改大小
                tempSprit.texture.Resize(sprite.texture.width, sprite.texture.height);
                // Same order as above, so the pixel count matches the fetched sprite's texture
                // before the copy.
                tempSprit.texture.SetPixels32(sprite.texture.GetPixels32());
                tempSprit.texture.Apply();
            }, null);
        }
        return tempSprit;
    }
    /// <summary>
    /// With needChange true the flag is toggled first. With false the current flag is just applied
    /// again, for example when restoring the saved setting. Full screen uses the monitor's current
    /// resolution; windowed mode is fixed at 1280x720. The icon refresh runs only when
    /// channel_id_now is not -1.
    /// </summary>
    public void Setting_ScreenSize(bool needChange) {

        if (needChange) {
            SystemEvent_FullScreen = !SystemEvent_FullScreen;
            if (mChatRoomData.channel_id_now != -1) {
                UIManager.instance.GetUI<MainStageUI>().set_FullScreen_Icon();
            }
        }
        if (SystemEvent_FullScreen) {
            Screen.SetResolution(Screen.currentResolution.width,
                                                    Screen.currentResolution.height,
                                                    true);
        } else {
            Screen.SetResolution(1280, 720, false);
        }
        PlayerPrefs.SetString(sSystemEvent_FullScreen_Key, SystemEvent_FullScreen.ToString());
    }

    // CashIn 金額廣播，若不使用則回傳 0 表示叫它不要動
    /// <summary>
    /// 取得獎池
    /// </summary>
    /// <param name="gametype">電子場遊戲類別別</param>
    /// <param name="hall">營</param>
    /// <param name="gainRateID">營</param>
    /// <param name="jpKey">JP種類</param>
    /// <returns></returns>
    public decimal GetJackPotMoneyBrocast(string gametype, string hall, int gainRateID, string jpKey = "1")
    {
        Dictionary<string, Dictionary<int, List<JackPotMoneyData>>> halls;
        // Three lookups in turn: game type, then hall, then gain rate ID. A miss at any level
        // returns 0. Example: ("slot", "A", 2) with no "A" under "slot" gives 0 even if other
        // halls hold data.
        if (!m_JackPotMoneyBrocast.TryGetValue(gametype, out halls))
            return new decimal(0);

        Dictionary<int, List<JackPotMoneyData>> gainRates;
        if (!halls.TryGetValue(hall, out gainRates))
            return new decimal(0);

        List<JackPotMoneyData> view;
        if (!gainRates.TryGetValue(gainRateID, out view))
            return new decimal(0);

        //Linq呼叫該 JP種類關鍵字 的 JP金額 if 0 return 0
        var moneys = view.Where(d => d.iconkey == jpKey).Select(d => d.getJackpot());
        if (moneys.Count() > 0)
            return CoinConversion.Parse(moneys.ToArray()[0]);
        else
            return new decimal(0);
    }

    /// <summary>
    /// True once at least one game type key exists, even if its inner dictionaries are empty.
    /// </summary>
    public bool CheckJackPotDataGet()
    {
        if (m_JackPotMoneyBrocast.Count > 0)
            return true;

        return false;
    }

    #region 數字格式轉換工具
    /// <summary>
    /// The "N" format uses the current culture with group separators and two decimals, e.g.
    /// 1234567.5 becomes "1,234,567.50" under en-US.
    /// </summary>
    public string Number_To_SymbolWord(decimal change_money)
    {
        return change_money.ToString("N");
    }
    #endregion

    #region 檢查各遊戲是否進行中
    public bool CheckMDGHPlay()
    {
        // Matches the exact object name "MGDH_Panel(Clone)". GameObject.Find only returns active
        // objects, so an inactive panel counts as not playing.
        MDGH_PLAYUI = GameObject.Find("MGDH_Panel(Clone)");
        if (MDGH_PLAYUI)
        {
            return true;
        }
        return false;
    }

    private bool CheckSangoPlay() {
        // Needs both conditions: SangoUI in the _Playing state and GetStartButtonState returning
        // false.
        if (UIManager.instance.GetUI<SangoUI>().SangoState == ESangoUIState._Playing &&
            !UIManager.instance.GetUI<SangoUI>().GetStartButtonState()) {
            return true;
        }

        return false;
    }
    #endregion

    /// <summary>
    /// Display player name without its GID. (Like removing its GID by string manipulation.)
    /// </summary>
    /// <returns></returns>
    public string OnlyNickName(string name)
    {
        // Split always returns at least one element, so this returns the text before the first
        // '#'. "Tom#1234" becomes "Tom", and a name without '#' comes back whole.
        string[] ray = name.Split('#');

        if (ray.Length > 0)
            return ray[0];

        return string.Empty;
    }

    public static string NickNameFormat(string nickName, string color = "#1CDCFF", int size = 16)
    {
        string[] raw = nickName.Split('#');
        string result = string.Empty;

        if (raw.Length == 1)
        {
            result = nickName;
        }
        else
        {
            // Example: "Tom#1234" with the defaults becomes
            // "Tom<color=#1CDCFF><size=16>#1234</size></color>". Only raw[1] is kept, so "A#B#C"
            // loses "#C".
            result = string.Format("{0}<color={2}><size={3}>#{1}</size></color>", raw[0], raw.Length > 1 ? raw[1] : string.Empty, color, size);
        }

        return result;
    }

    public static string NickNameDefaultFormat(string nickName, int size)
    {
        // The same color as NickNameFormat's default; only the size is chosen by the caller.
        string defaultNameColor = "#1CDCFF";

        return NickNameFormat(nickName, defaultNameColor, size);
    }

    public static string NickNamePure(string nameColor)
    {
        // Undoes NickNameFormat: it takes the text before the first '<', then five characters
        // starting at the last '#'. For the formatted "Tom…#1234</size></color>" this gives "Tom"
        // + "#1234" = "Tom#1234".
        string pure = nameColor.Remove(nameColor.IndexOf("<"));
        string id = nameColor.Substring(nameColor.LastIndexOf("#"), 5);

        return pure + id;
    }



    #region 提供給後台資料庫查詢使用的accountID
    public string GetaccountID()
    {
        // Joins the three parts with no separator, e.g. firstId 12, secId 3 and lastId 45 give
        // "12345".
        return accountId.firstId.ToString() + accountId.secId.ToString() + accountId.lastId.ToString();
    }
    #endregion

    // 第三方
    public string Caid { get { return m_caid; } set { m_caid = value; } }
    public string OpenID { get { return m_openid; } set { m_openid = value; } }
    public bool IsPlayerPlantform { get { return m_IsPlayerPlantform; } set { m_IsPlayerPlantform = value; } }
    /// <summary>
    /// NowLoginType starts at its enum's default value, while NowThirdType starts explicitly at
    /// ThirdType.None.
    /// </summary>
    public LoginType NowLoginType { get { return m_NowLoginType; } set { m_NowLoginType = value; } }
    public ThirdType NowThirdType { get { return m_NowThirdType; } set { m_NowThirdType = value; } }
    public Dictionary<string, string> LoginDataDic { get { return m_LoginDataDic; } set { m_LoginDataDic = value; } }


    private string m_caid = string.Empty; // SSO登入用到
    private string m_openid = string.Empty; // SSO登入用到
    
    private bool m_IsPlayerPlantform = false;

    private Dictionary<string, string> m_LoginDataDic = new Dictionary<string, string>();

    private LoginType m_NowLoginType;
    private ThirdType m_NowThirdType = ThirdType.None;

    #region 测试
    /// <summary>
    /// Nested as game type → hall → gain rate ID → list of entries, the path that
    /// GetJackPotMoneyBrocast walks. Created empty.
    /// </summary>
    private Dictionary<string, Dictionary<string, Dictionary<int, List<JackPotMoneyData>>>> m_JackPotMoneyBrocast = new Dictionary<string, Dictionary<string, Dictionary<int, List<JackPotMoneyData>>>>();
    #endregion
}

/// <summary>
/// Mostly plain fields behind properties. Level's setter has UI and sound side effects, and
/// IsFreePlayer reads the global game limit. Collections start empty, never null, until a setter
/// replaces them.
/// </summary>
public class UserData
{

    private string m_sNickName = string.Empty;
    private decimal m_iMoney;
    private decimal m_iTrialCoin;
    private decimal m_iLuckyCoin;
    private long m_iSilentExpireTime;
    private string m_sFacePhoto = string.Empty;
    /// <summary>
    /// Item ID → count; SetUserInfo merges into it instead of replacing it.
    /// </summary>
    private Dictionary<string, int> m_dicItems = new Dictionary<string, int>();
    private int m_iLevel;
    private int m_iVIP;
    private long m_iVIPExp;
    private string m_sInviteCode = string.Empty;
    private int m_loginCount;
    private decimal m_iCurrentExp;
    private decimal m_iToNextLevelExp;
    private decimal m_iTotalExp;
    private bool m_bTrialAccount;
    private string m_FBuserID = string.Empty;
    private bool m_bGender;
    private bool m_bVerifiedMember;
    private int m_iCrystal;
    private long m_NextCheckReward;
    private long m_BanTalkTime;
    // 玩家背包物品列表
    private List<SSimpleItem> m_ShowItemList_Character = new List<SSimpleItem>();
    private List<SSimpleItem> m_UnSortItemList = new List<SSimpleItem>();
    private Dictionary<string, SSimpleItem> m_SortItemDic = new Dictionary<string, SSimpleItem>();
    private Dictionary<string, SSimpleItem> m_UnSortItemDic = new Dictionary<string, SSimpleItem>();

    private List<SSimpleItem> m_ShowItemList_Account = new List<SSimpleItem>();
    private List<SSimpleItem> m_UnSortItemList_Account = new List<SSimpleItem>();
    private Dictionary<string, SSimpleItem> m_SortItemDic_Account = new Dictionary<string, SSimpleItem>();


    #region 檢查遊戲產品狀態
    public bool IsFreePlayer() {
        // Reads the limit again on every call with no caching, so a mode change takes effect at
        // once for currencyId and CurrentGainRateCoins.
        GameLimitInfo.Limit l_eGameLimit = InstanceMaker<GameLimitInfo>.Instance.GetLimit();
        if (l_eGameLimit == GameLimitInfo.Limit.intro ||
            l_eGameLimit == GameLimitInfo.Limit.trans_no_verify ||
            l_eGameLimit == GameLimitInfo.Limit.trans_verify) {
            // 可加人民幣
            return false;
        }
        return true;
    }

    #region 數值屬性
    /// <summary>
    /// The balance of the coin that the game limit mode plays with, by the same rule as
    /// SetUserInfo: Money for the paying modes, TrialCoin for a free player.
    /// </summary>
    public decimal CurrentGainRateCoins
    {
        get { return IsFreePlayer() ? TrialCoin : Money; }
    }

    public decimal CurrentCoins
    {
        // This uses a different rule from CurrentGainRateCoins: account flags, not the game limit.
        // A non-trial player at VIP 0 and Level 0 sees TrialCoin here even in a paying mode.
        get
        {
            //判定是 模擬幣 or 實體幣
            // 首次登录玩家等级和vip为0,显示试玩币 
            if (TrialAccount || (VIP == 0 && Level == 0))
            {
                return TrialCoin;
            }

            return Money;
        }
    }


    public decimal Money {
        set {
            this.m_iMoney = value;
        }
        get {
            return m_iMoney;
        }
    }

    public string GetMoney() {
        // Always two decimals, e.g. 12.5 becomes "12.50". With a null format provider the
        // separator comes from the current culture.
        return CoinConversion.NumbToStr(m_iMoney);
    }

    public decimal TrialCoin
    {

        set {
            this.m_iTrialCoin = value;
        }
        get {
            return m_iTrialCoin;
        }
    }

    public decimal LuckyCoin
    {

        set {
            this.m_iLuckyCoin = value;
        }
        get {
            return m_iLuckyCoin;
        }
    }

    public long SilentExpireTime
    {

        set {
            this.m_iSilentExpireTime = value;
        }
        get {
            return m_iSilentExpireTime;
        }
    }

    public int Level
    {

        set 
        {
            // The m_iLevel != 0 check keeps the first assignment from counting as a level-up. When
            // the level does rise, AudioManager and MainStageUI must already exist.
            if (m_iLevel != 0 && value > m_iLevel) {
                AudioManager.instance.EffectSound_Play(EffectSound.UI_LevelUp, false, 0f, 0.8f);
                UIManager.instance.GetUI<MainStageUI>().HeadFlash();//大廳背跳煙火
            }
            this.m_iLevel = value; 
        }
        get { 
            return m_iLevel; 
        }
    }

    public int VIP
    {
        set { this.m_iVIP = value; }
        get { return m_iVIP; }
    }

    public long VIPExp
    {
        set { this.m_iVIPExp = value; }
        get { return m_iVIPExp; }
    }

    public int LoginCount
    {
        set { this.m_loginCount = value; }
        get { return m_loginCount; }
    }

    public decimal CurrentExp
    {
        set { this.m_iCurrentExp = value; }
        get { return m_iCurrentExp; }
    }

    public decimal ToNextLevelExp
    {
        set { this.m_iToNextLevelExp = value; }
        get { return m_iToNextLevelExp; }
    }

    public decimal TotalExp
    {
        set { this.m_iTotalExp = value; }
        get { return m_iTotalExp; }
    }
    public bool TrialAccount
    {
        set { this.m_bTrialAccount = value; }
        get { return m_bTrialAccount; }
    }

    public string NickName
    {
        set { this.m_sNickName = value; }
        get { return m_sNickName; }
    }

    public string FacePhoto
    {
        set { this.m_sFacePhoto = value; }
        get { return m_sFacePhoto; }
    }

    public string InviteCode
    {
        set { this.m_sInviteCode = value; }
        get { return m_sInviteCode; }
    }

    public string FBuserID
    {
        set { this.m_FBuserID = value; }
        get { return m_FBuserID; }
    }

    public bool Verified
    {
        set { m_bVerifiedMember = value; }
        get { return m_bVerifiedMember; }
    }
    #region 性別
    public bool Gender
    {
        set
        {
            m_bGender = value;
        }

        get
        {
            return m_bGender;
        }
    }
    #endregion

    #region 看板娘的魅力值
    public int Crystal
    {
        set { m_iCrystal = value; }
        get { return m_iCrystal; }
    }
    #endregion

    public Dictionary<string, int> ItemList
    {
        set { this.m_dicItems = value; }
        get { return m_dicItems; }
    }


    // 玩家背包物品列表
    public List<SSimpleItem> ShowItemList_Character
    {
        set { this.m_ShowItemList_Character = value; }
        get { return m_ShowItemList_Character; }
    }
    public List<SSimpleItem> UnSortItemList
    {
        set { this.m_UnSortItemList = value; }
        get { return m_UnSortItemList; }
    }
    public Dictionary<string, SSimpleItem> UnSortItemDic
    {
        set { this.m_UnSortItemDic = value; }
        get { return m_UnSortItemDic; }
    }
    public Dictionary<string, SSimpleItem> SortItemDic
    {
        set { this.m_SortItemDic = value; }
        get { return m_SortItemDic; }
    }

    public List<SSimpleItem> ShowItemList_Account
    {
        set { this.m_ShowItemList_Account = value; }
        get { return m_ShowItemList_Account; }
    }
    public List<SSimpleItem> UnSortItemList_Account
    {
        set { this.m_UnSortItemList_Account = value; }
        get { return m_UnSortItemList_Account; }
    }
    public Dictionary<string, SSimpleItem> SortItemDic_Account
    {
        set { this.m_SortItemDic_Account = value; }
        get { return m_SortItemDic_Account; }
    }
    public long NextCheckRewardTime
    {
        set
        {
            m_NextCheckReward = value;
        }
        get
        {
            return m_NextCheckReward;
        }
    }
    public long BanTalkTime
    {
        set
        {
            m_BanTalkTime = value;
        }
        get
        {
            return m_BanTalkTime;
        }
    }
    #endregion
    #endregion
}

/// <summary>
/// 使用Unity.ApplicationUtil替代相似类，避免reference问题
/// </summary>
public class ApplicationUtil
{

    /// <summary>
    /// Returns Android whatever platform the code actually runs on.
    /// </summary>
    public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

}

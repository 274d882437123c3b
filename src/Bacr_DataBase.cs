/*
 * Holds shared table state and chains the network callbacks that move the player between lobby and
 * table. Entering runs DoSetStart, SwitchZone, LoginZone, then DoSeatVerify; each success callback
 * sends the next request, and a failure removes and hides BacrUI. Leaving runs LeaveZone,
 * switchLobby, LoginLobby, then ReturnLobby, which may refresh the hall through GetTableList.
 * GetTableList fills TableGameResult and the intro-table widgets through SetIntorTable, and
 * UpdateTableList applies broadcast results to the same dictionaries. ComputeWin turns a result
 * list into win counts and a bead-plate board. The rest of the file declares the message and data
 * classes these steps read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// A single shared instance; EnterGame and ComputeWin reach it through Instance.
/// </summary>
public class Bacr_DataBase : InstanceMaker<Bacr_DataBase>
{
    #region Field
    public static float POKERTIME_DEAL_INTERVAL = 0.8f;
    public static float POKERTIME_VIEW_INTERVAL = 2f;
    public static bool NeedRestTexture;
    public static bool offLine;
    public bool MessageIsRegister = false;
    public bool isRestBouns = false;
    public bool RedInShose = false;
    /// <summary>
    /// Set by EnterGame together with TableID from the chosen table's trial flag.
    /// </summary>
    public static bool isTrialTable = false;
    public static string Bacr_ModuleID;
    /// <summary>
    /// Holds the table name EnterGame last passed to DoSetStart; the literal applies only until
    /// then.
    /// </summary>
    public static string TableID = "TRIAL_01";
    public static int FIRST_COMBO_SCORE;
    public static int FIRST_COMBO_NUM;
    public int nowPoint_P;
    public int nowPoint_B;
    #endregion
    /// <summary>
    /// 遊戲局數紀錄Bacr_GameResult
    /// </summary>
    private List<BacrGameResult> BacrGameResult_Data;
    public List<BacrGameResult> BacrGameResult
    {
        get { return BacrGameResult_Data; }
        set { BacrGameResult_Data = value; }
    }
    public List<BacrCard> playerCards = new List<BacrCard>();
    public List<BacrCard> bankerCards = new List<BacrCard>();
    /// <summary>
    /// 賠率 =1:0.95
    /// </summary>
    public decimal[] Odds = new decimal[] { 1, 11, 11, 0.95m, 8 };
    public BacrBetAreaInfo[] calculatePos = new BacrBetAreaInfo[]{
                new BacrBetAreaInfo(){x=-20,y=-44},
                new BacrBetAreaInfo(){x=-5,y=-47},
                new BacrBetAreaInfo(){x=4,y=-46},
                new BacrBetAreaInfo(){x=18,y=-45},
                new BacrBetAreaInfo(){x=-4,y=-45}
        };
    public BacrBetAreaInfo[] FlyInPos = new BacrBetAreaInfo[]{
                new BacrBetAreaInfo(){x=105,y=253},
                new BacrBetAreaInfo(){x=73,y=362},
                new BacrBetAreaInfo(){x=-61f,y=357f},
                new BacrBetAreaInfo(){x=-77f,y=260f},
                new BacrBetAreaInfo(){x=0,y=225f},
        };
    public float[] RandomColor = new float[5] {100f, 80, 55, 30, 10};
    public float[] RandomNum = new float[10] { 20, 30, 25, 15, 10, 10, 5, 5, 5, 5 };
    private bool isBackMain;//返回時為false
    /// <summary>
    /// 牌局狀態
    /// </summary>
    public enum GamblingStep : int 
    {
        /// <summary>
        /// (伺服器閒置中狀態) = 0;
        /// </summary>
        SERVER_IDLE = 0,
        /// <summary>
        /// (等待伺服器狀態) = 1;
        /// </summary>
        WAIT_SERVER = 1, 
        /// <summary>
        /// (遊戲在啟動中狀態) = 2;
        /// </summary>
        STARTUP = 2,
        /// <summary>
        ///-1-(正在洗牌中狀態) = 3;
        /// </summary>
        SHUFFLE_CARD = 3,
        DISCARD = 4,
        /// <summary>
        ///-1-(玩家下注中狀態) = 5;
        /// </summary>
        PLAYER_BET = 5,
        DEALT = 6,
        OPEN_CARD = 7,
        HITS = 8,
        CALCULATE_SCORE = 9, 
    } 
    /// <summary>
    /// 撲克花色
    /// </summary>
    public enum PokerSuit : byte 
    {
        /// <summary>
        ///4=(黑不拉幾) = 4,
        /// </summary>
        Spades = 4,
        /// <summary>
        ///3=(愛心) = 3,
        /// </summary>
        Hearts = 3,
        /// <summary>
        ///2=()菱形 = 2,
        /// </summary>
        Diamonds = 2,
        /// <summary>
        /// 1=(棍子) = 1,
        /// </summary>
        Clubs = 1,
        /// <summary>
        /// 5=(牌背) = 5
        /// </summary>
        Back_Card = 5,
        /// <summary>
        /// 6=(牌背紅色)
        /// </summary>
        Red_Card = 6,
    }
  /// <summary>
  /// Converts a server winner byte following the BacrGameResult codes: 0 gives Player, 3 gives
  /// Banker and 4 gives Tie. Any other byte, including 1 and 2, falls to default and returns none.
  /// </summary>
  public  Bacr_RoadMapRule.ScoreType GetWinner(byte win)
    {
        Bacr_RoadMapRule.ScoreType result = Bacr_RoadMapRule.ScoreType.none;
        switch (win)
        {
            case 0:
                return Bacr_RoadMapRule.ScoreType.Player;
            case 3:
                return Bacr_RoadMapRule.ScoreType.Banker;
            case 4:
                return Bacr_RoadMapRule.ScoreType.Tie;
            default:
                return result;
        }
    }
    /// <summary>
    /// Maps 1, 2 and 3 onto the codes GetWinner reads (0, 3 and 4). For example, 2 becomes 3, which
    /// GetWinner turns into Banker. Input 0 and any unlisted value also return 0, so they read as
    /// Player.
    /// </summary>
    public byte SetBigGetWinner(byte win)
    {
        switch (win)
        {
            case 1:
                return 0;
            case 2:
                return 3;
            case 3:
                return 4;
        }
        return 0;
    }
    /// <summary>
    /// 轉換包裝 0閒1和2對3莊4莊2
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public Dictionary<Bacr_Table.TableArea, int> TableDataConvert(List<BacrBetInfo> list)
    {
        Dictionary<Bacr_Table.TableArea, int> collection = new Dictionary<Bacr_Table.TableArea, int>();
        collection.Add(Bacr_Table.TableArea.P, 0);
        collection.Add(Bacr_Table.TableArea.PP, 0);
        collection.Add(Bacr_Table.TableArea.T, 0);
        collection.Add(Bacr_Table.TableArea.B, 0);
        collection.Add(Bacr_Table.TableArea.BP, 0);
        for (int i = 0; i < list.Count; i++)
        {
            collection[(Bacr_Table.TableArea)(list[i].betType)] = list[i].betValue;
        }
        return collection;
    }
    /// <summary>
    /// 進遊戲加載
    /// </summary>
    /// <param name="targetName"></param>
    public void DoSetStart(string targetName)
    {
        AudioDataControler.Instance.LoadAudio("BACR", delegate
        {
            SDMDoSeatRequest _res = new SDMDoSeatRequest();
            _res.setGamename(User.instance.GameName);
            _res.setQuickEnterSeat(false);
            _res.setSeatid(targetName);
            _res.setHalltype(targetName);
            User.instance.GameType = targetName;
            MessageHandler.instance.send(MessageTypeID.C_SLOT_DM_DOSEAT, MessageTypeID.S_BACR_DOORMAN_DOSEAT_BACK, _res, SwitchZone, null, false, ModuleIDType.GAME_TYPE_ONLY, BasicSetting_AMFConfig.instance.GetModuleID(User.instance.GameName), TimeoutState.NONE);
            UIManager.instance.GetUI<BacrUI>().RegisterMessage();
            UIManager.instance.GetUI<BacrUI>().ShowUI();
        });
    }
    /// <summary>
    /// 進桌步驟1
    /// </summary>
    /// <param name="obj"></param>
    public void SwitchZone(object obj)
    {
        MessageHandler.instance.RemoveTimeoutCallbackBySendID(MessageTypeID.C_SLOT_DM_DOSEAT);
        SBacrDoSeatResponse _response = obj as SBacrDoSeatResponse;
        if (MessageErrorCodeManager.instance.CheckReturnSucess(_response.errorCode.ToString(), MessageBoxPos.Msg))
        {
            CPlayerSwitchZoneRequest request = new CPlayerSwitchZoneRequest();
            request.setTargetZoneId(_response.targeModuleID);
            User.instance.ModuleID = _response.targeModuleID;
            MessageHandler.instance.send(MessageTypeID.C_PLAYER_SWITCH_ZONE_REQUEST, MessageTypeID.S_ZONE_SWITCH_VERIFYCODE_RESPONSE, request, LoginZone, null, true, ModuleIDType.LOBBY, string.Empty, TimeoutState.TIMEOUT_NONE);
        }
        else
        {
            UIManager.instance.GetUI<BacrUI>().RemoveMessage();
            UIManager.instance.GetUI<BacrUI>().hideUI();
        }
    }
    /// <summary>
    /// 進桌驗證
    /// </summary>
    /// <param name="obj"></param>
    public void LoginZone(object obj)
    {
        SPlayerSwitchZoneResponse _response = obj as SPlayerSwitchZoneResponse;
        if (MessageErrorCodeManager.instance.CheckReturnSucess(_response.getErrorCode().ToString(), MessageBoxPos.Msg))
        {
            User.instance.verifyCode = _response.getVerifyCode();
            CPlayerLoginZoneRequest request = new CPlayerLoginZoneRequest(User.instance.guid, User.instance.verifyCode);
            MessageHandler.instance.send(MessageTypeID.C_PLAYER_LOGIN_ZONE_REQUEST, MessageTypeID.S_PLAYER_LOGIN_ZONE_RESULT, request, DoSeatVerify, null, true, ModuleIDType.GAME_TYPE_ONLY, User.instance.ModuleID, TimeoutState.TIMEOUT_NONE);
        }
        else
        {
            UIManager.instance.GetUI<BacrUI>().RemoveMessage();
            UIManager.instance.GetUI<BacrUI>().hideUI();
        }
    }
    /// <summary>
    /// 不確定作用
    /// </summary>
    /// <param name="obj"></param>
    public void DoSeatVerify(object obj)
    {
        SPlayerLoginZoneResult _response = obj as SPlayerLoginZoneResult;
        if (MessageErrorCodeManager.instance.CheckReturnSucess(_response.getResult().ToString(), MessageBoxPos.Msg))
        {
            User.instance.GameTime = _response.getServerTime();
            SlotGameDoSeatVerifyRequest _request = new SlotGameDoSeatVerifyRequest();
            _request.setHalltype(User.instance.GameType);
            MessageHandler.instance.send(MessageTypeID.C_SLOT_DOSEAT_VERIFY, MessageTypeID.S_BACR_DOSEATVERIFY, _request, delegate (object o)
             {
                 MessageHandler.instance.RemoveTimeoutCallbackBySendID(MessageTypeID.C_SLOT_DOSEAT_VERIFY);
                 SBacrDoSeatVerify _response1 = o as SBacrDoSeatVerify;
                 // Only an errorCode of exactly 1 counts as seated; every other value undoes the
                 // UI opened in DoSetStart.
                 if (_response1.errorCode != 1)
                 {
                     Debuger.LogError("入座失敗  錯誤碼:" + _response1.errorCode);
                     UIManager.instance.GetUI<BacrUI>().RemoveMessage();
                     UIManager.instance.GetUI<BacrUI>().hideUI();
                 }
                 else
                 {
                     UIManager.instance.GetUI<HallChoiceUI>().hideUI();
                     // While the player is seated, hall-list result broadcasts are not applied;
                     // GetTableList adds the listener again after returning to the lobby.
                     MessageHandler.instance.RemoveBoradcastListener(MessageTypeID.S_BACR_DOORMAN_TABLE_GAME_RESULT_UPDATE);
                     UIManager.instance.SetWaitingUIshow(false);
                     MainStageUI.GameInterface = UIManager.instance.GetUI<BacrUI>();
                 }
             }, null, true, ModuleIDType.GAME_TYPE_ONLY, User.instance.ModuleID, TimeoutState.NONE);
        }
        else
        {
            UIManager.instance.GetUI<BacrUI>().RemoveMessage();
            UIManager.instance.GetUI<BacrUI>().hideUI();
        }
    }
    /// <summary>
    /// 離開桌子
    /// </summary>
    public void LeaveZone()
    {
        SlotGameLeaveRequest request = new SlotGameLeaveRequest();
        request.setIskeep(false);
        request.setHalltype(User.instance.GameType);
        request.setSeatid(User.instance.ModuleID);
        MessageHandler.instance.send(MessageTypeID.C_SLOT_GAMELEAVE, MessageTypeID.S_SLOT_GAMELEAVEBACK, request, switchLobby, null, true, ModuleIDType.GAME_TYPE_ONLY, User.instance.ModuleID, TimeoutState.TIMEOUT_NONE);

    }
    //離開桌步驟1
    public void switchLobby(object o)
    {
        SlotGameLeaveResponse _response = o as SlotGameLeaveResponse;
        if (MessageErrorCodeManager.instance.CheckReturnSucess(_response.getErrorCode().ToString(), MessageBoxPos.Msg))
        {
            CPlayerSwitchZoneRequest request = new CPlayerSwitchZoneRequest(User.instance.LobbyModuleID);
            MessageHandler.instance.send(MessageTypeID.C_PLAYER_SWITCH_ZONE_REQUEST, MessageTypeID.S_ZONE_SWITCH_VERIFYCODE_RESPONSE, request, LoginLobby, null, false, ModuleIDType.GAME_TYPE_ONLY, User.instance.ModuleID, TimeoutState.TIMEOUT_NONE);
        }
        else
        {
            Debuger.Log("離座失敗");
        }
    }
    //離開桌步驟2
    public void LoginLobby(object o)
    {
        SPlayerSwitchZoneResponse _response = o as SPlayerSwitchZoneResponse;
        if (MessageErrorCodeManager.instance.CheckReturnSucess(_response.getErrorCode().ToString(), MessageBoxPos.Msg))
        {
            User.instance.verifyCode = _response.getVerifyCode();
            CPlayerLoginZoneRequest request = new CPlayerLoginZoneRequest(User.instance.guid, User.instance.verifyCode);
            MessageHandler.instance.send(MessageTypeID.C_PLAYER_LOGIN_ZONE_REQUEST, MessageTypeID.S_PLAYER_LOGIN_ZONE_RESULT, request, ReturnLobby, null, false, ModuleIDType.LOBBY, string.Empty, TimeoutState.TIMEOUT_NONE);
        }

    }
    //離開桌步驟3
    public void ReturnLobby(object o)
    {
        SPlayerLoginZoneResult _response = o as SPlayerLoginZoneResult;
        if (MessageErrorCodeManager.instance.CheckReturnSucess(_response.getResult().ToString(), MessageBoxPos.Msg))
        {
            User.instance.ModuleID = User.instance.LobbyModuleID;
            User.instance.GameTime = _response.getServerTime();
            UIManager.instance.SetWaitingUIshow(false);
            UIManager.instance.GetUI<BacrUI>().hideUI();
            MainStageUI mainui = UIManager.instance.GetUI<MainStageUI>();
            GameManager.instance.CheckSGNotifyNeedUpdate();
            if (mainui.m_DirectReturnLobby)
            {
                UIManager.instance.GetUI<HallChoiceUI>().hideUI();
                mainui.ReturnLobbyProcess();
                mainui.m_DirectReturnLobby = false;
            }
            else
            {
                var ui1 = UIManager.instance.GetUI<HallChoiceUI>();
                ui1.showUI();
                if (UIManager.instance.m_BlurBG != null)
                {
                    UIManager.instance.m_BlurBG.OnBounsUIShow(ui1.UIGameObject);
                }
                GetTableList(true);
            }
        }
    }
    /// <summary>
    /// Keyed by hall type. SetIntorTable rebuilds it, while UpdateTableList and EnterGame index it
    /// by table name.
    /// </summary>
    public Dictionary<string, Bacr_IntroTable> TableList = new Dictionary<string, Bacr_IntroTable>();
    /// <summary>
    /// Per-table result history keyed the same way; UpdateTableList appends to and clears these
    /// lists in place.
    /// </summary>
    private Dictionary<string,List<BacrGameResult>> TableGameResult= new Dictionary<string, List<BacrGameResult>>();
    /// <summary>
    /// Requests only page 1 of the hall data. On success it adds the result broadcast listener,
    /// replaces TableGameResult, and loads BacrUI asynchronously, hiding it in the load callback.
    /// It then binds the hall widgets created for the result keys. When reflesh is true the hall
    /// list is not shown again, because the caller has already shown it.
    /// </summary>
    public void GetTableList(bool reflesh=false)
    {
        CLobbyHallMachinedataRequest _req = new CLobbyHallMachinedataRequest();
        _req.setPageFrom(1);
        _req.setPageTo(1);
        _req.setGamename(User.instance.GameName);
        MessageHandler.instance.send(MessageTypeID.C_LOBBY_HALL_MACHINEDATA_REQUEST, MessageTypeID.S_BACR_DOORMAN_TABLE_LIST, _req, delegate (object o) { 
            SBarcHallListResponse res = o as SBarcHallListResponse;
            if (MessageErrorCodeManager.instance.CheckReturnSucess(res.errorCode.ToString(), MessageBoxPos.Msg))
            {
                MessageHandler.instance.RemoveTimeoutCallbackBySendID(MessageTypeID.C_LOBBY_HALL_MACHINEDATA_REQUEST);
                MessageHandler.instance.AddBoradcastListener(MessageTypeID.S_BACR_DOORMAN_TABLE_GAME_RESULT_UPDATE, UpdateTableList);
                TableGameResult = res.gameResult;
                UIManager.instance.AsyShowUI<BacrUI>((_class2) => {
                    UIManager.instance.GetUI<BacrUI>().hideUI(); 
                    this.SetIntorTable(res.tables, res.gameResult, res.tableUserCount, res.minBetValueMap, UIManager.instance.GetUI<HallChoiceUI>().Init<Bacr_IntroTable>(TableGameResult.Keys.ToList()));
                    if (!reflesh) UIManager.instance.GetUI<HallChoiceUI>().showUI();
                });
            }
        }, null, false, ModuleIDType.LOBBY, string.Empty, TimeoutState.TIMEOUT_NONE);
    }
    /// <summary>
    /// Ignores table ids missing from TableGameResult. A message with clearHistory and a result
    /// leaves just the new result. A clear without a result only empties the list, and the widget
    /// is redrawn on the next result. Each key in TableGameResult must also exist in TableList, or
    /// the lookup in the redraw throws.
    /// </summary>
    public void UpdateTableList(object obj)
    {
        SBacrDoormanTableGameResultUpdate response = obj as SBacrDoormanTableGameResultUpdate;
        if (response.clearHistory && TableGameResult.ContainsKey(response.tableId))
        {
            TableGameResult[response.tableId].Clear();
        }
        if (response.result != null && TableGameResult.ContainsKey(response.tableId))
        {
            TableGameResult[response.tableId].Add(response.result);
            ComputeWin(TableGameResult[response.tableId], TableList[response.tableId]);
            BacrUI.BacrLog("更新桌面資料:" + response.tableId + "刷新");
        }
    }
    /// <summary>
    /// Replaces TableList and configures one widget per table option. Widgets, player counts,
    /// minimum bets and results are all looked up by halltype, so every dictionary must hold each
    /// halltype or a KeyNotFoundException is thrown. A repeated halltype also throws on Add.
    /// </summary>
    public void SetIntorTable(List<BacrTableOption> list,Dictionary<string, List<BacrGameResult>> gameRes, Dictionary<string, int> Playercount,
        Dictionary<string, int> minBet, Dictionary<string, object> gameObj)
    {
        TableList = new Dictionary<string, Bacr_IntroTable>();
        for (int i = 0; i < list.Count; i++)
        {
            Bacr_IntroTable nowUI = gameObj[list[i].halltype] as Bacr_IntroTable;
            nowUI.index = nowUI.gameObject.name;
            nowUI.isTrail = list[i].isTrial;
            nowUI.PlayerNum.text = "人數:" + Playercount[list[i].halltype].ToString() + "/" + list[i].maxUser.ToString();
            nowUI.TrailIcon.gameObject.SetActive(nowUI.isTrail);
            nowUI.NomralIcon.gameObject.SetActive(!nowUI.isTrail);
            nowUI.Bet.enabled = !nowUI.isTrail;
            // Integer division drops the remainder: 2500 shows as "2K", 1000 as "1K" and 999 as
            // "999".
            if (minBet[list[i].halltype] >= 1000)
                nowUI.Bet.text = (minBet[list[i].halltype] / 1000).ToString() + "K";
            else
                nowUI.Bet.text = minBet[list[i].halltype].ToString();
            TableList.Add(list[i].halltype, nowUI);
            // Copied to a local so each click lambda captures its own table name; capturing
            // list[i] would read the loop variable after the loop has ended.
            string name = list[i].halltype;
            // Clearing listeners first keeps repeated refreshes from stacking several EnterGame
            // calls on one button.
            nowUI.GetComponent<Button>().onClick.RemoveAllListeners();
            nowUI.GetComponent<Button>().onClick.AddListener(() => EnterGame(name));

            ComputeWin(gameRes[list[i].halltype], (Bacr_IntroTable)gameObj[list[i].halltype]);
        }

    }
    /// <summary>
    /// A trial table admits trial accounts and level-0 accounts and rejects everyone else. A
    /// regular table rejects trial accounts and accounts whose VIP and level are both 0. Only an
    /// admitted player has TableID and isTrialTable set before DoSetStart runs.
    /// </summary>
    public void EnterGame(string name)
    {
        MessageBoxUI box = UIManager.instance.GetUI<MessageBoxUI>();
        //"可進入體驗桌並以體驗模式遊戲，故無法領取體驗金！"
        if (TableList[name].isTrail)
        {
            if (!User.instance.trialAccount && User.instance.userData.Level != 0)
            {
                box.ShowSystemWindow((StringTable_AMFConfig.instance.GetString(7006018)), MessageBoxType.BOX_OK, null);
                return;
            }
        }
        else
        {//您的等級或VIP等級不足，無法進入正式桌
            if (User.instance.trialAccount || (User.instance.userData.VIP == 0 && User.instance.userData.Level == 0))
            {
                box.ShowSystemWindow((StringTable_AMFConfig.instance.GetString(7006010)), MessageBoxType.BOX_OK, null);
                return;
            }
        }
        box.hideUI();
        TableID = name;
        isTrialTable = TableList[name].isTrail;
        Instance.DoSetStart(name);
    }
    /// <summary>
    /// Results that GetWinner maps to none are still added as beads but are not counted. The
    /// counters are bytes, so more than 255 wins of one kind wrap around. An empty list yields zero
    /// counts and an empty board.
    /// </summary>
    void ComputeWin(List<BacrGameResult> gameR, Bacr_IntroTable table)
    {
        if (table == null)
        {
            return;
        }
        Bacr_RoadMapRule.ScoreType betEvent;
        byte BankerWin = 0;
        byte TieWin = 0;
        byte PlayerWin = 0;
        List<byte> BoardBeadPlateType = new List<byte>();
        for (int num = 0; num < gameR.Count; num++)
        {
            betEvent = Instance.GetWinner(gameR[num].Winner);
            BoardBeadPlateType.Add((byte)betEvent);
            switch (betEvent)
            {
                case Bacr_RoadMapRule.ScoreType.Banker:
                    BankerWin++;
                    break;
                case Bacr_RoadMapRule.ScoreType.Player:
                    PlayerWin++;
                    break;
                case Bacr_RoadMapRule.ScoreType.Tie:
                    TieWin++;
                    break;
            }
        }
        table.Banker.text = BankerWin.ToString();
        table.Tie.text = TieWin.ToString();
        table.Player.text = PlayerWin.ToString();
        table.Draw.data.heigh_num = Bacr_RoadMapRule.ROW_NUM;
        // The board has ROW_NUM rows and as many columns as needed. For example, 13 results with a
        // ROW_NUM of 6 give 3 columns, and the buffer is resized to 18 with zero bytes padding the
        // end.
        table.Draw.data.width_num = (int)Math.Ceiling((double)BoardBeadPlateType.Count / Bacr_RoadMapRule.ROW_NUM);
        table.Draw.Final_count = 99999;
        byte[] buff = BoardBeadPlateType.ToArray();
        Array.Resize<byte>(ref buff, table.Draw.data.width_num * table.Draw.data.heigh_num);
        table.Draw.data.Board_list = buff;
        // Disabling and re-enabling the Image runs its OnDisable and OnEnable, which marks the
        // graphic dirty so it is redrawn on the next canvas update.
        table.Draw.GetComponent<Image>().enabled = false;
        table.Draw.GetComponent<Image>().enabled = true;
    }
}
#region 注單
/// <summary>
/// maxUser copies BACR_MAX_USER at construction, so changing the static later affects only options
/// created afterwards.
/// </summary>
public class BacrTableOption
{
    public bool isTrial;
    /// <summary>
    /// 房間ID(機台別稱)
    /// </summary>
    public string halltype;
    public static int BACR_MAX_USER = 100;
    /// <summary>
    /// 最大座位人數
    /// </summary>
    public int maxUser = BACR_MAX_USER;
}
#endregion
public class DMBasicTableUser
{
    private long seattime;
    /// <summary>
    /// 玩家暱稱
    /// </summary>
    private string nickName;
    /// <summary>
    /// 玩家id
    /// </summary>
    private string guid;
    private int usertype;
    private bool isTrial;
    /// <summary>
    /// 分桌ID
    /// </summary>
    private string halltype;
    private bool isVerify;
}
#region 進入遊戲
/// <summary>
/// 大廳
/// </summary>
public class SBarcHallListResponse
{
    /// <summary>
    /// 錯誤碼
    /// </summary>
    public int errorCode;
    /// <summary>
    /// The four collections are keyed by halltype, which is how SetIntorTable pairs them with each
    /// table option.
    /// </summary>
    public List<BacrTableOption> tables;
    public Dictionary<string, int> tableUserCount;
    public Dictionary<string, List<BacrGameResult>> gameResult;
    public Dictionary<string, int> minBetValueMap;
}
/// <summary>
/// result may be null, for example in a pure clear message, and clearHistory is applied before any
/// result is added.
/// </summary>
public class SBacrDoormanTableGameResultUpdate
{
    public string tableId;
    public BacrGameResult result;
    public bool clearHistory;
}
#region 大廳發起進入桌子的要求
/// <summary>
/// 大廳發起進入桌子的要求
/// </summary>
public class SBacrDoSeatResponse
{
    /// <summary>
    /// 錯誤碼
    /// </summary>
    public int errorCode;
    /// <summary>
    /// 目標房間ID(機台別稱)
    /// </summary>
    public string targeModuleID;
    /// <summary>
    /// targeModuleID is the value SwitchZone stores into User.ModuleID.
    /// </summary>
    public string halltype;
    public static long serialVersionUID = 8428819994805690091L;
}
#endregion

#region 遊戲機台.遊戲機台回應入座
/// <summary>
/// 遊戲機台.遊戲機台回應入座
/// </summary>
public class SBacrDoSeatVerify
{
    /// <summary>
    /// 錯誤碼
    /// </summary>
    public int errorCode;
}
#endregion
#region 桌人數更新
/// <summary>
/// 桌人數更新
/// </summary>
public class SBacrTableUpdateResponse
{
    public string halltype;
    /// <summary>
    /// 玩家人數
    /// </summary>
    public int nowUser;
    /// <summary>
    /// 錯誤碼
    /// </summary>
    public int errorCode;
}
#endregion
#endregion
#region  前置注單
/// <summary>
/// 機台設定
/// </summary>
public class BacrTableSettingInfo
{
    public string tableId;
    public bool trial;
    public bool gm;
    /// <summary>
    /// 最大閒金額，單位為(倍*10000)
    /// </summary>
    public int maxPlayerBetMoney;
    /// <summary>
    /// 最大莊金額，單位為(倍*10000)
    /// </summary>
    public int maxBankerBetMoney;
    /// <summary>
    /// 最大和局金額，單位為(倍*10000)
    /// </summary>
    public int maxTieBetMoney;
    /// <summary>
    /// 最大閒對金額，單位為(倍*10000)
    /// </summary>
    public int maxPlayerPairBetMoney;
    /// <summary>
    /// 最大莊對金額，單位為(倍*10000)
    /// </summary>
    public int maxBankerPairBetMoney;
    /// <summary>
    /// 舊機台設定，未使用，最大遊戲人數
    /// </summary>
    public int maxPlayer;
    public int minimizeBetValueInOnePart;
    public int coin1Value;
    public int coin2Value;
    public int coin3Value;
    public int coin4Value;
    public int coin5Value;
}
/// <summary>
/// 注單資訊包
/// [betType] = (byte) 1(閒) ||2(和) || 3(莊) ||4(閒對) ||5(莊對)
/// </summary>
public class BacrBetInfo
{
    public byte betType;
    public int betValue;
}
/// <summary>
/// 玩家卡片
/// </summary>
public class BacrCardInfor
{
    /// <summary>
    /// 碼數
    /// </summary>
    public int index;
    /// <summary>
    /// a=1 2~10 J =11 Q=12 K=13
    /// </summary>
    public int iconType;
    public string text;
    /// <summary>
    /// 轉換表示，須小於等於 9
    /// </summary>
    public int value;
}
public class BacrCard
{
    /// <summary>
    /// 第幾張牌
    /// </summary>
    public int index;
    /// <summary>
    /// 翻面
    /// </summary>
    public bool reverse;
}
/// <summary>
/// 遊戲局數紀錄
/// winner 贏家 3:莊 0:閒 4:和
/// </summary>
public class BacrGameResult
{
    /// <summary>
    /// 贏家
    /// </summary>
    public byte Winner;
    /// <summary>
    /// 是否為莊對
    /// </summary>
    public bool BankerPair;
    /// <summary>
    /// 是否為閒對
    /// </summary>
    public bool PlayerPair;
}
#endregion
#region 回應伺服器
/// <summary>
/// 遊戲步驟通知(通知客戶端目前進行的的遊戲步驟)
/// 所有Steps共同繼承的錯誤訊息包
/// </summary>
public class BacrStepStartMsgBase
{
    /// <summary>
    /// 步驟起始時間(當前伺服器時間)
    /// </summary>
    public long stepBeginTime;
}
/// <summary>
/// 初始化資料
/// </summary>
public class SBacrInitData
{
    /// <summary>
    /// 局號
    /// </summary>
    public string roundNumber;
    /// <summary>
    /// 當前步驟
    /// </summary>
    public byte currentStep;
    /// <summary>
    /// 遊戲開始時間(ms)
    /// </summary>
    public long beginTime;
    /// <summary>
    /// (ms)
    /// </summary>
    public long nextStepBeginTime;
    /// <summary>
    /// 所有玩家下注列表
    /// </summary>
    public List<BacrBetInfo> betInfoList;
    /// <summary>
    /// 這輪該座位上的下注資訊
    /// </summary>
    public List<BacrBetInfo> selfBetInfoList;
    /// <summary>
    /// 最大30局開獎記錄
    /// </summary>
    public List<BacrGameResult> gameRecordList;
    /// <summary>
    /// 四張牌的index
    /// </summary>
    public List<int> cardIndexList;
    /// <summary>
    /// 客戶端補發初始化牌給雷射切牌指示
    /// </summary>
    public List<BacrCard> playerCards;
    /// <summary>
    /// 客戶端補發初始化牌給雷射切牌指示
    /// </summary>
    public List<BacrCard> bankerCards;
    /// <summary>
    /// 莊家是否離開過本靴.
    /// </summary>
    public bool haveLeave;
    /// <summary>
    /// 靴內是否有紅牌
    /// </summary>
    public bool redCardInShoe;
    ///<summary>
    ///lastHand 是否將要洗牌
    /// </summary>
    public bool lastHand;
    /// <summary>
    /// 百家樂的活動combos資料
    /// </summary>
    public SBacrActivityCombosData AcrtivityData;
    /// <summary>
    /// 配置資訊
    /// </summary>
    public BacrTableSettingInfo tableSetting;
}
/// <summary>
/// Like the other step messages, this inherits stepBeginTime from BacrStepStartMsgBase.
/// </summary>
public class SBacrHitsStart : BacrStepStartMsgBase
{
    /// <summary>
    /// 閒家牌ID
    /// </summary>
    public List<BacrCard> playerCards;
    /// <summary>
    /// 閒家牌的補牌動作. [0=未開牌,1=要牌,2=不要牌]
    /// </summary>
    public byte playerOpenAct;
    /// <summary>
    /// 莊家牌ID
    /// </summary>
    public List<BacrCard> bankerCards;
    /// <summary>
    /// 莊家牌的補牌動作. [0=未開牌,1=要牌,2=不要牌]
    /// </summary>
    public byte bankerOpenAct;
    /// <summary>
    /// 靴內是否有紅牌
    /// </summary>
    public bool redCardInShoe;
}
public class SBacrCalculateScoreStart : BacrStepStartMsgBase
{
    /// <summary>
    /// 開局結果
    /// </summary>
    public BacrGameResult gameResult;
    /// <summary>
    /// 閒家賠率
    /// </summary>
    public string playerPayRate;
    /// <summary>
    /// 莊家賠率
    /// </summary>
    public string bankerPayRate;
    /// <summary>
    /// 和賠率
    /// </summary>
    public string tiePayRate;
    /// <summary>
    /// 閒對賠率
    /// </summary>
    public string playerPairPayRate;
    /// <summary>
    /// 莊對賠率
    /// </summary>
    public string bankerPairPayRate;
}
public class SBacrDealtStart : BacrStepStartMsgBase
{
    /// <summary>
    /// 四張牌的index
    /// </summary>
    public List<int> cardIndexList;
    /// <summary>
    /// 客戶端需重播的發出牌
    /// </summary>
    public List<BacrCard> dealtCardList;
    /// <summary>
    /// 靴內是否有紅牌
    /// </summary>
    public bool redCardInShoe;
}
public class SBacrDiscardStart : BacrStepStartMsgBase
{
    public BacrCard selectCard;
    /// <summary>
    /// 重新發牌次數
    /// </summary>
    public byte discardCount;
}
public class SBacrOpenCardStart : BacrStepStartMsgBase
{
    /// <summary>
    /// 閒家牌的補牌動作. [0=未開牌,1=要牌,2=不要牌]
    /// </summary>
    public byte playerOpenAct;
    /// <summary>
    /// 莊家牌的補牌動作. [0=未開牌,1=要牌,2=不要牌]
    /// </summary>
    public byte bankerOpenAct;
}
/// <summary>
/// 廣播玩家最新下注資訊(廣播玩家最新下注資訊)
/// 例如目前已下注總額資訊。
/// </summary>
public class SBacrBroadcastPlayerBetInfo
{
    /// <summary>
    /// 自己下注的座位下列出來.若未下注值為null
    /// </summary>
    public List<BacrBetInfo> betInfoList;
}
public class CBacrPlayerBetRequest
{
    /// <summary>
    /// 下注的資訊。可一次性進行多注下注
    /// /// 每一注中又可分多籌碼下注.
    /// </summary>
    public List<BacrBetInfo> betInfoList;
}
public class SBacrPlayerBetStart : BacrStepStartMsgBase
{
    /// <summary>
    /// 當局局號
    /// </summary>
    public string roundNumber;
    /// <summary>
    /// 可下注結束時間
    /// </summary>
    public long betStepEndTime;
}
/// <summary>
/// Carries only the inherited stepBeginTime; the message type itself identifies the step.
/// </summary>
public class SBacrShuffleStart : BacrStepStartMsgBase
{

}
/// <summary>
/// Also carries nothing beyond the inherited step start time.
/// </summary>
public class SBacrIdleStart : BacrStepStartMsgBase
{

}
public class SBacrWaitToStart : BacrStepStartMsgBase
{
    public long startTime;
}
/// <summary>
/// Satisfies IResultMessageBase by exposing errorCode through a getter and a setter.
/// </summary>
public class SBacrPlayerBetResult : IResultMessageBase
{
    /// <summary>
    /// 下注結果
    /// 0~ OK 其餘為錯誤代碼
    /// </summary>
    public int errorCode;
    public void setErrorCode(int errorCode)
    {
        this.errorCode = errorCode;
    }
    public int getErrorCode()
    {
        return errorCode;
    }
}
#endregion
#region 活動combos資料
public class SBacrActivityCombosData
{
    /// <summary>
    /// index:活動combos
    /// </summary>
    public int activityCombos;
    /// <summary>
    /// index:下一個活動combos
    /// </summary>
    public int nextActivityCombos;
    /// <summary>
    /// 活動combos分數
    /// </summary>
    public long activityCombosScore;
    /// <summary>
    /// 下一個活動combos分數
    /// </summary>
    public long nextActivityCombosScore;
    /// <summary>
    /// 玩家在demo存在的最長時間
    /// </summary>
    public long experationTime;
    /// <summary>
    /// 最低下注要求
    /// </summary>
    public int lawestLimitBet;
    /// <summary>
    /// 練牌時,正式遊戲的階段累進combos數
    /// </summary>
    public int firstStageCombos;
    /// <summary>
    /// 練牌時,正式遊戲的階段累進combos分數
    /// </summary>
    public long firstStageCombosScore;
}
#endregion
/// <summary>
/// Hall-list widget for one table. SetIntorTable sets its index to the GameObject name and writes
/// the trial flag, icons, bet and player-count texts, and ComputeWin fills the win counts and
/// Draw's board.
/// </summary>
public class Bacr_IntroTable : MonoBehaviour
{
    public string index;
    public Text Banker,Tie,Player,Bet;
    public bool isTrail;
    public Image TrailIcon, NomralIcon;
    public Bacr_BoardDraw Draw;
    public Text PlayerNum;
    public int BetNum;
}
public class Bacr_MessageProcess
{
}

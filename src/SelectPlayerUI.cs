/*
 * Drives the character selection screen. It requests the account's character list from the server
 * and builds one clickable grid per character. A click either logs in with that character or, in
 * lock mode, asks the server to make it the locked character tied to this device's push token.
 * Replies arrive through callbacks given to each send, or through the static queue drained every
 * Update. RecvPlayerList is the hub: it stores the list, the last locked GUID and the stored
 * device token, then rebuilds the grids and shows the screen in place of the login, creation and
 * loading screens. Lock mode is a toggle that the buttons, Esc and the lock reply all consult.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectPlayerUI : UIBase {

    // UI
    private GameObject m_SelectPlayerGrid;
    private GameObject m_CreatePlayerBtn;
    private GameObject m_CancelBtn;
    private GameObject m_PlayerListGridGroup;
    ScrollRect m_PlayerListScrollRect;
    private Animator m_Galaxy;
    private GameObject m_LockPushBtn;
    /// <summary>
    /// True while the screen is in lock mode: grid clicks send a lock request instead of starting
    /// the game, Esc and Cancel leave lock mode instead of going back, and the create button is
    /// hidden. Only SetSelectLuckPush changes it.
    /// </summary>
    bool ChoseLock;

    /// <summary>
    /// Taken from StageManager in init as a CreatePlayerStage; if the current stage is another type
    /// it stays null, and StartGame, OpenCreatePlayerUI and the back action then do nothing.
    /// </summary>
    CreatePlayerStage m_nowStage;

    /// <summary>
    /// GUID of the character the server last reported as locked, set from the list response and
    /// from each successful lock reply; it is compared part by part (firstId, secId, lastId) rather
    /// than by reference.
    /// </summary>
    GUID m_LastLockPlGuid;
    SelectPlayerGrid m_NowLuckPl;        // 記錄焦點於哪個選角格上
    /// <summary>
    /// Every grid created since the last clear, in creation order; used to push the lock GUID and
    /// lock mode to all grids. Cleared on show, hide and Esc.
    /// </summary>
    List<SelectPlayerGrid> m_PlayerGridList = new List<SelectPlayerGrid>();
    GameObject m_Title1;
    GameObject m_Title2;

    /// <summary>
    /// Character summaries from the last list response; its count also sizes the grid group.
    /// </summary>
    List<CharacterSampleInfo> m_PlayerInfoList = new List<CharacterSampleInfo>();
    /// <summary>
    /// Grids keyed by the server's serialNum, which is also the numeric suffix of each grid's
    /// object name; ClickStartGame maps a clicked object back to its grid through this map.
    /// </summary>
    Dictionary<int, SelectPlayerGrid> m_PlayerObjList = new Dictionary<int, SelectPlayerGrid>();

    const int MaxPlayerCount = 50;       // 選角上限
    const int PlayerGridHeight = 110;  
    const int RowCountPage = 4;      // 一列4頁

    // 後端返回的是 m_LastDT : 接收到的LastDT, 前端發送的是 m_DeviceToken 
    string m_LastDT = string.Empty;
    string m_DeviceToken = string.Empty;

    #region 訊息封包處理相關
    /// <summary>
    /// Static, so all instances share one queue; every read of it is taken under a lock on the
    /// queue.
    /// </summary>
    static Queue<GameEventArgs> m_MsgQ = new Queue<GameEventArgs>();

    /// <summary>
    /// Hands each queued server message to its receive method, on the main thread.
    /// </summary>
    void MessageDequeue()
    {
        // Loops until the queue is empty, so all pending messages are handled within one Update.
        while (true)
        {
            GameEventArgs evt;
            lock (m_MsgQ)
            {
                if (m_MsgQ.Count == 0)
                    return;
                // The lock is released before dispatch, so handlers run without holding it and the
                // queue is blocked only for the dequeue itself.
                evt = m_MsgQ.Dequeue();
            }

            // Message ids other than these three are dequeued and dropped.
            switch ((MessageTypeID)evt.messageId)
            {
                case MessageTypeID.S_ACCOUNT_CHARACTER_LIST_RESPONSE:
                    RecvPlayerList(evt.data);
                    break;
                case MessageTypeID.S_ACCOUNT_MESSAGE:
                    RecvAccountMessage(evt.data);
                    break;
                case MessageTypeID.S_UPDATA_LOCK_PLAYER_AND_DEVICE_TOKEN_RESPONSE:
                    RecvLockPush(evt.data);
                    break;
            }
        }
    }
    #endregion

    public SelectPlayerUI() : base(Layer.Third) { }

    /// <summary>
    /// Runs once to find the child objects by path, localize text, load the grid prefab and wire
    /// the three buttons; the grids themselves are built later, per list response.
    /// </summary>
    public override void init() {
        // 透過path取得元件
        m_CreatePlayerBtn = UIGameObject.transform.Find("PlayerList/GridGroup/CreatePlayerBtn").gameObject;
        m_CancelBtn = UIGameObject.transform.Find("CancelBtn").gameObject;
        m_PlayerListGridGroup = UIGameObject.transform.Find("PlayerList/GridGroup").gameObject;
        m_PlayerListScrollRect = UIGameObject.transform.Find("PlayerList").GetComponent<ScrollRect>();
        m_LockPushBtn = UIGameObject.transform.Find("BG/LuckPush").gameObject;
        
        StringTools.StringTableConver(UIGameObject);

        m_Title1 = UIGameObject.transform.Find("BG/Title").gameObject;
        m_Title2 = UIGameObject.transform.Find("BG/Title2").gameObject;
        // Title2 is the lock-mode title; SetSelectLuckPush swaps the two titles.
        m_Title2.SetActive(false);

        m_nowStage = StageManager.instance.getNowStage() as CreatePlayerStage;

        // Prefab that CreateGrid clones for each character.
        m_SelectPlayerGrid = ResourceCenter.instance.getResource("SelectPlayerGrid", ".prefab", "Prefabs/UI/") as GameObject;

        // 按鈕事件
        EventTriggerListener.Get(m_CreatePlayerBtn).onClick += OpenCreatePlayerUI;
        ButtonEffectSoundListener.SetButtonSound(m_CreatePlayerBtn, EffectSound.UI_Confirm, EffectSound.UI_Choose);

        EventTriggerListener.Get(m_CancelBtn).onClick += CancelSelectPlayer;
        ButtonEffectSoundListener.SetButtonSound(m_CancelBtn, EffectSound.UI_Close, EffectSound.UI_Choose);
        
		// The lock button only asks for confirmation; lock mode starts when the player picks Yes.
		EventTriggerListener.Get( m_LockPushBtn ).onClick += SelectLuckPush ;
        ButtonEffectSoundListener.SetButtonSound(m_LockPushBtn, EffectSound.UI_Close, EffectSound.UI_Choose);

        // 註冊ESC
        HotKeyManager.Escmanger.Add(Esc);
    }

    /// <summary>
    /// Does not make the screen visible by itself; base.showUI runs only once RecvPlayerList gets a
    /// non-empty list for a non-trial account.
    /// </summary>
    public override void showUI() {
        // 為了防止ESC按到上一頁
        m_PlayerGridList.Clear();
        PlayerListRequest();
        
        HotKeyManager.Escmanger.Add(Esc); //hotKey Esc

        // Account errors such as name or invite-code failures arrive as broadcasts; hideUI removes
        // this listener.
        MessageHandler.instance.AddBoradcastListener(MessageTypeID.S_ACCOUNT_MESSAGE, RecvAccountMessage);
    }

    public override void hideUI() {
		UIGameObject.SetActive ( true ) ;
		
        m_PlayerGridList.Clear();
		
		// Paired with the listener added in showUI.
		MessageHandler.instance.RemoveBoradcastListener ( MessageTypeID.S_ACCOUNT_MESSAGE ) ;
		base.hideUI();
    }

    /// <summary>
    /// In normal mode Esc acts like the Cancel button with its close sound; in lock mode it only
    /// leaves lock mode and keeps the player on this screen.
    /// </summary>
    void Esc() {
        if (ChoseLock == false)
        {
            AudioManager.instance.EffectSound_Play(EffectSound.UI_Close);
            CancelSelectPlayer(m_CancelBtn);
            m_PlayerGridList.Clear();
        }
        else
        {
            SetSelectLuckPush();
        }
    }
    
    public override void Update( float deltaTime ) {
        // Drains the server message queue once per frame.
        MessageDequeue();
    }

    public override bool HandleEvent(GameEventArgs evt) {
        return true;
    }

    /// <summary>
    /// The grid's name is "Grid" plus its serialNum, so Substring(4) drops the four letters:
    /// "Grid12" gives 12, the key into m_PlayerObjList. In normal mode it logs in with that
    /// character, asking for confirmation first if the character is online or in offline spin; in
    /// lock mode it requests a lock change unless the grid is already the locked one.
    /// </summary>
    void ClickStartGame(GameObject obj) {
        if ( ChoseLock == false )
        {
            string gridName = obj.name;
            string index_S = gridName.Substring ( 4 ) ;
            int playerIndex = System.Convert.ToInt32 ( gridName.Substring ( 4 ) );

            SelectPlayerGrid selectGrid ;
            m_PlayerObjList.TryGetValue( playerIndex , out selectGrid );

            // 用來記錄點選的 guid
            // 主線問題 : 目前連線選角唯一會發送的機會是點選角色 所以用來儲存點選該選角GUID
            if ( selectGrid.guid != null )
            {
                // The trial-account path in RecvPlayerList also sets this field before LoginGame;
                // it has to hold the chosen GUID before StartGame runs.
                User.instance.guid = selectGrid.guid;
                selectGrid.SelectBG.SetActive ( true ) ;
            }

            // 檢查該選角是否在線上 超過90秒
            if ( selectGrid.IsOnline == true )
            {
                MessageBoxUI messageBoxUI = UIManager.instance.ShowUI<MessageBoxUI>();
                string sMsgContent = StringTable_AMFConfig.instance.GetString(1204016);
                messageBoxUI.ShowSystemWindow(sMsgContent, MessageBoxType.BOX_YES_NO, null, StartGame, null, null, false, null, true);
            }
            else if ( selectGrid.IsOfflineSpin == true )
            {
                MessageBoxUI messageBoxUI = UIManager.instance.ShowUI<MessageBoxUI>();
                string sMsgContent = StringTable_AMFConfig.instance.GetString(1204015);
                messageBoxUI.ShowSystemWindow(sMsgContent, MessageBoxType.BOX_YES_NO, null, StartGame, null, null, false, null, true);
            }
            else
            {
                StartGame(null);
            }

        }
        else
        {
            string gridName = obj.name;
            string index_S = gridName.Substring(4);
            int playerIndex = System.Convert.ToInt32(gridName.Substring(4));

            SelectPlayerGrid selectGrid;
            m_PlayerObjList.TryGetValue(playerIndex, out selectGrid);

            // 如果選的跟鎖定的一樣 就return
            if ( selectGrid.guid.firstId.Equals(m_LastLockPlGuid.firstId) && selectGrid.guid.secId.Equals( m_LastLockPlGuid.secId ) && selectGrid.guid.lastId.Equals( m_LastLockPlGuid.lastId ))
            {
                // 若是 GUID 一致 就代表選角沒有變
                return ;
            }

            // The grids' lock marks are not changed here; they move only when RecvLockPush
            // succeeds.
            m_NowLuckPl = selectGrid;
            // Sends the old locked GUID, the new one and the device's raw token; the waiting UI
            // stays up until the reply.
            SendLockPush(m_LastLockPlGuid, selectGrid.guid, m_DeviceToken);
            Debuger.Log("選擇鎖定");
        }
    }

    /// <summary>
    /// Serves both as a direct call and as the Yes callback of the warning box, hence the object
    /// parameter, which is ignored.
    /// </summary>
    void StartGame(object obj) {
        if (m_nowStage != null)
        {
            m_nowStage.LoginGame();
        }
    }

    void OpenCreatePlayerUI(GameObject obj) {
        if (m_nowStage != null)
        {
            m_nowStage.OpenCreatePlayerUI(true);
        }
    }

    /// <summary>
    /// Same rule as Esc: in lock mode it only leaves lock mode; otherwise it returns to the login
    /// stage and clears every registered Esc handler, not just this screen's.
    /// </summary>
    void CancelSelectPlayer (GameObject obj )
    {
        if ( ChoseLock == true)
        {
            SetSelectLuckPush();
        }
        else
        {
            if (m_nowStage != null)
            {
                m_nowStage.goBackLoginStage();
            }
            HotKeyManager.Escmanger.Clear();
        }
    }
	
	void SelectLuckPush (GameObject obj)
	{
        MessageBoxUI messageBoxUI = UIManager.instance.ShowUI<MessageBoxUI>();
        string sMsgContent = StringTable_AMFConfig.instance.GetString(1406002);
        // Lock mode is entered only from the Yes callback; choosing No leaves the screen
        // unchanged.
        messageBoxUI.ShowSystemWindow(sMsgContent, MessageBoxType.BOX_YES_NO, null, (yes) => { SetSelectLuckPush(); }, null, null, false, null, true);
        return;
	}

    /// <summary>
    /// Flips ChoseLock and applies it: the titles swap, the lock and create buttons hide in lock
    /// mode and reappear after it, and every grid in m_PlayerGridList gets the new mode. Two calls
    /// restore the previous state, so callers check ChoseLock before calling it to leave lock mode.
    /// </summary>
    void SetSelectLuckPush()
    {
        ChoseLock = ( ChoseLock == false ) ? true:false ;

        m_Title1.SetActive(!ChoseLock);
        m_Title2.SetActive(ChoseLock);
        m_LockPushBtn.SetActive(!ChoseLock);

        for (int i = 0; i < m_PlayerGridList.Count; i++)
        {
            m_PlayerGridList[i].ChoseLock(ChoseLock);
        }
        if (ChoseLock == true)
        {
            m_CreatePlayerBtn.SetActive(false);
        }
        else
        {
            m_CreatePlayerBtn.SetActive(true);
        }
    }

    #region 生成選角物件 UpdatePlayerList
    /// <summary>
    /// Rebuilds all grids from m_PlayerInfoList, then decides which one carries the lock mark and
    /// whether the server's lock record needs the device token sent again.
    /// </summary>
    public void UpdatePlayerList() {
        // Old grids go first; the create button survives because it is the last child.
        ClearPlayerObjList();

        for (int i = 0; i < m_PlayerInfoList.Count; i++) {
            CharacterSampleInfo info = m_PlayerInfoList[i];

            int serialNum = info.serialNum;
            SelectPlayerGrid newGrid =  CreateGrid(serialNum);
            // The nickname size is three quarters of the label's font size, rounded: a 24-point
            // label gives 18.
            newGrid.Name.text = User.NickNameFormat(info.name, "#83fff1", (int)( Math.Round( newGrid.Name.fontSize * 0.75f, 0 )));
            newGrid.Level.text = "Lv: " + info.level;
            newGrid.VIP.text = info.vip.ToString();
            newGrid.Money.text = CommonFunc.AddMoneyComma(info.gold.ToString());
            newGrid.guid = info.guid;
            newGrid.SelectBG.SetActive(false);
            newGrid.IsOnline = info.isOnline;
            newGrid.IsOfflineSpin = info.isOfflineSpin;
            newGrid.str_guid = info.guidString;

            // Online takes precedence over offline spin for the red or yellow state text, in the
            // same order ClickStartGame checks them.
            if (info.isOnline == true)
            {
                string msg = StringTable_AMFConfig.instance.GetString(1204013);
                newGrid.UserState.text = string.Format("<color=#{0}>{1}</color>", "ff0000", msg);
            }
            else if ( info.isOfflineSpin == true )
            {
                string msg = StringTable_AMFConfig.instance.GetString(1204014);
                newGrid.UserState.text = string.Format("<color=#{0}>{1}</color>", "ffff00", msg);
            }
            else
            {
                newGrid.UserState.text = string.Empty;
            }

            newGrid.Head.sprite = User.instance.Get_Sprite_Facephoto(info.facephoto);
            // A second character with the same serialNum would replace the first in this map,
            // though both grids stay in the group.
            m_PlayerObjList[serialNum] = newGrid;

            // With no lock on record, the first character in list order is marked and sent as both
            // the old and the new lock, together with the device token.
            if ( m_LastLockPlGuid == null )
            {
                // 第一位為預設鎖定
                if ( i == 0 )
                {
                    newGrid.SetLuck(newGrid.guid);
                    SendLockPush(newGrid.guid, newGrid.guid,m_DeviceToken);
                }
            }
            else
            {
                // Only the grid whose GUID matches the stored lock in all three parts gets the
                // mark.
                if (newGrid.guid.firstId.Equals(m_LastLockPlGuid.firstId) && newGrid.guid.secId.Equals(m_LastLockPlGuid.secId) && newGrid.guid.lastId.Equals(m_LastLockPlGuid.lastId))
                {
                    newGrid.SetLuck(m_LastLockPlGuid);

                    // 如果後端傳來的 DeviceToken 不一致 且 存在 Device Token 就更新後端
                    if (string.IsNullOrEmpty(m_DeviceToken) == false)
                    {
                        // 傳接 DeviceToken 也是使用 MD5 加密
                        string m_DTMD5 = string.Empty;

                        // The server keeps the token's MD5 hash, so the raw local token is hashed
                        // before comparing; the lock is sent again with the same GUID only when
                        // the two differ.
                        m_DTMD5 = StringTools.GetMD5ToString(m_DeviceToken);
                        Debuger.Log("m_DTMD5 : " + m_DTMD5 + "m_LastDT : " + m_LastDT);

                        if (m_DTMD5 != m_LastDT)
                        {
                            SendLockPush(m_LastLockPlGuid, newGrid.guid, m_DeviceToken);
                        }
                    }
                    else if ( string.IsNullOrEmpty( m_LastDT ) == false )
                    {
                        // The device has no token but the server still holds one, so the record is
                        // sent again with the empty token.
                        SendLockPush(m_LastLockPlGuid, newGrid.guid, m_DeviceToken);
                    }
                }
            }
        }

        // New grids are appended after the create button, so it is moved back to the end;
        // ClearPlayerObjList relies on it being the last child.
        m_PlayerListGridGroup.transform.FindChild("CreatePlayerBtn").transform.SetAsLastSibling();

        ResizePlayerListGridGoup();
    }

    /// <summary>
    /// Clones the grid prefab under the grid group and names it "Grid" + index so ClickStartGame
    /// can parse the index back. It records the grid in m_PlayerGridList and hooks up its click and
    /// its drag forwarding to the scroll rect.
    /// </summary>
    SelectPlayerGrid CreateGrid(int index) {
        GameObject obj = UnityEngine.Object.Instantiate(m_SelectPlayerGrid);
        obj.name = "Grid" + index.ToString();
        // Passing false keeps the prefab's local layout values instead of preserving its world
        // position under the new parent.
        obj.transform.SetParent(m_PlayerListGridGroup.transform, false);
        obj.transform.localScale = Vector3.one;

        SelectPlayerGrid newGrid = obj.GetComponent<SelectPlayerGrid>();
        m_PlayerGridList.Add(newGrid);

        EventTriggerListener.Get(obj).onClick += ClickStartGame;
        ButtonEffectSoundListener.SetButtonSound(obj, EffectSound.UI_Confirm, EffectSound.None);

        // ScrollRect Drag Event
        newGrid.ScrollDragChild.DragChildSet(m_PlayerListScrollRect);

        return newGrid;
    }

    /// <summary>
    /// Destroys every child of the grid group except the last, which is the create button.
    /// Object.Destroy takes effect after the current frame's update, so childCount and the child
    /// indices stay fixed while the loop runs.
    /// </summary>
    void ClearPlayerObjList() {
        m_PlayerObjList.Clear();
        for (int i = 0; i < m_PlayerListGridGroup.transform.childCount - 1; i++) {
            GameObject obj = m_PlayerListGridGroup.transform.GetChild(i).gameObject;
            UnityEngine.Object.Destroy(obj);
        }
    }

    /// <summary>
    /// Sets the grid group's height (the y of sizeDelta) from the number of cells, counting the
    /// create button as one. Up to 8 cells keep 440; beyond that the cells are counted in pairs,
    /// rounded up, at 110 each plus 20: 9 cells make 5 pairs, so 5 × 110 + 20 = 570.
    /// </summary>
    void ResizePlayerListGridGoup() {
        int gridCount = m_PlayerInfoList.Count + 1;
        
        float groupWidth = 440;

        RectTransform groupRect = m_PlayerListGridGroup.GetComponent<RectTransform>();

        if (gridCount > 8)
        {
            int pageCount = gridCount / 2 + gridCount % 2;
            groupWidth = PlayerGridHeight * pageCount + 20;


        }
        groupRect.sizeDelta = new Vector2(groupRect.sizeDelta.x, groupWidth);
    }
    #endregion



    // 檢查設置密碼
    private void CheckBankPasswordSet()
    {
        // Runs after IsSetPassword is refreshed from the list response. Without a bank password,
        // the first character found above level 0 triggers the reminder and the Admin limit state,
        // and the break stops any further reminders.
        if( LoginConfig.IsSetPassword == false )
        {
            for( int i = 0; i < m_PlayerInfoList.Count; i++ )
            {
                if( m_PlayerInfoList[i].level > 0 )
                {
                    MessageBoxUI messageBoxUI = UIManager.instance.GetUI<MessageBoxUI>();
                    messageBoxUI.ShowCreateBankPasswordRemind();

                    InstanceMaker<GameLimitInfo>.Instance.SetLimitState( GameLimitInfo.Limit.Admin );

                    break;
                }
            }
        }
    }

    /// <summary>
    /// Calls showUI for its list request and listener registration, then hides the object until the
    /// list response calls base.showUI.
    /// </summary>
    public void EnbaleMessageListener() {
        showUI();
        UIGameObject.SetActive(false);
    }

    #region 選角得到訊息封包的相關事件
    /// <summary>
    /// 發送訊息封包 - 請求角色名單
    /// </summary>
    public void PlayerListRequest() {
        // The loading bar is set to 0.5 before the send and 0.8 after it; RecvPlayerList moves it
        // to 0.9 and then hides the loading screen.
        UIManager.instance.GetUI<LoadingUI>().HandleProgress(0.5f);
        MessageHandler.instance.send(MessageTypeID.C_ACCOUNT_CHARACTER_LIST_REQUEST, MessageTypeID.S_ACCOUNT_CHARACTER_LIST_RESPONSE, null, RecvPlayerList);
        UIManager.instance.GetUI<LoadingUI>().HandleProgress(0.8f);
    }

    /// <summary>
    /// 記錄最新鎖定選角
    /// </summary>
    public void SendLockPush( GUID lastGuid , GUID currentGuid , string deviceToken )
    {
        CUpdateLastLockPlayerAndDeviceTokenRequest request = new CUpdateLastLockPlayerAndDeviceTokenRequest() ;

        // RecvLockPush hides this waiting UI on both success and failure.
        UIManager.instance.SetWaitingUIshow( true , 1406004 , true , 0f ) ; 
        
        request.setLastLockPlayerGUID( lastGuid ) ;
        request.setCurrentLockPlayerGUID( currentGuid ) ;
        request.setDeviceToken( deviceToken ) ;
        MessageHandler.instance.send(MessageTypeID.C_UPDATE_LOCK_PLAYER_AND_DEVICE_TOKEN_REQUEST, MessageTypeID.S_UPDATA_LOCK_PLAYER_AND_DEVICE_TOKEN_RESPONSE, request, RecvLockPush, null, false, ModuleIDType.DYNAMIC, string.Empty, TimeoutState.NONE, 0f);
        Debuger.Log("SendLockPush");
    }


    /// <summary>
    /// Handles the character list. An empty list returns before anything is shown, so the screen
    /// stays hidden. A trial account skips the screen and logs in with the first character;
    /// otherwise the grids are built, the screen is shown and the login, creation and loading
    /// screens are hidden.
    /// </summary>
    void RecvPlayerList(object obj) {
        HotKeyManager.Escmanger.Add(Esc);

        SAccountCharacterListResponse ret = obj as SAccountCharacterListResponse;
        LoginConfig.IshasFirstRewardPlayer = ret.hasFirstRewardPlayer;
        m_PlayerInfoList = ret.characters;        // 角色資訊
        m_LastLockPlGuid = ret.lastLockPlayerGUID;// 最新鎖定選角
        
        // DT 空字串 != null 所以要特別判斷
        if (string.IsNullOrEmpty(ret.deviceToken) == true)
        {
            m_LastDT = string.Empty;
        }
        else
        {
            m_LastDT = ret.deviceToken;
        }

        // 取手機本身 DeviceToken
        m_DeviceToken = Notification.GetDeviceToken();

        if ( m_PlayerInfoList.Count <= 0 )
        {
            return;
        }

        // 如果是試用帳號 直接登入
        if ( User.instance.trialAccount == true && m_nowStage != null )
        {
            User.instance.guid = m_PlayerInfoList[0].guid ;
            m_nowStage.LoginGame();
        }
        else
        {
            UpdatePlayerList();
            UIManager.instance.GetUI<LoadingUI>().HandleProgress(0.9f);

            base.showUI();

            UIManager.instance.HideUI<LoginUI>();
            UIManager.instance.HideUI<CreatePlayerUI>();
            UIManager.instance.HideUI<LoadingUI>();

            // Must be set before CheckBankPasswordSet, which reads it.
            LoginConfig.IsSetPassword = ret.bankPassword;

            CheckBankPasswordSet();

            UIManager.instance.SetWaitingUIshow( false , 0 );
        }
    }

    /// <summary>
    /// Converts the payload to an error code and shows the matching message. For the server-closing
    /// and missing-character codes, the OK callback hides the waiting UI and disconnects the
    /// socket. All invite-code errors share string 21007, and unlisted codes go to
    /// MessageErrorCodeManager.
    /// </summary>
    void RecvAccountMessage(object obj) {
        int errorCode = System.Convert.ToInt32(obj);
        MessageBoxUI messageBoxUI = UIManager.instance.GetUI<MessageBoxUI>();
        switch ((MessageErrorCode)errorCode) {
            case MessageErrorCode.ACCOUNT_CHARACTER_NAME_USED:
                string usedName = StringTable_AMFConfig.instance.GetString(10003);
                messageBoxUI.ShowSystemWindow(usedName, MessageBoxType.BOX_OK);
                break;
            case MessageErrorCode.ACCOUNT_S_MORE_THAN_NAME_LENGTH:
                string longName = StringTable_AMFConfig.instance.GetString(10004);
                messageBoxUI.ShowSystemWindow(longName, MessageBoxType.BOX_OK);
                break;
            case MessageErrorCode.ACCOUNT_S_CAN_NOT_START_OR_END_WITH_ILLEGAL_CHARACTER:
                string illegalName = StringTable_AMFConfig.instance.GetString(10005);
                messageBoxUI.ShowSystemWindow(illegalName, MessageBoxType.BOX_OK);
                break;
            // 角色數量已達上限
            case MessageErrorCode.ACCOUNT_CHARACTER_COUNT_REACH_MAX:
                messageBoxUI.ShowSystemWindow("角色數量已達上限", MessageBoxType.BOX_OK);
                break;
            case MessageErrorCode.GAME_SERVER_WAIT_TO_CLOSE:
                messageBoxUI.ShowSystemWindow("伺服器準維護中", MessageBoxType.BOX_OK, (obj2) =>
                    {
                        UIManager.instance.SetWaitingUIshow(false, 0);
                        MessageHandler.instance.SocketDisconnect_Form_EverySTAGE(string.Format("{0}:{1}", this.GetType().Name, 492), ChangeStageParamater.Value.NONE);
                    });
                break;
            case MessageErrorCode.ACCOUNT_CHARACTER_NOT_EXIST:
                int charNotExistValue = 0;
                // The string table id comes from parsing the code's string value; if parsing fails
                // the id stays 0.
                int.TryParse(CommonFunc.GetStringValue(MessageErrorCode.ACCOUNT_CHARACTER_NOT_EXIST), out charNotExistValue);
                string charNotExistStr = StringTable_AMFConfig.instance.GetString(charNotExistValue);
                messageBoxUI.ShowSystemWindow(charNotExistStr, MessageBoxType.BOX_OK, (obj2) => 
                {
                    UIManager.instance.SetWaitingUIshow(false, 0);
                    MessageHandler.instance.SocketDisconnect_Form_EverySTAGE(string.Format("{0}:{1}", this.GetType().Name, 504), ChangeStageParamater.Value.NONE); 
                });
                break;
            case MessageErrorCode.ACCOUNT_INVITE_CODE_CANT_USE_SECOND_INVITE_CODE_IN_SAME_ACCOUNT:
            case MessageErrorCode.ACCOUNT_INVITE_CODE_NOT_EXIST:
            case MessageErrorCode.ACCOUNT_INVITE_CODE_CANT_USE_SELF_ACCOUNT_PLAYER_CODE:
            case MessageErrorCode.ACCOUNT_INVITE_CODE_ONLY_FIRST_PLAYER_CAN_USE_INVITE_CODE:
            case MessageErrorCode.ACCOUNT_INVITE_CODE_CANT_GET_CODE_TYPE:
                string codeError = StringTable_AMFConfig.instance.GetString(21007);
                messageBoxUI.ShowSystemWindow(codeError, MessageBoxType.BOX_OK);
                break;
            default:
                MessageErrorCodeManager.instance.CheckReturnSucess(errorCode.ToString(), MessageBoxPos.Msg);
                break;
        }
    }

    void RecvLoginZoneError(object obj) {
        LoginZoneError ret = obj as LoginZoneError;
    }

    /// <summary>
    /// Applies the server's reply to a lock request. On failure it leaves lock mode if it is
    /// active, hides the waiting UI and keeps the old lock. On success it stores the locked GUID
    /// and the server's token, sets up push notifications with the GUID string, updates the lock
    /// mark on every grid and leaves lock mode.
    /// </summary>
    void RecvLockPush (object obj)
    {
        SUpdateLastLockPlayerAndDeviceTokenResponse callReturn = obj as SUpdateLastLockPlayerAndDeviceTokenResponse;
        
        if (MessageErrorCodeManager.instance.CheckReturnSucess(callReturn.getErrorCode().ToString(), MessageBoxPos.Msg) == false)
        {
            if ( ChoseLock == true )
            {
                SetSelectLuckPush();
            }            
            UIManager.instance.SetWaitingUIshow( false , 0 );
            return;
        }

        m_LastLockPlGuid = callReturn.getLastLockPlayerGUID();

        // May be null here; the two checks below only log mismatches and change nothing.
        m_LastDT = callReturn.getDeviceToken() ;

        NotifyCenter.ServerPushNotifyInit(callReturn.getLastLockPlayerGUIDString());

        // 如果 前端為家 == Null 且 手機本身 DeviceToken 不是 Null 
        if ( m_LastDT == null && string.IsNullOrEmpty( m_DeviceToken ) == false )
        {
            Debuger.Log( "DeviceToken 比對不符 - 安卓" ) ;
        }

        // 如果 前端不為 Null 且 前後端 DeviceToken 不一致 不是手機不是IOS
        if (m_LastDT != null && m_LastDT != StringTools.GetMD5ToString(m_DeviceToken))
        {
            Debuger.Log("DeviceToken 比對不符 - IOS");
        }      

        for (int i = 0; i < m_PlayerGridList.Count; i++)
        {
            // Every grid receives the same locked GUID, just as in UpdatePlayerList.
            m_PlayerGridList[i].SetLuck(m_LastLockPlGuid);
        }

        if ( ChoseLock == true )
        {
            SetSelectLuckPush();
        }

        Debuger.Log( "SendLuckPush Success" );
        UIManager.instance.SetWaitingUIshow( false , 0 );
    }
    #endregion
}

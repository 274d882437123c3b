/*
 * Drives the character creation screen. init finds the two page variants, head icons, rules window
 * and buttons, and wires their click handlers. showUI picks which page to show from the flags set
 * by SetCreateFromSelect, then registers Esc handling and server message listeners. The player
 * picks a head icon, which sets the face photo value and the gender flag, then types or randomizes
 * a name; confirm checks the name length before sending a create request. Server replies go
 * through HandleEvent into a static concurrent queue, and Update drains one message per frame,
 * showing error boxes or, on success, storing the new player GUID and logging into the game.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System;
using System.Linq;




using System.Text; //用這個命名空間才可以使用 StringBuilder 
using System.Collections.Concurrent;   //多緒Queue  要用這個
using System.Threading;                //多緒Queue  要用這個
public class CreatePlayerUI : UIBase
{
    #region UIObject
    public GameObject m_FirstUserPage;                          //第一次使用者 Page of create player.
    public GameObject m_ForemSelectPage;                        //以前有進過遊戲有Player的Page of create player.
                                                                //FirstUserPage Btn & InputField
    UnityEngine.UI.InputField m_FirstPage_NameInput;          //Name input
    UnityEngine.UI.InputField m_FirstPage_InviteCodeInput;          //InviteCode input  //INVITE CODE
    public GameObject m_FirstPage_ConfirmBtn;                 //ConfirmBtn
    GameObject m_FirstPage_RandomBtn;                         //RandomBtn
                                                              //ForemSelectPage UI GameObject
    UnityEngine.UI.InputField m_ForemSelectPage_NameInput;    //Foem select page name input
    public GameObject m_ForemSelectPage_ConfirmBtn;           //ConfirmBtn
    GameObject m_ForemSelectPage_RandomBtn;                   //RandomBtn
                                                              //Ok or Cancel btn
    GameObject m_CancelBtn;                                   //CancelBtn
                                                              //headIcon of Frame
    GameObject m_HeadIcon_1;                                  //Head: default
    GameObject m_HeadIcon_2;                                  //Head: default
    GameObject m_HeadIcon_3;                                  //Head: default
    GameObject m_HeadIcon_4;                                  //Head: default
    GameObject m_HeadIcon_5;                                  //Head: default
    GameObject m_HeadIcon_6;                                  //Head: default
    GameObject m_HeadIcon_7;                                  //Head: fb
    GameObject m_UnKnowSprite;                                //FB UnKown Head
    GameObject m_HeadSprite;                                  //FB Head
    UnityEngine.UI.Image m_FBImage;                           //FB Photo

    #endregion
    /// <summary>
    /// The "focus" child of the head icon currently selected. Its parent is that icon, so
    /// SelectHead can shrink the previous icon back to scale 1 through it.
    /// </summary>
    private GameObject m_PreFocus = null;
    /// <summary>
    /// Either a head icon object name such as "head3" or, when head7 is picked, the Facebook user
    /// id. It is sent as the face photo in the create request.
    /// </summary>
    private string facephoto = "head1";
    /// <summary>
    /// Static, so every instance shares one queue. Being a ConcurrentQueue, HandleEvent can enqueue
    /// and Update can dequeue without a lock, and all UI work stays in Update.
    /// </summary>
    private static ConcurrentQueue<GameEventArgs> m_MsgQ = new ConcurrentQueue<GameEventArgs>(); //宣告執行序Queue（泛型如果用Int　代表這個Queue只允許放Int）
    public CreatePlayerUI()
        : base(Layer.Third)
    {

    }

    /// <summary>
    /// Set only by SetCreateFromSelect. It decides whether cancel returns to SelectPlayerUI or to
    /// the login stage, and whether a successful create sends the lock push.
    /// </summary>
    private bool m_fromSelectPlayerUI = false;
    /// <summary>
    /// 是否要第一次進入建立角色畫面
    /// </summary>
    private bool isFirstCreatePlayer = true;

    /// <summary>
    /// Derived in SelectHead from the head number: heads 1 to 3 give false, heads 4 to 7 give true.
    /// SelectRandomName and the create request both use it.
    /// </summary>
    private bool m_Gender = true;

    /// <summary>
    /// Every lookup is by child path under UIGameObject, so renaming a child in the prefab breaks
    /// the matching field.
    /// </summary>
    public override void init()
    {
        m_FirstUserPage = UIGameObject.transform.Find("FirstUserPage").gameObject;
        m_ForemSelectPage = UIGameObject.transform.Find("FromeSelectPage").gameObject;
        //FirstUserPage UI GameObject
        m_FirstPage_NameInput = m_FirstUserPage.transform.Find("NameInput").GetComponent<UnityEngine.UI.InputField>();

        //ADD for inviteCode 2015/11/2
        m_FirstPage_InviteCodeInput = m_FirstUserPage.transform.Find("InviteCodeInput").GetComponent<UnityEngine.UI.InputField>();

        m_FirstPage_ConfirmBtn = m_FirstUserPage.transform.Find("ConfirmBtn").gameObject;
        m_FirstPage_RandomBtn = m_FirstUserPage.transform.Find("RandomNameBtn").gameObject;
        //ForemSelectPage UI GameObject
        m_ForemSelectPage_NameInput = m_ForemSelectPage.transform.Find("NameInput").GetComponent<UnityEngine.UI.InputField>();
        m_ForemSelectPage_ConfirmBtn = m_ForemSelectPage.transform.Find("ConfirmBtn").gameObject;
        m_ForemSelectPage_RandomBtn = m_ForemSelectPage.transform.Find("RandomNameBtn").gameObject;

        m_CancelBtn = UIGameObject.transform.Find("CancelBtn").gameObject;

        m_HeadIcon_1 = UIGameObject.transform.Find("Head/head1").gameObject;
        m_HeadIcon_2 = UIGameObject.transform.Find("Head/head2").gameObject;
        m_HeadIcon_3 = UIGameObject.transform.Find("Head/head3").gameObject;
        m_HeadIcon_4 = UIGameObject.transform.Find("Head/head4").gameObject;
        m_HeadIcon_5 = UIGameObject.transform.Find("Head/head5").gameObject;
        m_HeadIcon_6 = UIGameObject.transform.Find("Head/head6").gameObject;
        m_HeadIcon_7 = UIGameObject.transform.Find("Head/head7").gameObject;
        m_UnKnowSprite = UIGameObject.transform.Find("Head/head7/UnKnownSprite").gameObject;
        m_HeadSprite = UIGameObject.transform.Find("Head/head7/HeadSprite").gameObject;
        m_FBImage = UIGameObject.transform.Find("Head/head7/HeadSprite/Sprite").GetComponent<UnityEngine.UI.Image>();


        // Both confirm buttons share CheckPlayerName, and both random buttons share
        // SelectRandomName. Those methods tell the pages apart by the clicked button's parent
        // name.
        EventTriggerListener.Get(m_FirstPage_ConfirmBtn).onClick += CheckPlayerName;
        ButtonEffectSoundListener.SetButtonSound(m_FirstPage_ConfirmBtn, EffectSound.UI_Confirm, EffectSound.UI_Choose);

        EventTriggerListener.Get(m_FirstPage_RandomBtn).onClick += SelectRandomName;
        ButtonEffectSoundListener.SetButtonSound(m_FirstPage_RandomBtn, EffectSound.UI_Confirm);

        EventTriggerListener.Get(m_ForemSelectPage_ConfirmBtn).onClick += CheckPlayerName;
        ButtonEffectSoundListener.SetButtonSound(m_ForemSelectPage_ConfirmBtn, EffectSound.UI_Confirm, EffectSound.UI_Choose);

        EventTriggerListener.Get(m_ForemSelectPage_RandomBtn).onClick += SelectRandomName;
        ButtonEffectSoundListener.SetButtonSound(m_ForemSelectPage_RandomBtn, EffectSound.UI_Confirm);

        EventTriggerListener.Get(m_CancelBtn).onClick += ChangeSelectPlayerUI;
        ButtonEffectSoundListener.SetButtonSound(m_CancelBtn, EffectSound.UI_Close, EffectSound.UI_Choose);

        EventTriggerListener.Get(m_HeadIcon_1).onClick += SelectHead;
        ButtonEffectSoundListener.SetButtonSound(m_HeadIcon_1, EffectSound.UI_Pick);

        EventTriggerListener.Get(m_HeadIcon_2).onClick += SelectHead;
        ButtonEffectSoundListener.SetButtonSound(m_HeadIcon_2, EffectSound.UI_Pick);

        EventTriggerListener.Get(m_HeadIcon_3).onClick += SelectHead;
        ButtonEffectSoundListener.SetButtonSound(m_HeadIcon_3, EffectSound.UI_Pick);

        EventTriggerListener.Get(m_HeadIcon_4).onClick += SelectHead;
        ButtonEffectSoundListener.SetButtonSound(m_HeadIcon_4, EffectSound.UI_Pick);

        EventTriggerListener.Get(m_HeadIcon_5).onClick += SelectHead;
        ButtonEffectSoundListener.SetButtonSound(m_HeadIcon_5, EffectSound.UI_Pick);

        EventTriggerListener.Get(m_HeadIcon_6).onClick += SelectHead;
        ButtonEffectSoundListener.SetButtonSound(m_HeadIcon_6, EffectSound.UI_Pick);

        EventTriggerListener.Get(m_HeadIcon_7).onClick += SelectHead;
        ButtonEffectSoundListener.SetButtonSound(m_HeadIcon_7, EffectSound.UI_Pick);

        // Opening the rules window registers Esc, so pressing Esc while the window is up closes
        // only the window (Esc checks activeSelf first).
        EventListener.Get(GetUIComponent<UnityEngine.UI.Button>("FirstUserPage/RuleBtn")).Add(
            o =>
            {
                GetUIComponent<GameObject>("RulleWindow").SetActive(true);
                HotKeyManager.Escmanger.Add(Esc);
            },
            EventTriggerType.PointerClick
        );
        ButtonEffectSoundListener.SetButtonSound(GetUIComponent<GameObject>("FirstUserPage/RuleBtn"), EffectSound.UI_Pick);

        // The close button and the mask behind the window below do the same thing: hide the window
        // and unregister the Esc added when it opened.
        EventListener.Get(GetUIComponent<UnityEngine.UI.Button>("RulleWindow/Frame/Btn_Close")).Add(
            o =>
            {
                GetUIComponent<GameObject>("RulleWindow").SetActive(false);
                HotKeyManager.Escmanger.Remove(Esc);
            },
            EventTriggerType.PointerClick
        );
        ButtonEffectSoundListener.SetButtonSound(GetUIComponent<GameObject>("RulleWindow/Frame/Btn_Close"), EffectSound.UI_Pick);

        EventListener.Get(GetUIComponent<UnityEngine.UI.Image>("RulleWindow/Mask")).Add(
            o =>
            {
                GetUIComponent<GameObject>("RulleWindow").SetActive(false);
                HotKeyManager.Escmanger.Remove(Esc);
            },
            EventTriggerType.PointerClick
        );
        ButtonEffectSoundListener.SetButtonSound(GetUIComponent<GameObject>("RulleWindow/Mask"), EffectSound.UI_Pick);

        // Runs on every edit of the invite code field, forcing the text to upper case.
        m_FirstPage_InviteCodeInput.onValueChanged.AddListener(CheckInviteCodeUpper);

        // Gives the screen a selection at startup, so m_Gender becomes false and facephoto
        // "head1". CheckFBImage replaces this selection on every show.
        SelectHead(m_HeadIcon_1);

        //開關亂數名字按鈕
        MultiCountry_UIConfig.CreatePlayerUI_RandomNameSwitch(m_FirstPage_RandomBtn);
        MultiCountry_UIConfig.CreatePlayerUI_RandomNameSwitch(m_ForemSelectPage_RandomBtn);
    }
    /// <summary>
    /// show中設ediBox 開Enter 
    /// </summary>
    public override void showUI()
    {
        // Runs before base.showUI so the right page is active and its fields are cleared before
        // the UI appears.
        CheckFromSelectPage();
        base.showUI();
        //ESC 鍵和pushdown往上推
        HotKeyManager.TextInput = true;
        HotKeyManager.Escmanger.Add(Esc);


        // Server replies are only listened for while shown; hideUI removes the same two listeners.
        AddListener();
    }

    public override void Update(float dt)
    {
        // Handles at most one queued server message per frame.
        MessageQueueHandle();
    }

    /// <summary>
    /// //Invite Code 
    /// </summary>
    /// <param name="value"></param>
    private void CheckInviteCodeUpper(string value)
    {
        // Ignores the passed value and rewrites the field's own text in upper case.
        m_FirstPage_InviteCodeInput.text = m_FirstPage_InviteCodeInput.text.ToUpper();
    }

    /// <summary>
    /// Hides both pages, then shows exactly one of them based on isFirstCreatePlayer. Both branches
    /// clear the invite code field, so a create started from the select page always sends an empty
    /// invite code.
    /// </summary>
    private void CheckFromSelectPage()
    {
        //CheckFB Image
        CheckFBImage();



        m_FirstUserPage.SetActive(false);
        m_ForemSelectPage.SetActive(false);

        if (isFirstCreatePlayer == true)
        {
            //第一次建立角色

            m_FirstPage_NameInput.text = string.Empty;
            //for invite code
            m_FirstPage_InviteCodeInput.text = string.Empty;
            // Resets these login flags only on the first-character path.
            LoginConfig.IsSetPassword = false;
            LoginConfig.IshasFirstRewardPlayer = false;
            m_FirstUserPage.SetActive(true);
        }
        else
        {
            //已經有角色，在新建角色

            m_ForemSelectPage_NameInput.text = string.Empty;
            m_FirstPage_InviteCodeInput.text = string.Empty;
            m_ForemSelectPage.SetActive(true);
        }
    }
    /// <summary>
    /// Check FB Image
    /// </summary>
    private void CheckFBImage()
    {
        // With no Facebook id, head7 cannot be clicked and head1 is selected; otherwise head7
        // shows the Facebook photo and is selected.
        if (String.IsNullOrEmpty(FacebookController.Instance.UserData.id))
        {
            //沒有FB Image
            m_UnKnowSprite.SetActive(true);
            m_HeadSprite.SetActive(false);
            //設定這個按鈕不能亂按
            m_HeadIcon_7.GetComponent<EventTriggerListener>().enabled = false;

            //首塊圖被選取
            SelectHead(m_HeadIcon_1);
        }
        else
        {
            m_UnKnowSprite.SetActive(false);
            m_HeadSprite.SetActive(true);
            m_FBImage.sprite = User.instance.Get_Sprite_Facephoto(FacebookController.Instance.UserData.id);
            //設定這個按鈕可亂按
            m_HeadIcon_7.GetComponent<EventTriggerListener>().enabled = true;
            //FB圖被選取
            SelectHead(m_HeadIcon_7);
        }
    }
    /// <summary>
    /// 選取 face ICON
    /// </summary>
    /// <param name="obj"></param>
    private void SelectHead(GameObject obj)
    {
        //focus
        facephoto = obj.name;
        // Undoes the highlight and 1.2 scale on the previously selected icon, found through the
        // focus child's parent.
        if (m_PreFocus != null)
        {
            m_PreFocus.SetActive(false);
            m_PreFocus.transform.parent.transform.localScale = new Vector3(1, 1, 1);
        }
        m_PreFocus = obj.transform.Find("focus").gameObject;
        m_PreFocus.SetActive(true);
        //放大
        obj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        // Takes the digits after the "head" prefix of the object name. For example, "head5" gives
        // 5, so m_Gender becomes true; "head2" gives 2, so false. A name without a number after
        // four characters makes Convert.ToInt32 throw.
        int strIconID = Convert.ToInt32(facephoto.Substring(4));
        if (strIconID == 7)
        {
            // For head7 the face photo value becomes the Facebook user id instead of the object
            // name.
            facephoto = FacebookController.Instance.UserData.id;
        }
        if (strIconID > 3)
        {
            m_Gender = true;
        }
        else
        {
            m_Gender = false;
        }
    }
    /// <summary>
    /// Esc 鍵離開CreatePlayerUI 
    /// </summary>
    private void Esc()
    {
        // Esc first closes the rules window if it is open; otherwise it leaves the screen and
        // unregisters itself and the Enter hotkey.
        if (GetUIComponent<GameObject>("RulleWindow").activeSelf)
        {
            GetUIComponent<GameObject>("RulleWindow").SetActive(false);
        }
        else
        {
            AudioManager.instance.EffectSound_Play(EffectSound.UI_Close, false, 0f, 0.8f);
            ChangeSelectPlayerUI(null);
            HotKeyManager.Escmanger.Remove(Esc);
            HotKeyManager.GameHotKey[HotKeyManager.HotKey.Enter] = null;
        }
    }

    /// <summary>
    /// 如果有messagebox ,要先把他拿掉
    /// </summary>
    private void MessageBoxAddEsc()
    {

    }

    /// <summary>
    /// Esc 鍵離開CreatePlayerUI on hideUI
    /// </summary>
    /// <param name="obj"></param>
    private void MessageBoxRemoveEsc(object obj)
    {
        HotKeyManager.Escmanger.Remove(MessageBoxAddEsc);
    }

    /// <summary>
    /// 檢查玩家有沒有輸入名字,然後CreatePlayer;
    /// </summary>
    /// <param name="obj"></param>
    public void CheckPlayerName(GameObject obj)
    {
        string nameInput = string.Empty;
        // Picks the name field by the clicked button's parent object name. A parent named anything
        // else leaves nameInput empty, which leads to the "no name entered" message.
        switch (obj.transform.parent.name)
        {
            case "FirstUserPage":
                if (!string.IsNullOrEmpty(m_FirstPage_NameInput.text))
                {
                    nameInput = m_FirstPage_NameInput.text;
                }
                break;
            case "FromeSelectPage":
                if (!string.IsNullOrEmpty(m_ForemSelectPage_NameInput.text))
                {
                    nameInput = m_ForemSelectPage_NameInput.text;
                }
                break;
        }
        // Checks run in order: empty name, more than 12 characters, then a weighted length for
        // names longer than 6 characters.
        if (string.IsNullOrEmpty(nameInput))
        {
            //訊息框：沒有輸入名字(frist page建立第一次建立角色直接按建立角色按鈕)
            string message = StringTable_AMFConfig.instance.GetString(1205001);
            MessageBoxUI messBox = UIManager.instance.GetUI<MessageBoxUI>();
            messBox.ShowSystemWindow(message, MessageBoxType.BOX_OK);
        }
        else if (nameInput.Length > 12)
        {
            //訊息框：超過12個字符長度 (並不是輸入超過12個文字會顯示這條，UI端切割最多12個文字)
            string message = StringTable_AMFConfig.instance.GetString(9000094);
            MessageBoxUI messBox = UIManager.instance.GetUI<MessageBoxUI>();
            messBox.ShowSystemWindow(message, MessageBoxType.BOX_OK);
        }
        else if (nameInput.Length <= 6)
        {
            //CreatePlayer為段落
            CreatePlayer(nameInput);
        }
        else
        {
            //超過六個位數，去判斷中英文char數量
            char[] tChars = nameInput.ToCharArray();
            int iLength = 0;
            for (int i = 0; i < tChars.Length; i++)
            {
                int iTmp = Encoding.UTF8.GetBytes(tChars[i].ToString()).Length;
                if (iTmp > 1)
                {
                    iLength = iLength + 2;
                }
                else
                {
                    iLength++;
                }
            }
            if (iLength > 12)
            {
                //訊息框：超過12個字符長度
                string message = StringTable_AMFConfig.instance.GetString(9000094);
                MessageBoxUI messBox = UIManager.instance.GetUI<MessageBoxUI>();
                messBox.ShowSystemWindow(message, MessageBoxType.BOX_OK);
            }
            else
            {
                //CreatePlayer為段落
                CreatePlayer(nameInput);
            }
        }
    }
    /// <summary>
    /// Create Player
    /// </summary>
    /// <param name="name"></param>
    private void CreatePlayer(string name)
    {
        //在Login中故，故不找PROXY而是用GUID
        CAccountCharacterCreateRequest newMsg = new CAccountCharacterCreateRequest(name, m_Gender, facephoto, m_FirstPage_InviteCodeInput.text);

        // The invite code is always taken from the first page's field. On the select page it is
        // the empty string set in CheckFromSelectPage.
        bool result = MessageHandler.instance.send(MessageTypeID.C_ACCOUNT_CHARACTER_CREATE_REQUEST, newMsg, CreatePlayerTimeOutCB);
        //如果Socket關閉
        if (result == false)
        {
            //訊息框：伺服器維護中
            MessageBoxUI messBox = UIManager.instance.GetUI<MessageBoxUI>();
            string message = StringTable_AMFConfig.instance.GetString(10000);
            messBox.ShowSystemWindow(message, MessageBoxType.BOX_OK, MessageHandler.instance.ClickBackToLogin, null, null, null, false, MessageHandler.instance.ClickBackToLogin);
        }
    }

    /// <summary>
    /// create player timeout callback
    /// </summary>
    /// <param name="obj"></param>
    private void CreatePlayerTimeOutCB(object obj)
    {
        //訊息框：伺服器維護中
        MessageBoxUI messBox = UIManager.instance.GetUI<MessageBoxUI>();
        string message = StringTable_AMFConfig.instance.GetString(10000);
        messBox.ShowSystemWindow(message, MessageBoxType.BOX_OK, MessageHandler.instance.ClickBackToLogin, null, null, null, false, MessageHandler.instance.ClickBackToLogin);
    }
    /// <summary>
    /// CreatePlayerTimeOutCB,將方式改成用Pop回StageLogin.
    /// </summary>
    /// <param name="obj"></param>
    private void BackToLoginStage(object obj)
    {
        // Disconnects the socket with ChangeStageParamater NONE, passing a tag string built from
        // the class name and a fixed number.
        MessageHandler.instance.SocketDisconnect_Form_EverySTAGE(string.Format("{0}:{1}", this.GetType().Name, 363), ChangeStageParamater.Value.NONE);
    }
    /// <summary>
    /// 回到選角畫面或登入畫面
    /// </summary>
    /// <param name="obj"></param>
    private void ChangeSelectPlayerUI(GameObject obj)
    {
        // Navigation happens only when the current stage is a CreatePlayerStage. Esc and Enter
        // hotkeys are cleared either way.
        CreatePlayerStage creatPlayerStage = StageManager.instance.getNowStage() as CreatePlayerStage;
        if (creatPlayerStage != null)
        {
            if (m_fromSelectPlayerUI == true)
            {
                //打開按鈕,回到SelectPlayerUI
                creatPlayerStage.OpenSelectPlayerUI();
            }
            else
            {
                creatPlayerStage.goBackLoginStage();
            }
        }
        HotKeyManager.Escmanger.Remove(Esc);
        HotKeyManager.GameHotKey[HotKeyManager.HotKey.Enter] = null;

    }
    /// <summary>
    /// 亂數輸入名字
    /// </summary>
    /// <param name="obj"></param>
    private void SelectRandomName(GameObject obj)
    {
        switch (obj.transform.parent.name)
        {
            case "FirstUserPage":
                // Draws a random name with the current m_Gender, so selecting a head before
                // pressing random changes which names can come out.
                m_FirstPage_NameInput.text = AnyName_AMFConfig.instance.GetRandomName(m_Gender);
                break;
            case "FromeSelectPage":
                m_ForemSelectPage_NameInput.text = AnyName_AMFConfig.instance.GetRandomName(m_Gender);
                break;
        }
    }
    #region 公開方法
    /// <summary>
    /// 設定show封包來是由SelsectPlayerUI or LoginStage
    /// </summary>
    /// <param name="fromSelect">true from selecePlayerUI/ fasle from LoginStage </param>
    public void SetCreateFromSelect(bool fromSelect)
    {
        // Keeps the two flags as opposites. showUI reads isFirstCreatePlayer, so a call made after
        // showUI only takes effect the next time the screen is shown.
        isFirstCreatePlayer = !fromSelect;
        m_fromSelectPlayerUI = fromSelect;
    }
    #endregion
    #region hidui time
    public override void hideUI()
    {
        RemoveListener();
        HotKeyManager.Escmanger.Remove(Esc);
        HotKeyManager.GameHotKey[HotKeyManager.HotKey.Enter] = null;
        base.hideUI();
    }
    #endregion
    #region 通知會用到的method
    /// <summary>
    /// 將封包放置佇列
    /// 主執行序
    /// </summary>
    /// <param name="evt"></param>
    public override bool HandleEvent(GameEventArgs evt)
    {
        // Returns true right away; the event is handled later in MessageQueueHandle.
        m_MsgQ.Enqueue(evt);
        return true;
    }
    private void AddListener()
    {
        this.addEventListener(MessageTypeID.S_ACCOUNT_MESSAGE, this);
        this.addEventListener(MessageTypeID.S_ACCOUNT_CHARACTER_CREATE_SUCCESS, this);
    }
    private void RemoveListener()
    {
        this.removeEventListener(MessageTypeID.S_ACCOUNT_MESSAGE, this);
        this.removeEventListener(MessageTypeID.S_ACCOUNT_CHARACTER_CREATE_SUCCESS, this);
    }
    /// <summary>
    /// 主執行序處理封包
    /// 主執行緒
    /// </summary>
    private void MessageQueueHandle()
    {
        // Takes at most one message per call; the rest wait for later frames.
        if (m_MsgQ.Count != 0)
        {
            GameEventArgs message = null;
            m_MsgQ.TryDequeue(out message);
            switch ((MessageTypeID)message.messageId)
            {
                case MessageTypeID.S_ACCOUNT_MESSAGE:
                    // Clears the pending timeout keyed by the create-success message, so an
                    // account error does not also trigger the timeout box.
                    MessageHandler.instance.RemoveTimeoutCB(MessageTypeID.S_ACCOUNT_CHARACTER_CREATE_SUCCESS);
                    MessageBoxUI messBox = UIManager.instance.GetUI<MessageBoxUI>();
                    SAccountMessageData msgData = message.data as SAccountMessageData;
                    MessageErrorCode tErrorCode = (MessageErrorCode)msgData.getErrorCode();
                    int tValueCode = -1;
                    // The error code's string value is parsed as a string table id. int.TryParse
                    // sets tValueCode to 0 on failure, overwriting the -1.
                    int.TryParse(tErrorCode.GetStringValue(), out tValueCode);
                    string tString = StringTable_AMFConfig.instance.GetString(tValueCode);
                    switch (tErrorCode)
                    {
                        case MessageErrorCode.ACCOUNT_CHARACTER_NAME_USED:
                            //玩家名已被使用 (建立第一次角色)
                            tString = string.IsNullOrEmpty(tString) ? StringTable_AMFConfig.instance.GetString(10003) : tString;
                            messBox.ShowSystemWindow(tString, MessageBoxType.BOX_OK);
                            break;
                        case MessageErrorCode.ACCOUNT_S_MORE_THAN_NAME_LENGTH:
                            //名稱長度不正確 (建立第一次角色)
                            tString = string.IsNullOrEmpty(tString) ? StringTable_AMFConfig.instance.GetString(10004) : tString;
                            messBox.ShowSystemWindow(tString, MessageBoxType.BOX_OK);
                            break;
                        case MessageErrorCode.ACCOUNT_S_CAN_NOT_START_OR_END_WITH_ILLEGAL_CHARACTER:
                            //名稱含有非法字元 (建立第一次角色)
                            tString = string.IsNullOrEmpty(tString) ? StringTable_AMFConfig.instance.GetString(10005) : tString;
                            messBox.ShowSystemWindow(tString, MessageBoxType.BOX_OK);
                            break;
                        case MessageErrorCode.ACCOUNT_CHARACTER_COUNT_REACH_MAX:
                            //角色數目已達最大 (建立角色)
                            tString = string.IsNullOrEmpty(tString) ? StringTable_AMFConfig.instance.GetString(6008401) : tString;
                            messBox.ShowSystemWindow(tString, MessageBoxType.BOX_OK);
                            break;
                        case MessageErrorCode.GAME_SERVER_WAIT_TO_CLOSE:
                            //遊戲伺服器等待關閉 現在禁止進入遊戲 (建立角色)
                            tString = string.IsNullOrEmpty(tString) ? StringTable_AMFConfig.instance.GetString(6008402) : tString;
                            // On this error, pressing OK hides the waiting UI and disconnects the
                            // socket instead of only closing the box.
                            messBox.ShowSystemWindow(tString, MessageBoxType.BOX_OK, o =>
                            {
                                //Cloest wait ui.
                                UIManager.instance.SetWaitingUIshow(false);
                                MessageHandler.instance.SocketDisconnect_Form_EverySTAGE(string.Format("{0}:{1}", this.GetType().Name, 487), ChangeStageParamater.Value.NONE);
                            });
                            break;
                        //ADD for 6008403
                        case MessageErrorCode.ACCOUNT_INVITE_CODE_CANT_USE_SECOND_INVITE_CODE_IN_SAME_ACCOUNT:
                        case MessageErrorCode.ACCOUNT_INVITE_CODE_NOT_EXIST:
                        case MessageErrorCode.ACCOUNT_INVITE_CODE_CANT_USE_SELF_ACCOUNT_PLAYER_CODE:
                        case MessageErrorCode.ACCOUNT_INVITE_CODE_ONLY_FIRST_PLAYER_CAN_USE_INVITE_CODE:
                        case MessageErrorCode.ACCOUNT_INVITE_CODE_CANT_GET_CODE_TYPE:
                            //訊息框：6008403
                            tString = string.IsNullOrEmpty(tString) ? StringTable_AMFConfig.instance.GetString(6008403) : tString;
                            messBox.ShowSystemWindow(tString, MessageBoxType.BOX_OK);
                            break;
                        //ADD for 6008502 2016/5/18
                        case MessageErrorCode.LOGIN_INVITE_CODE_IS_LOCKED:
                            //6008502  INVITE CODE IS LOCKED
                            int msgSecond = msgData.getInviteCodeUnlockTime();
                            string HHMMSS = TimerManager.instance.TransStringTimeTotal(msgSecond);
                            tString = string.IsNullOrEmpty(tString) ? HHMMSS : string.Format(tString, HHMMSS);
                            messBox.ShowSystemWindow(tString, MessageBoxType.BOX_OK);
                            break;
                        default:
                            //非以上訊息.不處理
                            MessageErrorCodeManager.instance.CheckReturnSucess(tErrorCode.ToString(), MessageBoxPos.Msg);
                            break;
                    }

                    break;

                case MessageTypeID.S_ACCOUNT_CHARACTER_CREATE_SUCCESS:
                    {
                        GUID playerGuid = message.data as GUID;
                        if (playerGuid != null)
                        {
                            int roleCount = 0;
                            // userRoleCount is stored as a string. An unparsable value counts as
                            // 0, so after the increment it becomes 1.
                            int.TryParse(LoginConfig.userRoleCount, out roleCount);
                            roleCount++;
                            //Add SendLockPush.2016/3/14.
                            if (m_fromSelectPlayerUI == false)
                            {
                                //SelectPlayerUI
                                SelectPlayerUI selectPlayerUI = UIManager.instance.InitUIUnit<SelectPlayerUI>();
                                string deviceID = Notification.GetDeviceToken();
                                //之後加入LockPush
                                selectPlayerUI.SendLockPush(playerGuid, playerGuid, deviceID);
                            }
                            LoginConfig.userRoleCount = roleCount.ToString();
                            // Saves the new GUID before LoginGame so the login uses this
                            // character.
                            User.instance.guid = playerGuid;

                            HotKeyManager.GameHotKey[HotKeyManager.HotKey.Enter] = null;
                            CreatePlayerStage creatPlayerStage = StageManager.instance.getNowStage() as CreatePlayerStage;
                            if (creatPlayerStage != null)
                            {
                                creatPlayerStage.LoginGame();
                            }
                        }
                        else
                        {
                            Debuger.LogError(string.Format("S_ACCOUNT_CHARACTER_CREATE_SUCCESS: playerGuid is null."));
                        }
                    }

                    break;
                default:
                    //非以上訊息.不處理
                    MessageErrorCodeManager.instance.CheckReturnSucess(message.messageId.ToString(), MessageBoxPos.Msg);
                    break;
            }
        }
    }
    #endregion
}

/*
 * Runs one chat room panel (public, private, group or customer service, chosen by m_ChatRoomType).
 * It turns incoming and outgoing messages into rows in the Infinity scrolling list and keeps a
 * matching record list with day separators, capped at 200 entries. It also applies flood control
 * and silence flags and drives the slide-up input drawer with its emoticon and red-money pages.
 * Awake resolves children by fixed hierarchy paths and wires listeners. Messages enter through
 * SendChatMsg/OnChatMsg for live traffic and Auto_SendChatMsg/Auto_OnChatMsg for stored history,
 * and each of these records to chatRectList before queuing a row with inf.Add. Update runs the
 * countdown tip, throttle and silence state every frame, then CheckNewWord, which moves the view
 * to the bottom over several frames using m_needtoend and checknextframe.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Natasha.TimeZone.Event;
using Natasha.TimeZone;
using DG.Tweening;

/// <summary>
/// Expects its GameObject to carry an Infinity component and children at the exact paths used in
/// Awake and RedMoneyInit.
/// </summary>
public class ChatRoomUI : MonoBehaviour {

	/// <summary>
	/// Instantiated in Awake only when the room is PUBLIC; InitAllEmoticon reads
	/// EmoticonDB.Instance and does nothing if it is null.
	/// </summary>
	public GameObject emoticonDB;
	/// <summary>
	/// Selects the branch taken in Awake, Update, SendBtnClicker, CheckNewWord and the row
	/// callbacks, so it must be set in the inspector before Awake runs.
	/// </summary>
	public ChatRoomType m_ChatRoomType; 
	private ChatWindow m_ChatWindow;
	/// <summary>
	/// Overwritten in Awake by GetComponent&lt;Infinity&gt;(), so an inspector value here has no
	/// lasting effect.
	/// </summary>
	public Infinity inf;	

	
	/*參考/存取資料*/
	public RectTransform serverRectPrefab;	
	private RectTransform chatRectPrefab;   
	private RectTransform systemMessagePrefab;   

	/// <summary>
	/// Static, so shared by every room instance; when false, Update still resets the throttle
	/// counters but never revokes CanPublicTalk.
	/// </summary>
	static public bool checkoverflow = true;

	private GameObject m_InputContainer;
	private GameObject m_EmoticonBtn_Down;
	private GameObject m_EmoticonPanel;

	private GameObject m_RedMoneyBtn;
	private GameObject m_RedMoneyPage;
	private GameObject m_RedMoneyCountBtn;
	private GameObject m_RedMoneyCountRect;
	private GameObject m_RedMoneyTotalBtn;
	private GameObject m_RedMoneyTotalRect;
	private GameObject m_RedMoneySendBtn;
	private GameObject m_BankPasswordObj;
	private GameObject m_PasswordConfirmBtn;
	private InputField m_BankPasswordInput;
	private GameObject m_BankPasswordCloseBtn;
	private GameObject m_NewChatTips;
	private Text m_NewChatTipsText;
	private RedMoneyChat m_RedMoneyChat;

	private GameObject m_OfficialRedMoneyTipsObj;
	private Text m_OfficialRedMoneyTips;
	/// <summary>
	/// Compared against User.instance.GameTime, and Update divides the difference by 1000 to get
	/// seconds, so it is in milliseconds; the tip shows only while this lies in the future.
	/// </summary>
	private long m_OfficialRedMoneyStartTime;

	private Text m_RedMoneyCountText;
	private Text m_RedMoneyTotalText;

	private GameObject m_ChatRoomLayout; 
	private RectTransform m_ChatRoomPanel; 

	/// <summary>
	/// CheckChatCount removes from the front while the count is 200 or more, so a room holds at
	/// most 199 entries before each add; day separators count toward this limit.
	/// </summary>
	private const int maxChatCount = 200;
	/// <summary>
	/// One record per row in chatRectList. RT holds whatever the caller passes: null from OnChatMsg
	/// and separators, the prefab from Auto_OnChatMsg, and the instantiated row from
	/// FullScreen_OnChatMsg.
	/// </summary>
	public class MyChatMsgSave{
		public RectTransform RT;
		public string useName;
		public string content;
		public string facephoto;
		public long talkTime;
		public chatType sendType;

		/// <summary>
		/// Builds a system or day-separator record: sendType is forced to System, no face photo,
		/// and the text to show goes in content.
		/// </summary>
		public MyChatMsgSave(
			RectTransform p_RT, 
			string p_useName, 
			long p_talkTime, 
			string msgcontent = ""){
			if(p_RT == null)
				RT = null;
			else
				RT = p_RT;
			useName = p_useName;
			content = msgcontent;
			facephoto = string.Empty;
			talkTime = p_talkTime;
			sendType = chatType.System;
		}

		/// <summary>
		/// Builds a full chat record; talkTime is whichever time the caller chose, the current game
		/// time in OnChatMsg or the sender's time in Auto_OnChatMsg.
		/// </summary>
		public MyChatMsgSave(
			RectTransform p_RT, 
			string p_useName, 
			string p_content,
			string p_facephoto,
			long p_talkTime, 
			chatType p_sendType){
			if(p_RT == null)
				RT = null;
			else
				RT = p_RT;
			useName = p_useName;
			content = p_content;
			facephoto = p_facephoto;
			talkTime = p_talkTime;
			sendType = p_sendType;
		}
	}
	/// <summary>
	/// Kept one-to-one with the rows added to inf, oldest at index 0, so CheckChatCount can remove
	/// index 0 from both and keep them aligned. AddChatToList reads the first or last entry to
	/// decide day crossings, and CheckNewWord reads the last entry for the sender name in the tip.
	/// </summary>
	List<MyChatMsgSave> chatRectList = new List<MyChatMsgSave>();

	// InputContainer
	private InputField m_Input;
	private Button m_EmoticonBtn;
	private Button m_SendChatBtn;
	/// <summary>
	/// Sender identity for SendChatMsg; GetPlayerMessageFromServer overwrites useName, and the new
	/// name stays for later calls.
	/// </summary>
	private ChatPlayerData myData = new ChatPlayerData();
	/// <summary>
	/// A value of 0 is treated throughout as the bottom of the chat history.
	/// </summary>
	private Scrollbar m_Scrollbar;
	/// <summary>
	/// Set when a message arrives and consumed by CheckNewWord, which either shows the new-message
	/// tip or starts a jump to the bottom.
	/// </summary>
	private bool m_HaveNewWord;

	/// <summary>
	/// Request to reach the bottom; CheckNewWord keeps it set across frames until Infinity reports
	/// the last row as the last index.
	/// </summary>
	public bool m_needtoend = false;
	/// <summary>
	/// Second phase after the bottom is reached: CheckNewWord pins the scrollbar at 0 and then
	/// releases Infinity and reattaches scrollbar listeners.
	/// </summary>
	private bool checknextframe = false;


	#region 玩家禁言
	/// <summary>
	/// Update resets NowCount and NowTime once 3 s (IntervalTime) pass with a nonzero count. At 3
	/// (MaxCount) it revokes CanPublicTalk, after which NowTime accumulates until 2 s (MaxTime)
	/// restores it.
	/// </summary>
	public float m_TalkProhibit_NowTime = 0f;
	public int m_TalkProhibit_NowCount = 0;
	private const float m_TalkProhibit_MaxTime = 2f;
	private const float m_TalkProhibit_IntervalTime = 3f;
	private const int m_TalkProhibit_MaxCount = 3;

	#endregion



	private float m_how_width;
	private float m_how_height;
	private float m_Arrangement_Time; // 調整聊天訊息位置用Time建置

	/// <summary>
	/// True while the input drawer is slid open; InputContainerShowSwitch flips it, and
	/// CheckEmotionContainer reads it to close the drawer.
	/// </summary>
	private bool m_isInputContainerShow;

	// 紅包功能
	private int m_RedMoneyCount;
	/// <summary>
	/// Amount per bag; together with m_RedMoneyCount (number of bags), 0 means not chosen yet,
	/// which RedMoneySendClick refuses.
	/// </summary>
	private int m_RedMoneyPerBag;

	private Action<GameObject> m_chatPublicLimitAction;
	private Action<GameObject> m_chatSecretLimitAction;
	private Action<GameObject> m_chatGrouplimitAction;

	/// <summary>
	/// Resolves every UI reference by path. Renaming or moving a child makes .gameObject or
	/// GetComponent on a null Transform throw here.
	/// </summary>
	void Awake(){

		// Only the public room creates the emoticon database object.
		if(m_ChatRoomType == ChatRoomType.PUBLIC){
			Instantiate(emoticonDB);
		}

		// Can return null if ChatWindow is not registered yet; EnterChannel repeats this lookup,
		// and SendBtnClicker returns early on null.
		m_ChatWindow = UIManager.instance.GetUI<ChatWindow>();
		m_ChatRoomLayout = transform.Find("ChatContainer/ChatRoomLayout").gameObject;
		m_ChatRoomPanel = transform.Find("ChatContainer/ChatRoomLayout/ChatRoomPanel").GetComponent<RectTransform>();
		m_Scrollbar = transform.Find("ChatContainer/Scrollbar").GetComponent<Scrollbar>();

		m_InputContainer = transform.Find("InputContainer").gameObject;
		m_EmoticonBtn_Down = m_InputContainer.transform.Find("StickerThemeList/Scroll View/Viewport/StickerThemeListContent/EmoticonBtn_Down").gameObject;
		m_EmoticonPanel = m_InputContainer.transform.Find("AllEmoticonContainer").gameObject;
	
		m_Input = m_InputContainer.transform.Find("talk_Background/InputField").GetComponent<InputField>();
		m_EmoticonBtn = m_InputContainer.transform.Find("EmoticonBtn").GetComponent<Button>();
		m_SendChatBtn = m_InputContainer.transform.Find("SendChatBtn").GetComponent<Button>();

		m_NewChatTips = m_ChatRoomLayout.transform.Find("NewChatTips").gameObject;
		m_NewChatTipsText = m_NewChatTips.transform.Find("Text").GetComponent<Text>();

		// Only group rooms resolve the red-money UI, so in other room types m_RedMoneyPage stays
		// null, which ShowInputContainerPage checks before hiding it.
		if(m_ChatRoomType == ChatRoomType.GROUPS)
		{
			RedMoneyInit();
		}
		else if(m_ChatRoomType == ChatRoomType.PUBLIC)
		{
			m_OfficialRedMoneyTipsObj = transform.Find("ChatContainer/ChatRoomLayout/OfficialRedMoneyTips").gameObject;
			m_OfficialRedMoneyTips = transform.Find("ChatContainer/ChatRoomLayout/OfficialRedMoneyTips/Text").GetComponent<Text>();
		}
		// Every room except customer service sets up stickers.
		if(m_ChatRoomType != ChatRoomType.SERVICE)
		{
			stickermanager.Init();
		}
		m_SendChatBtn.onClick.AddListener(SendBtnClicker);
		ButtonEffectSoundListener.SetButtonSound(m_SendChatBtn.gameObject, EffectSound.UI_Pick, EffectSound.None);
		m_EmoticonBtn.onClick.AddListener(InputContainerShowSwitch);
		ButtonEffectSoundListener.SetButtonSound(m_EmoticonBtn.gameObject, EffectSound.UI_Pick, EffectSound.None);
		// EventTriggerListener handles clicks on non-Button objects such as the emoticon tab and
		// the chat history area.
		EventTriggerListener.Get(m_EmoticonBtn_Down).onClick += EmoticonPageClick;
		ButtonEffectSoundListener.SetButtonSound(m_EmoticonBtn_Down, EffectSound.UI_Pick, EffectSound.None);
		EventTriggerListener.Get(m_ChatRoomLayout).onClick += ChatRoomLayoutClick;

		// 點input 關閉頻道列表
		EventTriggerListener.Get(m_Input.gameObject).onClick += CloseChannelList;

		// Tapping the new-message tip starts the same multi-frame scroll as a sent message.
		EventTriggerListener.Get(m_NewChatTips).onClick += JumpToBottom;

		inf = GetComponent<Infinity>();

		m_how_width = Screen.width;
		m_how_height = Screen.height;

		// 聊天訊息prefab
		UnityEngine.Object _tempobj = ResourceCenter.instance.getResource("ClientChat",".prefab","Prefabs/ChatRoom/");
		chatRectPrefab = (_tempobj as GameObject).GetComponent<RectTransform>();

		// 訊息時間prefab
		 _tempobj = ResourceCenter.instance.getResource("SystemMessage",".prefab","Prefabs/ChatRoom/");
		systemMessagePrefab = (_tempobj as GameObject).GetComponent<RectTransform>();

		// Starts on the emoticon page; the coroutine fills that panel one emoticon per frame.
		ShowInputContainerPage(ChatRoomInputPage.EMOTICON);
		StartCoroutine(InitAllEmoticon());
	}

	/// <summary>
	/// The Enter hotkey is bound only while the chat window is open. The slot is assigned by key,
	/// so the last room enabled replaces any earlier handler.
	/// </summary>
	void OnEnable()
	{
		if(!ChatWindow.isOpen) return;
		HotKeyManager.GameHotKey[HotKeyManager.HotKey.Enter] =()=>{
			SendBtnClicker();		
			AudioManager.instance.EffectSound_Play(EffectSound.UI_Pick,false,0f,0.8f);
			return;
		};
	}
	/// <summary>
	/// Closes the drawer, if it is open, so a hidden room does not keep it open.
	/// </summary>
	void OnDisable()
	{
		CheckEmotionContainer();
	}

	/// <summary>
	/// Each child of CountRect/Panel is a bag-count option whose Text is parsed as a number. Each
	/// child of MoneyRect/Panel is a per-bag option whose GameObject name is parsed as the amount.
	/// Both are handed their list's ScrollRect through DragChildSet.
	/// </summary>
	void RedMoneyInit(){
		m_RedMoneyBtn = m_InputContainer.transform.Find("StickerThemeList/Scroll View/Viewport/StickerThemeListContent/RedMoneyBtn").gameObject;
		m_RedMoneyPage = m_InputContainer.transform.Find("RedMoneyPage").gameObject;
		m_RedMoneyCountBtn = m_RedMoneyPage.transform.Find("Count").gameObject;
		m_RedMoneyCountRect = m_RedMoneyPage.transform.Find("CountRect").gameObject;
		m_RedMoneyTotalBtn = m_RedMoneyPage.transform.Find("Money").gameObject;
		m_RedMoneyTotalRect = m_RedMoneyPage.transform.Find("MoneyRect").gameObject;
		m_RedMoneySendBtn = m_RedMoneyPage.transform.Find("SendBtn").gameObject;

		m_BankPasswordObj = m_RedMoneyPage.transform.Find("BankPassword").gameObject;
		m_PasswordConfirmBtn = m_BankPasswordObj.transform.Find("ConfirmBtn").gameObject;
		m_BankPasswordInput = m_BankPasswordObj.transform.Find("Password").GetComponent<InputField>();
		m_BankPasswordCloseBtn = m_BankPasswordObj.transform.Find("Btn_close").gameObject;

		m_RedMoneyChat = transform.Find("ChatContainer/ChatRoomLayout/RedMoneyChat").GetComponent<RedMoneyChat>();

		m_RedMoneyCountText = m_RedMoneyCountBtn.transform.Find("Text").GetComponent<Text>();
		m_RedMoneyTotalText = m_RedMoneyTotalBtn.transform.Find("Text").GetComponent<Text>();

		GameObject iCountObj = m_RedMoneyCountRect.transform.Find("Panel").gameObject;
		for(int i = 0; i < iCountObj.transform.childCount; ++i)
		{
			GameObject obj = iCountObj.transform.GetChild(i).gameObject;
			EventTriggerListener.Get(obj).onClick += RedMoneyCountNumClick;
			ButtonEffectSoundListener.SetButtonSound(obj, EffectSound.UI_Pick, EffectSound.None);
			obj.GetComponent<ScrollRectDragChild>().DragChildSet(m_RedMoneyCountRect.GetComponent<ScrollRect>());
		}
		GameObject iTotalObj = m_RedMoneyTotalRect.transform.Find("Panel").gameObject;
		for(int i = 0; i < iTotalObj.transform.childCount; ++i) 
		{
			GameObject obj = iTotalObj.transform.GetChild(i).gameObject;
			EventTriggerListener.Get(obj).onClick += RedMoneyTotalNumClick;
			ButtonEffectSoundListener.SetButtonSound(obj, EffectSound.UI_Pick, EffectSound.None);
			obj.GetComponent<ScrollRectDragChild>().DragChildSet(m_RedMoneyTotalRect.GetComponent<ScrollRect>());
		}

		EventTriggerListener.Get(m_RedMoneyBtn).onClick += RedMoneyPageClick;
		ButtonEffectSoundListener.SetButtonSound(m_RedMoneyBtn, EffectSound.UI_Pick, EffectSound.None);
		EventTriggerListener.Get(m_RedMoneyCountBtn).onClick += RedMoneyCountClick;
		ButtonEffectSoundListener.SetButtonSound(m_RedMoneyCountBtn, EffectSound.UI_Pick, EffectSound.None);
		EventTriggerListener.Get(m_RedMoneyTotalBtn).onClick += RedMoneyTotalClick;
		ButtonEffectSoundListener.SetButtonSound(m_RedMoneyTotalBtn, EffectSound.UI_Pick, EffectSound.None);
		EventTriggerListener.Get(m_RedMoneySendBtn).onClick += RedMoneySendClick;
		ButtonEffectSoundListener.SetButtonSound(m_RedMoneySendBtn, EffectSound.UI_Pick, EffectSound.None);
		EventTriggerListener.Get(m_PasswordConfirmBtn).onClick += RedMoneySendBankPassword;
		ButtonEffectSoundListener.SetButtonSound(m_PasswordConfirmBtn, EffectSound.UI_Pick, EffectSound.None);
		EventTriggerListener.Get(m_BankPasswordCloseBtn).onClick += BankPasswordClose;
		ButtonEffectSoundListener.SetButtonSound(m_RedMoneyBtn, EffectSound.UI_Pick, EffectSound.None);
	}

	/// <summary>
	/// Per-frame work in this order: official red-money countdown, flood control, silence state,
	/// then CheckNewWord.
	/// </summary>
	void Update() {
		if(m_ChatRoomType == ChatRoomType.PUBLIC)
		{
			if(m_OfficialRedMoneyStartTime > User.instance.GameTime)
			{
				// Example: 125000 ms remaining gives minutes 2 and seconds 5, shown as "02:05"
				// through format string 1401006.
				long minutes = (m_OfficialRedMoneyStartTime - User.instance.GameTime) / 1000 / 60;
				long seconds = (m_OfficialRedMoneyStartTime - User.instance.GameTime) / 1000 % 60;
				m_OfficialRedMoneyTips.text = string.Format(StringTable_AMFConfig.instance.GetString(1401006), minutes.ToString("D2") + ":" + seconds.ToString("D2"));
				m_OfficialRedMoneyTipsObj.SetActive(true);
			}
			else
			{
				m_OfficialRedMoneyTipsObj.SetActive(false);
			}
		}

		#region 禁言機制
		// Throttle while talking is allowed: the counter decays after 3 s, and reaching 3 revokes
		// talking and zeroes both counters.
		if(User.instance.chatRoomData.CanPublicTalk)
		{
			// 隨著禁言計算時間一直累積
			if(m_TalkProhibit_NowCount > 0)
			{
				m_TalkProhibit_NowTime += Time.deltaTime;
				if(m_TalkProhibit_NowTime >= m_TalkProhibit_IntervalTime)
				{
					// 計算時間已超過間隔時間重製玩家次數與時間
					m_TalkProhibit_NowCount = 0;
					m_TalkProhibit_NowTime = 0;
				}
			}

			if(m_TalkProhibit_NowCount >= m_TalkProhibit_MaxCount)
			{
				if(ChatRoomUI.checkoverflow)
					User.instance.chatRoomData.CanPublicTalk = false;

				// 玩家計算時間和次數歸零
				m_TalkProhibit_NowCount = 0;
				m_TalkProhibit_NowTime = 0;
			}
		}
		else
		{
			// While revoked, time accumulates from 0; once it reaches 2 s talking is restored, and
			// SendBtnClicker shows the wait as Floor(2 - NowTime) + 1, e.g. NowTime 0.4 gives 2.
			m_TalkProhibit_NowTime += Time.deltaTime;
			if(m_TalkProhibit_NowTime >= m_TalkProhibit_MaxTime)
				User.instance.chatRoomData.CanPublicTalk = true;
		}
		#endregion

		#region 更新禁言狀態
		bool _isSlienced = false;
		bool _isBanTalk = false;
		
		// Timed silence needs a positive expiry still ahead of GameTime. A ban applies when
		// BanTalkTime is -1 (permanent) or still ahead, so a BanTalkTime of 0 means no ban.
		_isSlienced = User.instance.userData.SilentExpireTime > 0 && User.instance.GameTime < User.instance.userData.SilentExpireTime;
		_isBanTalk = (User.instance.userData.BanTalkTime == -1 || User.instance.GameTime < User.instance.userData.BanTalkTime);
		
		// 冷白禁言||永久禁言
		if(_isSlienced || _isBanTalk)
		{
			User.instance.chatRoomData.Silent = true;
		}
		else
		{
			User.instance.chatRoomData.Silent = false;
		}
		#endregion
		// Runs every frame because reaching the bottom can take several frames while Infinity
		// builds rows.
		CheckNewWord();
	}

	/// <summary>
	/// Sets inf.borndowneachframe to the number of rows after the last visible index (listcount -
	/// lastindex, at least 1) and raises inf.borndown. Example: 50 rows with last index 40 gives
	/// 10. CheckNewWord finishes the move.
	/// </summary>
	public void JumpToBottom(GameObject go = null){
		m_needtoend = true;
		inf.borndowneachframe = inf.listcount - inf.lastindex > 0 ? inf.listcount - inf.lastindex : 1;
		inf.borndown = true;
	}

	/// <summary>
	/// Acts only when a new message is pending and the view is above the bottom; it snaps to 0 and
	/// clears the pending flag.
	/// </summary>
	private void Arrangement_WordToBottom(){ // 調整訊息到最下方
		if(m_HaveNewWord && m_Scrollbar.value != 0f){ // 有新訊息且map在不是最底部

			m_Scrollbar.value = 0.3f;
			m_Scrollbar.value = 0f;
			m_HaveNewWord = false;
		}
	}

	/// <summary>
	/// A small state machine over several frames: it finishes a completed jump (checknextframe),
	/// advances a jump in progress (m_needtoend), then handles a pending new message or hides the
	/// tip.
	/// </summary>
	private void CheckNewWord()
	{

		// Keeps forcing the scrollbar to 0 until it reads 0. Then it releases Infinity, clears
		// inactive rows, and reattaches the scrollbar listener of the private, group or service
		// group.
		if(checknextframe)
		{
			if(m_Scrollbar.value != 0)
			{
				m_Scrollbar.value = 0;
			}
			else
			{
				checknextframe = false;
				inf.borndown = false;

				inf.ClearUnactive();
				//資訊加入ScrollBar
				if(m_ChatRoomType == ChatRoomType.PRIVATE)
				{
					m_ChatWindow.m_PrivateChatGroup.AddListenertoScrollBar();
				}
				if(m_ChatRoomType == ChatRoomType.GROUPS)
				{
					m_ChatWindow.m_GroupsGroup.AddListenertoScrollBar();
				}
				if(m_ChatRoomType == ChatRoomType.SERVICE)
				{
					m_ChatWindow.m_OnlineServiceGroup.AddListenertoScrollBar();
				}
			}
		}
		// Until the last visible index equals listcount - 1, the scrollbar is held at 0.0001, just
		// above bottom, and the frame ends. Once the last row is reached, control passes to
		// checknextframe. If the last row is not reached but the value is already 0, no branch
		// matches and the new-message checks below run.
		if(m_needtoend)
		{
			if(inf.lastindex != inf.listcount-1 && 	m_Scrollbar.value != 0)
			{
				m_Scrollbar.value = 0.0001f;
				return;
			}
			else if(inf.lastindex == inf.listcount-1 && m_Scrollbar.value != 0)
			{
				m_Scrollbar.value = 0;
				m_needtoend = false;
				checknextframe = true;
				return;
			}
			else if(inf.lastindex == inf.listcount-1 && m_Scrollbar.value == 0)
			{
				m_needtoend = false;
				checknextframe = true;
				return;
			}
			
		}
		// Scrolled up with a new message: the tip names the last record's sender, formatted in
		// color #83e0f1 at size 24 through string 6010301, and the flag is consumed so the tip
		// text is set once per message.
		if(m_HaveNewWord && m_Scrollbar.value != 0)
		{
			if(chatRectList.Count > 0 && m_Scrollbar.value != 0 && !m_needtoend)
			{
				string chatRectListname = User.NickNameFormat(chatRectList[chatRectList.Count-1].useName, "#83e0f1", 24);
				m_NewChatTipsText.text = string.Format(StringTable_AMFConfig.instance.GetString(6010301), chatRectListname);
				m_NewChatTips.SetActive(true);
				m_HaveNewWord = false;
			}
		}
		else if(m_HaveNewWord && m_Scrollbar.value == 0)
		{
			m_Scrollbar.value = 0.0001f;
			m_HaveNewWord = false;
			m_needtoend = true;
		}
		else if(m_Scrollbar.value == 0)
		{
			m_NewChatTips.SetActive(false);
		}
	}

	/// <summary>
	/// Unlike CheckNewWord, this leaves m_HaveNewWord set while scrolled up, so the tip is
	/// rewritten on every call until the bottom is reached.
	/// </summary>
	private void oldcheckNewWord(){

		if(m_HaveNewWord){ // 當有真的出現訊息時
			if(m_Scrollbar.value != 0f){ // map不是在最下面時顯示新訊息提示
				if(chatRectList.Count > 0){
					string chatRectListname = User.NickNameFormat(chatRectList[chatRectList.Count-1].useName, "#83e0f1", 24);
					m_NewChatTipsText.text = string.Format(StringTable_AMFConfig.instance.GetString(6010301), chatRectListname);
					m_NewChatTips.SetActive(true);
				}
			}else{
				m_HaveNewWord = false; // 把有新訊息的判斷拿掉
				m_NewChatTips.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Closes the drawer and resets the red-money form: prompt texts 1401026/1401025, count and
	/// per-bag back to 0, password box hidden and emptied, red-money chat hidden.
	/// </summary>
	public void InputContainerPosReset()
	{
		if(m_InputContainer != null)
		{
			CheckEmotionContainer();

			m_isInputContainerShow = false;

			m_RedMoneyCountText.text = StringTable_AMFConfig.instance.GetString(1401026);
			m_RedMoneyTotalText.text = StringTable_AMFConfig.instance.GetString(1401025);
			m_RedMoneyCount = 0;
			m_RedMoneyPerBag = 0;

			m_BankPasswordObj.SetActive(false);
			m_BankPasswordInput.text = string.Empty;

			m_RedMoneyChat.Hide();
		}
	}

	/// <summary>
	/// An empty record list returns early, so inf.Clear is skipped in that case.
	/// </summary>
	public void ClearTotalScreenChat()
	{
		if(chatRectList.Count <= 0)
			return;
		chatRectList.Clear();
		inf.Clear();
	}

	public void SetRedMoneyInfo(HonboBuildResponse response)
	{
		m_RedMoneyChat.AddRedMoney(response);
	}

	public void SetRedMoneyInfo(CustomSimpleData response)
	{
		m_RedMoneyChat.AddRedMoney(response);
	}

	public void UpdateRedMoneyRemainCount(string id, int remainCount)
	{
		m_RedMoneyChat.UpdateRedMoneyRemainCount(id, remainCount);
	}

	/// <summary>
	/// A past or current time hides the tip on the next Update; a future time shows the mm:ss
	/// countdown.
	/// </summary>
	public void UpdateOfficialRedMoneyCountDown(long startTime)
	{
		m_OfficialRedMoneyStartTime = startTime;
	}	

	/// <summary>
	/// Tapping the history while the input has focus discards the typed text, then closes the
	/// drawer and the channel list.
	/// </summary>
	void ChatRoomLayoutClick(GameObject obj)
	{
		if(m_Input.isFocused)
		{
			m_Input.text = string.Empty;
		}
		CheckEmotionContainer();
		CloseChannelList(null);
	}

	/// <summary>
	/// Only the public room has a channel list.
	/// </summary>
	private void CloseChannelList(GameObject obj)
	{
		if(m_ChatRoomType == ChatRoomType.PUBLIC)
		{
			m_ChatWindow.m_ChatGroup.CloseChannelList();
		}
	}

	/// <summary>
	/// Sends the sticker code immediately through SendBtnClicker, so it passes the same silence,
	/// throttle and limit checks as typed text.
	/// </summary>
	public void StickerClick(string msg)
	{
		m_Input.text = msg;
		SendBtnClicker();
	}

	/// <summary>
	/// Checks differ by room: public checks silence, then throttle, then game limit; groups checks
	/// limit, then silence; private checks only the limit; service has no checks. Rejections post a
	/// local system message and keep the typed text.
	/// </summary>
	public void SendBtnClicker() {
		if(m_ChatWindow ==null)
			return ;
		// An open sticker preview replaces whatever was typed with "[name]" and records the
		// sticker in history.
		if (m_ChatWindow.Sticker_preview.activeInHierarchy) {
			m_Input.text = "[" + m_ChatWindow.Preview_Image.name + "]";
			m_ChatWindow.SaveStickerHistory(m_ChatWindow.Preview_Image.name);
		}

		// Empty input sends nothing and returns focus to the field.
		if (string.IsNullOrEmpty(m_Input.text)) {
			m_Input.Select();
			return;
		}

		CheckEmotionContainer();

		switch (m_ChatRoomType) {

		case ChatRoomType.PUBLIC:

			if(User.instance.chatRoomData.Silent){
				// These notices appear only locally; GetPlayerMessageFromServer renders them as
				// red System rows.
				GetPlayerMessageFromServer(StringTable_AMFConfig.instance.GetString(30000), StringTable_AMFConfig.instance.GetString(30123), "System", "head1");
				return;
			}

			else{
				if(User.instance.chatRoomData.CanPublicTalk == false){

					// The countdown shown is Floor(2 - NowTime) + 1 seconds, e.g. NowTime 1.5
					// gives 1.
					GetPlayerMessageFromServer(StringTable_AMFConfig.instance.GetString(30000), StringTable_AMFConfig.instance.GetString(30002) + ": " + (Mathf.Floor(2 - m_TalkProhibit_NowTime) + 1).ToString() + " " + StringTable_AMFConfig.instance.GetString(30003), "System", "head1");
					return;
				}
				else
				{
					if(InstanceMaker<GameLimitInfo>.Instance.IsLimit(GameLimitInfo_AMFConfig.Instance.dataMap.CHAT_PUBLIC_TALK)){
						InstanceMaker<GameLimitInfo>.Instance.ShowLimitMsg(GameLimitInfo_AMFConfig.Instance.dataMap.CHAT_PUBLIC_TALK);
						return;
					}
					if(m_ChatWindow !=null)
						m_ChatWindow.SendMessageToServer(m_Input.text);
				}
			}
			break;


		case ChatRoomType.PRIVATE:
			if(InstanceMaker<GameLimitInfo>.Instance.IsLimit(GameLimitInfo_AMFConfig.Instance.dataMap.CHAT_SECRET_TALK)){
				InstanceMaker<GameLimitInfo>.Instance.ShowLimitMsg(GameLimitInfo_AMFConfig.Instance.dataMap.CHAT_SECRET_TALK);
				return;
			}
			if(m_ChatWindow !=null)
				m_ChatWindow.PrivateChat(m_Input.text, m_ChatWindow.m_PrivateChatGroup.m_strPlayerName);
			break;

		case ChatRoomType.GROUPS:
			if(InstanceMaker<GameLimitInfo>.Instance.IsLimit(GameLimitInfo_AMFConfig.Instance.dataMap.CHAT_GROUP_TALK)){
				InstanceMaker<GameLimitInfo>.Instance.ShowLimitMsg(GameLimitInfo_AMFConfig.Instance.dataMap.CHAT_GROUP_TALK);
				return;
			}
			if(User.instance.chatRoomData.Silent){
				GetPlayerMessageFromServer(StringTable_AMFConfig.instance.GetString(30000), StringTable_AMFConfig.instance.GetString(30123), "System", "head1");
				return;
			}
			if(m_ChatWindow !=null)
				m_ChatWindow.SendServer_GroupsChat(m_Input.text);
			break;
		
		case ChatRoomType.SERVICE:
			if(m_ChatWindow !=null)
				m_ChatWindow.SendServiceChat(m_Input.text);
			break;
		}
		
		// Reached only when no check returned early, so the preview and input are cleared only
		// after a send.
		if(m_ChatWindow.Sticker_preview.activeInHierarchy)
			m_ChatWindow.Sticker_preview.SetActive(false);
		m_Input.text = string.Empty;
		
	}

	/// <summary>
	/// "System" text is wrapped in red rich-text tags and the view snaps to the bottom.
	/// MyData.useName is overwritten, and that name stays for later SendChatMsg calls.
	/// </summary>
	public void GetPlayerMessageFromServer(string a_name, string a_word, string a_WordType, string a_facephoto) {
		if (a_WordType == "System") {
			a_word = "<color=red>" + a_word + "</color>";
			m_Scrollbar.value = 0;
		}
		MyData.useName = a_name;
		SendChatMsg(a_word, chatType.Server, a_facephoto);
	}

	/// <summary>
	/// The callback is stored on ChatWindow.ChangeChannelCallBack rather than passed to send, which
	/// gets a null handler and no timeout.
	/// </summary>
	public void GetPublicLatestMessages(Action callback = null)
	{
		m_ChatWindow.ChangeChannelCallBack = callback;
		CGetPublicLatestMessagesRequest request = new CGetPublicLatestMessagesRequest();

		request.setChannelID(User.instance.chatRoomData.channel_id_now);

		MessageHandler.instance.send(MessageTypeID.C_GET_PUBLIC_LATEST_MESSAGES_REQUEST,
		                             request, null, false,
		                             ModuleIDType.CHAT_ONLY,
		                             TimeoutState.TIMEOUT_NONE,
		                             0f);
	}

	// 進入/切換頻道 時詢問
	public void EnterChannel()
	{	
		// May run before Awake has found the window, so the lookup is repeated.
		if(m_ChatWindow == null)
		{
			m_ChatWindow = UIManager.instance.GetUI<ChatWindow>();
		}
		m_ChatWindow.m_ChatGroup.UpdateNowChannel();

		// A channel id of -1 means no channel has been entered; only a notice (string 30001) is
		// posted.
		if(User.instance.chatRoomData.channel_id_now == -1)
		{
			// 未進入過任何一個房間
			GetPlayerMessageFromServer(StringTable_AMFConfig.instance.GetString(30000), StringTable_AMFConfig.instance.GetString(30001), "System", "head1");
		}
		else
		{
			ChannelInfo info = User.instance.chatRoomData.GetChannel(User.instance.chatRoomData.channel_id_now);
			if(info != null)
			{
				// 發送系統訊息(進入頻道)
				long nowTime = User.instance.GameTime;
				ClearTotalScreenChat();
				GetPublicLatestMessages(() => {
					Set_SystemMessage_EntetChannel(info.name, nowTime);
				});
			}
		}
	}

	// 進入客服
	public void EnterCustomService()
	{
		// Clears history, then posts a greeting stamped with the local HH:mm and string 6010302.
		ClearTotalScreenChat();
		long nowTime = User.instance.GameTime;
		DateTime _talkTime = User.instance.Game2LocalTime;
		string _system_massege = _talkTime.ToString("HH:mm") + "\n" + StringTable_AMFConfig.instance.GetString(6010302);
		AddSystemMessage(_system_massege, "CustomService", nowTime);

		CheckChatCount();

		m_ChatWindow.m_OnlineServiceGroup.ShowServiceChat(false,true);
	}

	// 進入聊天室時發送公告
	public void Set_SystemMessage_EntetChannel(string m_channel_name, long m_nowtime, bool isTop = false)
	{
		// Converts game time to the local time zone for the HH:mm stamp, then formats string
		// 6010303 with the channel name.
		CheckChatCount();

		DateTime _talkTime = TimerManager.instance.transDateTime(m_nowtime, LoginConfig.localTimeZone);
		string _system_massege = _talkTime.ToString("HH:mm") + "\n" + string.Format(StringTable_AMFConfig.instance.GetString(6010303), m_channel_name);
		AddSystemMessage(_system_massege, m_channel_name, m_nowtime, isTop);
	}

	public void SendChatMsg(string content,chatType chattype, string a_facephoto = "") {
		
		// Outgoing client text in the public room is dropped while no channel is entered (channel
		// id -1).
		if(m_ChatRoomType == ChatRoomType.PUBLIC && chattype == chatType.Client && m_ChatWindow != null && User.instance.chatRoomData.channel_id_now == -1)
		{
			return;
		}

		ChatMsg _ChatMsg = new ChatMsg();
		_ChatMsg.Content = content;
		_ChatMsg.UseName = MyData.useName;
		_ChatMsg.Uid = MyData.uid;
		_ChatMsg.Facephoto = a_facephoto;

		OnChatMsg(_ChatMsg, chattype);
	}

	/// <summary>
	/// Empty content is ignored. The list is trimmed first, the record is added (possibly after a
	/// day separator), and then the row is queued; Infinity runs the lambda when it builds the row.
	/// </summary>
	public void OnChatMsg(ChatMsg msg, chatType chattype) {
		if (string.IsNullOrEmpty(msg.Content)) {
			return ;
		}
		
		CheckChatCount();
		// Only Client and Server types get a prefab; any other type queues inf.Add with a null
		// prefab.
		RectTransform _prefab = null;
		switch (chattype) {
		case chatType.Client:
			_prefab = chatRectPrefab;
			break;
		case chatType.Server:
			_prefab = serverRectPrefab;
			break;
		default:
			break;
		}

		// Live messages are stamped with the current game time, not a sender time.
		long messageNowTime = User.instance.GameTime;

		if(inf == null){
			Debuger.LogError("INF NULL!!!");
		}

		MyChatMsgSave ReceiveChat = 
			new MyChatMsgSave(null, 
			                  msg.UseName, 
			                  msg.Content, 
			                  msg.Facephoto, 
			                  messageNowTime, 
			                  chattype);

		AddChatToList(ReceiveChat); // 把聊天訊息增加進List

		inf.Add(
			_prefab,
			(RectTransform rect) =>
			{
					// Server rows show the sender face; client rows hide the read mark, since live
					// messages start unread.
					if(chattype == chatType.Server) {
						if(msg.Facephoto != null) {
							rect.gameObject.GetComponent<ChatTime>().ChangeFacephoto(msg.Facephoto);
						}
					}

					rect.gameObject.GetComponent<ChatTime>().ChangeTimeText(messageNowTime);
					if(chattype == chatType.Client)
					{

						rect.Find("Bubble/Read").gameObject.SetActive(false);
					}

					rect.transform.localScale = Vector3.one;
					rect.gameObject.SetActive(true);
					ChatMsgPanel itemMessage = rect.gameObject.GetComponentInChildren<ChatMsgPanel>();
					if (itemMessage != null)
					{
						itemMessage.nowChatType = chattype;
						itemMessage.ChatMsg = msg;
					}

				// Content recognised by StickerManager.IsSticker gets the sticker layout; anything
				// else gets text layout.
				if(StickerManager.IsSticker(msg.Content))
					rect.gameObject.GetComponent<ChatArrangeDialogue>().Arrange_Setting(rect, msg, chattype, ChatMessageType.Sticker);
				else
					rect.gameObject.GetComponent<ChatArrangeDialogue>().Arrange_Setting(rect, msg, chattype, ChatMessageType.Text);

					if(rect == null)
						Debuger.LogError("Chatrect is Null!!");
			},false,false);
		
		
		// Server messages only flag a new message. The client branch also forces a jump to the
		// bottom so the sender sees their own line.
		if (chattype == chatType.Server) {
			m_HaveNewWord = true;	// Client端都會用server段傳送func 故在此設定有新訊息
			m_Arrangement_Time = 0f;
		}
		
		if(chattype == chatType.Client)
		{

			m_HaveNewWord = true;	// Client端都會用server段傳送func 故在此設定有新訊息
			m_needtoend = true;
			inf.borndowneachframe = inf.listcount - inf.lastindex > 0 ? inf.listcount - inf.lastindex : 1;
			inf.borndown = true;
		}
			
	}

	/// <summary>
	/// Builds the row directly with Instantiate instead of through inf and stores it in the
	/// record's RT. Types other than Client and Server produce no row and no record, and the row is
	/// parented to the chat panel only when it has a ChatMsgPanel.
	/// </summary>
	public void FullScreen_OnChatMsg(MyChatMsgSave m_MyChatMsgSave)
	{

		if(m_ChatRoomType == ChatRoomType.PUBLIC && m_MyChatMsgSave.sendType == chatType.Client && m_ChatWindow != null && User.instance.chatRoomData.channel_id_now == -1)
			return;
		
		ChatMsg _ChatMsg = new ChatMsg();
		_ChatMsg.Content = m_MyChatMsgSave.content;
		_ChatMsg.UseName = m_MyChatMsgSave.useName;
		_ChatMsg.Uid = MyData.uid;
		_ChatMsg.Facephoto = m_MyChatMsgSave.facephoto;

		
		if (string.IsNullOrEmpty(_ChatMsg.Content)) {
			return;
		}
		
		CheckChatCount();
		
		RectTransform _rect = null;
		switch (m_MyChatMsgSave.sendType) {
		case chatType.Client:
			_rect = Instantiate(chatRectPrefab);
			break;
		case chatType.Server:
			_rect = Instantiate(serverRectPrefab);
			_rect.gameObject.GetComponent<ChatTime>().ChangeFacephoto(_ChatMsg.Facephoto);
			break;
		}
		
		if(_rect != null)
		{
			_rect.gameObject.GetComponent<ChatTime>().ChangeTimeText(m_MyChatMsgSave.talkTime);
			_rect.gameObject.SetActive(true);
			m_MyChatMsgSave.RT = _rect;

			AddChatToList(m_MyChatMsgSave); // 把聊天訊息增加進List
			ChatMsgPanel itemMessage = _rect.gameObject.GetComponentInChildren<ChatMsgPanel>();
			if (itemMessage != null)
			{
				_rect.transform.SetParent(m_ChatRoomPanel, false);
				itemMessage.nowChatType = m_MyChatMsgSave.sendType;
				itemMessage.ChatMsg = _ChatMsg;
			}
			
			// Always uses text layout, with no sticker check.
			_rect.gameObject.GetComponent<ChatArrangeDialogue>().Arrange_Setting(_rect, _ChatMsg, m_MyChatMsgSave.sendType, ChatMessageType.Text);
		}
		
		if (m_MyChatMsgSave.sendType == chatType.Server) {
			m_HaveNewWord = true;	// Client端都會用server段傳送func 故在此設定有新訊息
			m_Arrangement_Time = 0f;
		}
	}

	/// <summary>
	/// Replays a stored group message; own messages show the player's current nickname instead of
	/// the stored sender name.
	/// </summary>
	public void Auto_SendChatMsg(GroupsChatData data, bool isLoadOldChat ,bool loadfin=false,int chatindex=-1, bool istop = false)
	{
		
		ChatMsg _ChatMsg = new ChatMsg();
		_ChatMsg.Content = data.Send_Word;
		if (data.Send_Type == chatType.Client)
		{
			_ChatMsg.UseName = User.instance.userData.NickName;
		}
		else
		{
			_ChatMsg.UseName = data.Sender_Name;
		}
		_ChatMsg.Uid = MyData.uid;
		_ChatMsg.Facephoto = data.Sender_Facephoto;

		Auto_OnChatMsg(_ChatMsg, data.Send_Type, data.Send_Time, isLoadOldChat, false, loadfin, chatindex, istop);
	}

	/// <summary>
	/// For stored private or service messages, a named server message in the service room gets the
	/// "head_GM00" face and that name. loadfin is true only for the last index while loading old
	/// chat, e.g. Count 20 and index 19.
	/// </summary>
	public void Auto_SendChatMsg(PrivateChatPlayer data, int index, bool isLoadOldChat, bool istop = false)
	{
		
		ChatMsg _ChatMsg = new ChatMsg();
		_ChatMsg.Uid = MyData.uid;
		_ChatMsg.Facephoto = data.Sender_Facephoto;

		_ChatMsg.Content = data.Sender_Message_All[index].Send_Word;
		if (data.Sender_Message_All[index].Send_Type == chatType.Client)
		{
			_ChatMsg.UseName = User.instance.userData.NickName;
		}
		else if(!string.IsNullOrEmpty(data.Sender_Message_All[index].m_name) 
		        && m_ChatRoomType == ChatRoomType.SERVICE 
		        && data.Sender_Message_All[index].Send_Type == chatType.Server)
		{
			_ChatMsg.Facephoto = "head_GM00";
			_ChatMsg.UseName = data.Sender_Message_All[index].m_name;
		}
		else
		{
			_ChatMsg.UseName = data.Sender_Name;
		}
		bool loadfin = (index == data.Sender_Message_All.Count-1 && isLoadOldChat) ? true : false;
		Auto_OnChatMsg(_ChatMsg, data.Sender_Message_All[index].Send_Type, data.Sender_Message_All[index].Send_Time, isLoadOldChat, data.Sender_Message_All[index].isRead, loadfin, index, istop);
	}
	// set time text.
	public void Auto_OnChatMsg(ChatMsg msg, chatType type, long send_Time, bool isLoadOldChat, bool isRead = false, bool loadfin=false, int chatindex=-1, bool istop = false) {
		if (string.IsNullOrEmpty(msg.Content)) {
			return ;
		}
		
		RectTransform _prefab = null;
		switch (type) {
		case chatType.Client:
			_prefab = chatRectPrefab;
			break;
		case chatType.Server:
		case chatType.ServerChat_PrivateChat:
			_prefab = serverRectPrefab;
			break;
		// System messages are routed to AddSystemMessage with the current local HH:mm, not
		// send_Time, and skip the chat-row path below.
		case chatType.System:
			AddSystemMessage(User.instance.Game2LocalTime.ToString("HH:mm") + "\n" + msg.Content,
			                 msg.UseName,
			                 send_Time);
			break;
		default:
			break;
		}

		// 除了系統訊息以外的訊息則都在加入聊天列表並且新增其餘聊天訊息
		if(type != chatType.System)
		{
			MyChatMsgSave ReceiveChat = 
				new MyChatMsgSave(_prefab, 
				                  msg.UseName, 
				                  msg.Content, 
				                  msg.Facephoto, 
				                  send_Time, 
				                  type);

			// With istop the record goes to the head of chatRectList, and the same flag makes
			// inf.Add prepend the row, keeping both in the same order.
			AddChatToList(ReceiveChat, istop);

			inf.Add(
				_prefab,
				(RectTransform rect) =>
				{
					rect.gameObject.GetComponent<ChatTime>().ChangeTimeText(send_Time);
					rect.gameObject.GetComponent<ChatTime>().index = chatindex;
					//暫時處理方法是讀取時不亮
					if(type == chatType.Client)
					{
						if(m_ChatRoomType == ChatRoomType.PRIVATE)
						{
							// chatindex must be a valid index into current_privatechatdata for
							// client rows in a private room; the read mark follows that entry's
							// isRead.
							bool _isRead = Group_PrivateChat.current_privatechatdata[chatindex].isRead;
							if(_isRead && m_ChatRoomType == ChatRoomType.PRIVATE)
							{
								rect.Find("Bubble/Read").gameObject.SetActive(true);
							}
							else{
								rect.Find("Bubble/Read").gameObject.SetActive(false);
							}
						}

						if(m_ChatRoomType == ChatRoomType.GROUPS || m_ChatRoomType == ChatRoomType.SERVICE)
						{
							rect.Find("Bubble/Read").gameObject.SetActive(false);
						}
					}
					if(type == chatType.Server || type == chatType.ServerChat_PrivateChat) {
						rect.gameObject.GetComponent<ChatTime>().ChangeFacephoto(msg.Facephoto);
					}
					
					rect.transform.localScale = Vector3.one;
					rect.gameObject.SetActive(true);
					ChatMsgPanel itemMessage = rect.gameObject.GetComponentInChildren<ChatMsgPanel>();
					if (itemMessage != null)
					{
						itemMessage.nowChatType = type;
						itemMessage.ChatMsg = msg;
					}
					
					if(m_ChatRoomType == ChatRoomType.SERVICE)
						rect.gameObject.GetComponent<ChatArrangeDialogue>().Arrange_Setting(rect, msg, type, ChatMessageType.Text);
					else
						rect.gameObject.GetComponent<ChatArrangeDialogue>().Arrange_Setting(rect, msg, type, ChatMessageType.Text);
					
					// This call runs after the text-layout call above, so it decides the final
					// layout: sticker or text.
					if(StickerManager.IsSticker(msg.Content))
						rect.gameObject.GetComponent<ChatArrangeDialogue>().Arrange_Setting(rect, msg, type, ChatMessageType.Sticker);
					else
						rect.gameObject.GetComponent<ChatArrangeDialogue>().Arrange_Setting(rect, msg, type, ChatMessageType.Text);
					
					if(rect == null)
						Debuger.LogError("Chatrect is Null!!");
				},istop,true);
		}
		
		
		// Prepended history leaves the scroll and tip state untouched.
		if(istop)
			return;

		// Live messages flag a new message. Mid-batch history clears both flags so no tip or jump
		// fires, and the batch's last item or an own live message jumps to the bottom.
		if(isLoadOldChat == false){
			m_HaveNewWord = true;	// Client端都會用server段傳送func 故在此設定有新訊息
		}else if (isLoadOldChat == true && loadfin == false){
			m_HaveNewWord = false;
			m_needtoend = false;
		}

		if(loadfin)
		{
			JumpToBottom(null);
		}
		if(type == chatType.Client && !isLoadOldChat)
		{
			JumpToBottom(null);
		}
	}

	/// <summary>
	/// When active, zeroes the z of every row in the scroll content, then closes the drawer.
	/// </summary>
	public void RefreshforTurnUI()
	{
		if(gameObject.activeInHierarchy)
		{
			for(int i = 0; i < inf.scrollRect.content.childCount; i++)
			{
				var childRect = inf.scrollRect.content.GetChild(i).GetComponent<RectTransform>();
					childRect.localPosition = new Vector3(childRect.localPosition.x,childRect.localPosition.y, 0f);
			}
		}
		CheckEmotionContainer();
	}

	/// <summary>
	/// Empty text is ignored; otherwise only the list cap is enforced.
	/// </summary>
	public void CustomServiceChat(chatType type, string msg, string name)
	{
		if(String.IsNullOrEmpty(msg))
		{
			return;
		}
		
		CheckChatCount();
	}
	
	/// <summary>
	/// Walks the built rows, and for those with ChatTime whose name contains "Client" uses the
	/// stored index into current_privatechatdata. It only turns read marks on, never off.
	/// </summary>
	public void UpdateChatRead(long openChatTime)
	{
		for(int i = 0; i < inf.scrollRect.content.childCount; i++)
		{
			var childRect = inf.scrollRect.content.GetChild(i);
			if(childRect.GetComponent<ChatTime>()!=null)
			{
				if(childRect.gameObject.name.Contains("Client"))
				{
					int index = childRect.GetComponent<ChatTime>().index;
					// 確認該訊息是否已讀
					bool _isRead = Group_PrivateChat.current_privatechatdata[index].isRead;
					if(_isRead)
					{
						childRect.GetComponent<RectTransform>().Find("Bubble/Read").gameObject.SetActive(true);
					}
				}
			}
		}
	}	
	
	// 將記錄貼在第一則訊息上
	public void AddFirstTime() {
		DateTime chatDateTime = TimerManager.instance.transDateTime(chatRectList[0].talkTime, LoginConfig.localTimeZone);
		inf.Add(
			systemMessagePrefab,
			(RectTransform rect) =>
		{
			rect.GetComponent<ChatSystemMessage>().ChangeContent(chatDateTime.ToString("M/d") + " (" + TimerManager.instance.GetWeekStr(chatDateTime) + ")");
			rect.transform.localScale = Vector3.one;
		},true);

		MyChatMsgSave ReceiveChat = 
			new MyChatMsgSave(null, 
			                  chatRectList[0].useName, 
			                  chatRectList[0].talkTime,
			                  chatDateTime.ToString("M/d") + " (" + TimerManager.instance.GetWeekStr(chatDateTime) + ")");
		chatRectList.Insert(0, ReceiveChat); // 把聊天訊息增加進List

	}
	
	// 將聊天狂貼上忠自訂聊天框
	private void AddChatToList(MyChatMsgSave chat, bool istop = false)
	{
		DateTime chatDateTime = TimerManager.instance.transDateTime(chat.talkTime, LoginConfig.localTimeZone);
		if(istop)
		{
			// Prepending needs a non-empty list. Inserting the separator and then the chat at 0
			// gives [chat, separator, old head], and the separator's inf.Add runs before the
			// caller's row is added with istop, so inf gets the same order.
			if(TimerManager.instance.CheckDateTimeCrossDay(TimerManager.instance.transDateTime(chatRectList[0].talkTime, LoginConfig.localTimeZone), chatDateTime))
			{
				inf.Add(
					systemMessagePrefab,
					(RectTransform rect) =>
					{
						rect.GetComponent<ChatSystemMessage>().ChangeContent(chatDateTime.ToString("M/d") + " (" + TimerManager.instance.GetWeekStr(chatDateTime) + ")");
						rect.transform.localScale = Vector3.one;
					},istop);

				MyChatMsgSave ReceiveChat =
					new MyChatMsgSave(null,
					                  chat.useName,
					                  chat.talkTime,
					                  chatDateTime.ToString("M/d") + " (" + TimerManager.instance.GetWeekStr(chatDateTime) + ")");
				chatRectList.Insert(0,ReceiveChat); // 把記錄訊息增加進List
			}
			chatRectList.Insert(0,chat);
			return;
		}
		else
		{
			// The first record or a day change since the last record gets a separator first.
			// Example: last record at 23:50, new one at 00:05 the next day, so the next day's "M/d
			// (weekday)" appears above it.
			if(chatRectList.Count == 0 || TimerManager.instance.CheckDateTimeCrossDay(TimerManager.instance.transDateTime(chatRectList[chatRectList.Count-1].talkTime, LoginConfig.localTimeZone), chatDateTime))
			{
				inf.Add(
					systemMessagePrefab,
					(RectTransform rect) =>
					{
						rect.GetComponent<ChatSystemMessage>().ChangeContent(chatDateTime.ToString("M/d") + " (" + TimerManager.instance.GetWeekStr(chatDateTime) + ")");
						rect.transform.localScale = Vector3.one;
					},istop);

				MyChatMsgSave ReceiveChat =
					new MyChatMsgSave(null,
					                  chat.useName,
					                  chat.talkTime,
					                  chatDateTime.ToString("M/d") + " (" + TimerManager.instance.GetWeekStr(chatDateTime) + ")");
				chatRectList.Add(ReceiveChat); // 把記錄訊息增加進List
			}

			chatRectList.Add(chat);
		}
	}

	// 訊息達到上限則刪除最舊一則
	private void CheckChatCount()
	{
		while(chatRectList.Count >= maxChatCount)
		{
			inf.Remove(0);
			chatRectList.RemoveAt(0);
		}
	}

	private void InstantiateSystemMessage(string MsgContent)
	{
	}

	/// <summary>
	/// The record goes in first, possibly with a separator, then the system row is queued with the
	/// text shown unchanged.
	/// </summary>
	private void AddSystemMessage(string MsgContent, string m_channel_name, long m_nowtime, bool isTop = false)
	{	

		MyChatMsgSave ReceiveChat = 
			new MyChatMsgSave(null,
			                  m_channel_name,
			                  m_nowtime,
			                  MsgContent);
		AddChatToList(ReceiveChat); // 把聊天訊息增加進List
		inf.Add(
			systemMessagePrefab,
			(RectTransform rect) =>
		{
			rect.GetComponent<ChatSystemMessage>().ChangeContent(MsgContent);
			rect.transform.localScale = Vector3.one;
		});
	}

	/// <summary>
	/// Hides every page, then shows the requested one; REDMONEY expects m_RedMoneyPage, which Awake
	/// sets only for group rooms.
	/// </summary>
	void ShowInputContainerPage(ChatRoomInputPage pageType)
	{
		m_EmoticonPanel.SetActive(false);
		StickerImageContainer.SetActive(false);
		if(m_RedMoneyPage != null)
			m_RedMoneyPage.SetActive(false);
		switch(pageType)
		{
		case ChatRoomInputPage.EMOTICON:
			m_EmoticonPanel.SetActive(true);
			break;

		case ChatRoomInputPage.REDMONEY:
			m_RedMoneyPage.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Calling this only ever closes the drawer, because it toggles only when the drawer is open.
	/// </summary>
	public void CheckEmotionContainer()
	{
		if(m_isInputContainerShow)
		{
			InputContainerShowSwitch();
		}
	}



	/// <summary>
	/// Opening moves to (0,365) in landscape or (2,-190) in portrait. Closing moves to zero or
	/// (2,-558) and also closes the sticker preview. The flag flips before a 0.2 s linear DOTween
	/// move.
	/// </summary>
	void InputContainerShowSwitch()
	{
		// 滑出`滑入
		Vector3 toPos = new Vector3();
		if(m_ChatWindow.IsTurnLandScape())
		{
			toPos = new Vector3(0, 365);
		}
		else
		{
			toPos = new Vector3(2, -190);
		}
		
		if(m_isInputContainerShow)
		{
			if(m_ChatWindow.IsTurnLandScape())
			{
				toPos = Vector3.zero;
			}
			else
			{
				toPos = new Vector3(2, -558);
			}
			m_ChatWindow.ClosePreview(null);
		}
		else
		{
			// Opening always starts on the emoticon page.
			ShowInputContainerPage(ChatRoomInputPage.EMOTICON);
		}
		m_isInputContainerShow = !m_isInputContainerShow;
		Tween t = m_InputContainer.transform.DOLocalMove(toPos, 0.2f);
		t.SetEase(Ease.Linear);
		CloseChannelList(null);
	}

	void EmoticonPageClick(GameObject obj)
	{
		if(StickerImageContainer.activeInHierarchy)
		{
			StickerImageContainer.SetActive(false);
		}
		ShowInputContainerPage(ChatRoomInputPage.EMOTICON);
	}

	/// <summary>
	/// Players below level 50 are refused, and so is any private room; only then does the red-money
	/// page open.
	/// </summary>
	void RedMoneyPageClick(GameObject obj)
	{
		MessageBoxUI messageBoxUI = UIManager.instance.GetUI<MessageBoxUI>();
		if(User.instance.userData.Level < 50)
		{
			messageBoxUI.ShowSystemWindow(StringTable_AMFConfig.instance.GetString(6010304), MessageBoxType.BOX_OK, null, null, null, null, false);
			return;
		}
		
		if(m_ChatRoomType == ChatRoomType.PRIVATE)
		{
			messageBoxUI.ShowSystemWindow(StringTable_AMFConfig.instance.GetString(6010305), MessageBoxType.BOX_OK, null, null, null, null, false);
			return;
		}
		ShowInputContainerPage(ChatRoomInputPage.REDMONEY);
	}

	/// <summary>
	/// Toggles the bag-count list and closes the amount list so only one is open.
	/// </summary>
	void RedMoneyCountClick(GameObject obj)
	{
		m_RedMoneyCountRect.SetActive(!m_RedMoneyCountRect.activeSelf);
		m_RedMoneyTotalRect.SetActive(false);
	}

	/// <summary>
	/// The bag count comes from the option's Text label. Each amount option is then relabelled to
	/// its name times the count, e.g. an option named 100 with count 5 shows "500". Non-numeric
	/// text or names make Convert.ToInt32 throw.
	/// </summary>
	void RedMoneyCountNumClick(GameObject obj)
	{
		m_RedMoneyCount = Convert.ToInt32(obj.GetComponent<Text>().text);
		m_RedMoneyCountText.text = string.Format(StringTable_AMFConfig.instance.GetString(6010306), obj.GetComponent<Text>().text);

		m_RedMoneyCountRect.SetActive(false);

		GameObject iTotalObj = m_RedMoneyTotalRect.transform.Find("Panel").gameObject;
		for(int i = 0; i < iTotalObj.transform.childCount; ++i) 
		{
			GameObject obj2 = iTotalObj.transform.GetChild(i).gameObject;
			obj2.GetComponent<Text>().text = (Convert.ToInt32(obj2.name) * m_RedMoneyCount).ToString();
			// If an amount was already picked, the total shown is recomputed for the new count.
			if(m_RedMoneyPerBag != 0)
				m_RedMoneyTotalText.text = (m_RedMoneyPerBag * m_RedMoneyCount).ToString();
		}
	}

	void RedMoneyTotalClick(GameObject obj)
	{
		// A bag count must be picked first, because amount labels depend on it.
		if(m_RedMoneyCount == 0)
		{
			MessageBoxUI messageBoxUI = UIManager.instance.GetUI<MessageBoxUI>();
			messageBoxUI.ShowSystemWindow(StringTable_AMFConfig.instance.GetString(1901049), MessageBoxType.BOX_OK, null, null, null, null, false);
			return;
		}
		m_RedMoneyTotalRect.SetActive(!m_RedMoneyTotalRect.activeSelf);
		m_RedMoneyCountRect.SetActive(false);
	}

	/// <summary>
	/// The per-bag amount comes from the option's name, not its scaled label; the total shown is
	/// amount times count, e.g. 100 × 5 = 500.
	/// </summary>
	void RedMoneyTotalNumClick(GameObject obj)
	{
		m_RedMoneyPerBag = Convert.ToInt32(obj.name);
		m_RedMoneyTotalText.text = (m_RedMoneyPerBag * m_RedMoneyCount).ToString();
		m_RedMoneyTotalRect.SetActive(false);
	}

	/// <summary>
	/// Checks in order: not during a bet, count chosen, amount chosen, bank password set; only then
	/// is the password box shown.
	/// </summary>
	void RedMoneySendClick(GameObject obj)
	{
		MessageBoxUI messageBoxUI = UIManager.instance.GetUI<MessageBoxUI>();
		if(GameManager.instance.IsPlayingInBetState())
		{
			messageBoxUI.ShowSystemWindow(StringTable_AMFConfig.instance.GetString(1901048), MessageBoxType.BOX_OK, null, null, null, null, false);
			return;
		}
		if(m_RedMoneyCount == 0)
		{
			messageBoxUI.ShowSystemWindow(StringTable_AMFConfig.instance.GetString(1901049), MessageBoxType.BOX_OK, null, null, null, null, false);
			return;
		}
		if(m_RedMoneyPerBag == 0)
		{
			messageBoxUI.ShowSystemWindow(StringTable_AMFConfig.instance.GetString(1901050), MessageBoxType.BOX_OK, null, null, null, null, false);
			return;
		}
		if(!LoginConfig.IsSetPassword)
		{
			messageBoxUI.ShowSystemWindow(StringTable_AMFConfig.instance.GetString(1901051), MessageBoxType.BOX_OK, null, null, null, null, false);
			return;
		}
		m_BankPasswordObj.SetActive(true);
	}


	/// <summary>
	/// An empty password leaves the box open. Otherwise a HonboBuildRequest with count, per-bag
	/// amount, current group id and password is sent with no response handler, and the box is
	/// closed and cleared.
	/// </summary>
	void RedMoneySendBankPassword(GameObject obj)
	{
		if(m_BankPasswordInput.text != string.Empty)
		{
			MessageHandler.instance.send(MessageTypeID.C_BUILDHONBOGIFT_REQUEST, new HonboBuildRequest(m_RedMoneyCount, m_RedMoneyPerBag, User.instance.chatRoomData.Groups_id_now, m_BankPasswordInput.text),null ,false,
			                             ModuleIDType.HONBO,
			                             TimeoutState.TIMEOUT_NONE,
			                             0f);
			m_BankPasswordObj.SetActive(false);
			m_BankPasswordInput.text = string.Empty;
		}
	}

	void BankPasswordClose(GameObject go)
	{
		if(m_BankPasswordObj)
			m_BankPasswordObj.SetActive(false);
	}

	//--------------------
	// Emoticon
	//--------------------

	IEnumerator InitAllEmoticon()
	{
		
		if(EmoticonDB.Instance != null)
		{
			foreach (EmoticonImage item in EmoticonDB.Instance.emotions)
			{
				if(item != null)
				{
					var ei = Instantiate<EmoticonImage>(item);
					yield return ei;
					
					if(ei){
						ei.name = ei.name.Replace("(Clone)", string.Empty);
						ei.rectTransform.SetParent(m_EmoticonPanel.transform, false);
						ei.AddClickListener(OnClickEmoticonImage);
					}
				}
			}
		}
		
	}

	/// <summary>
	/// Input already at characterLimit ignores the click; otherwise the "{name}" symbol is
	/// appended.
	/// </summary>
	void OnClickEmoticonImage(EmoticonImage ei)
	{	if (m_Input.text.Length >= m_Input.characterLimit) {		
			return;		
		}
		if(ei != null && ei.name != null)
		{
			InputEmoticonSymbol("{" + ei.name + "}");
		}
	}

	/// <summary>
	/// Appends at the end, not at the caret, and moves the caret to the end without selecting.
	/// </summary>
	void InputEmoticonSymbol(string symbol)
	{
		if(string.IsNullOrEmpty(symbol))
			return;

		m_Input.text += symbol;
		m_Input.MoveTextEnd(false);
	}

	public ChatPlayerData MyData {
		get {
			return myData;
		}
	}

	/// <summary>
	/// Hidden by ShowInputContainerPage and EmoticonPageClick whenever a page switches.
	/// </summary>
	public GameObject StickerImageContainer;
	public  StickerManager stickermanager;

	public float textheight = 0;
	public float textwidth =0;

	/// <summary>
	/// Sets the placeholder to string 30104 or 1901052 and enables or disables input, emoticon and
	/// send controls together.
	/// </summary>
	public void GroupsChatEnabled(bool enabled)
	{
		if(enabled)
		{
			m_Input.transform.Find("Placeholder").GetComponent<Text>().text = StringTable_AMFConfig.instance.GetString(30104);
		}
		else
		{
			m_Input.transform.Find("Placeholder").GetComponent<Text>().text = StringTable_AMFConfig.instance.GetString(1901052);
		}
		m_Input.interactable = enabled;
		m_EmoticonBtn.interactable = enabled;
		m_SendChatBtn.interactable = enabled;
	}

	/// <summary>
	/// The flag is inverted: a blacklisted friend shows string 1901053 and disables all three
	/// controls.
	/// </summary>
	public void PrivateChatEnabled(bool isBlackFriend)
	{
		if(isBlackFriend)
		{
			m_Input.transform.Find("Placeholder").GetComponent<Text>().text = StringTable_AMFConfig.instance.GetString(1901053);
		}
		else
		{
			m_Input.transform.Find("Placeholder").GetComponent<Text>().text = StringTable_AMFConfig.instance.GetString(30104);
		}
		m_Input.interactable = !isBlackFriend;
		m_EmoticonBtn.interactable = !isBlackFriend;
		m_SendChatBtn.interactable = !isBlackFriend;
	}
}

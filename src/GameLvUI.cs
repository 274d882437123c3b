/*
 * Hall-selection screen on the last layer, with three level buttons and matching info panels that
 * show entry requirements. init finds the buttons and panels by child name, wires all three
 * buttons to ClickLvCB and fills the panels from the MGDH config. showUI stores the caller's hall
 * callback and, for MGDH, renames the buttons to the configured game-type names. ClickLvCB then
 * reads the clicked button's name as the game type, checks the entry conditions and, on success,
 * records the type, hides the screen and passes the type to the callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class GameLvUI : UIBase
{
	public GameLvUI () : base(Layer.Last)
	{

	}

	private GameObject m_gBtnLv1;//初級場按鈕
	private GameObject m_gBtnLv2;//中級場按鈕
	private GameObject m_gBtnLv3;//高級場按鈕

	private GameObject m_gInfoLv1;//初級場解鎖訊息
	private GameObject m_gInfoLv2;//中級場解鎖訊息
	private GameObject m_gInfoLv3;//高級場解鎖訊息

	private Button m_btnLv1;
	private Button m_btnLv2;
	private Button m_btnLv3;

	private string m_sBtnPress1 = "BtnPress1";
	private string m_sBtnPress2 = "BtnPress2";
	private string m_sBtnPress3 = "BtnPress3";

	private const string m_sMGDHModuleID = "mgdhmodule";
	private const string m_sPropertyNum = "PropertyNum";
	private const string m_sBatNum = "BatNum";

	/* Module Name */
	private const string sLv1 = "Lv1";
	private const string sLv2 = "Lv2";
	private const string sLv3 = "Lv3";

	private const string sLv1Info = "Lv1Info";
	private const string sLv2Info = "Lv2Info";
	private const string sLv3Info = "Lv3Info";

	#region LobbyUIManger
	public enum LastModuleType
	{
		LOBBY,
		GAME,
		RETURN
	}
	private LastModuleType m_LastModule;
	public LastModuleType LastModule {
		get {
			return m_LastModule;
		}
		set {
			m_LastModule = value;
		}
	}
	#endregion

	/// <summary>
	/// The prefab must contain children named Lv1 to Lv3 and Lv1Info to Lv3Info. ConditionInfoSet
	/// runs last because it writes into the info panels found here.
	/// </summary>
	public override void init ()
	{
		m_gBtnLv1 = UIGameObject.transform.Find(sLv1).gameObject;
		m_gBtnLv2 = UIGameObject.transform.Find(sLv2).gameObject;
		m_gBtnLv3 = UIGameObject.transform.Find(sLv3).gameObject;

		m_gInfoLv1 = UIGameObject.transform.Find(sLv1Info).gameObject;
		m_gInfoLv2 = UIGameObject.transform.Find(sLv2Info).gameObject;
		m_gInfoLv3 = UIGameObject.transform.Find(sLv3Info).gameObject;

		SetButton (m_gBtnLv1, out m_btnLv1, ClickLvCB, EffectSound.UI_Pick);
		SetButton (m_gBtnLv2, out m_btnLv2, ClickLvCB, EffectSound.UI_Pick);
		SetButton (m_gBtnLv3, out m_btnLv3, ClickLvCB, EffectSound.UI_Pick);

		ConditionInfoSet();
	}

	private System.Action<string> selectHall;

	public override void showUI(params object[] args)
	{
		// args[0] must be an Action<string>; SelectHall later hands it the chosen game type.
		selectHall = (System.Action<string>)args[0];
		base.showUI ();
		// The music changes only when the list track is not already playing, so reopening the
		// screen does not restart it.
		if (!AudioManager.instance.IsPlaying("BGM_MGDH_List"))
		{
			AudioManager.instance.BGM_Change(BGM.BGM_MGDH_List, .6f);
		}
		List<string> gameType = new List<string>();
		switch (User.instance.GameName)
        {
            case "MGDH":
                gameType = MGDH_Utility.AMFConfig.GameTypeList;
                // The renaming matters because ClickLvCB treats the button's GameObject name as
                // the game type. The list must hold at least GameType.COUNT entries, and a null
                // entry keeps the button's previous name.
                for (int i = 0; i < (int)MGDH.GameType.COUNT; i++)
                {
                    if (gameType[i] != null)
                    {
                        if (i == (int)MGDH.GameType.FREE)
                        {
                            m_gBtnLv1.name = gameType[i];
                        }
                        else if (i == (int)MGDH.GameType.NORMAL)
                        {
                            m_gBtnLv2.name = gameType[i];
                        }
                        else if (i == (int)MGDH.GameType.RICE)
                        {
                            m_gBtnLv3.name = gameType[i];
                        }
                    }
                }
                break;
        }
		
	}

	/// <summary>
	/// After a successful error-code check, the keep-seat list is replaced with the server's list.
	/// Clearing the old list first also empties it for anything else holding that same list.
	/// </summary>
	void Receive_OFFLINEKEEPDATA (object obj)
	{
		SPlayerCheckOfflineKeepDataResponse tmpData = obj as SPlayerCheckOfflineKeepDataResponse;
		if (MessageErrorCodeManager.instance.CheckReturnSucess (tmpData.getErrorCode ().ToString (), MessageBoxPos.Msg))
		{
			List<SimpleKeepData> temp = tmpData.getData ();
            if(User.instance.seatData.KeepSeatList != null)
            {
                User.instance.seatData.KeepSeatList.Clear();

            }
            User.instance.seatData.KeepSeatList = tmpData.getData();
		}
	}

	/// <summary>
	/// 監聽接收訊息事件
	/// </summary>
	/// <param name="evt"></param>
	public override bool HandleEvent (GameEventArgs evt)
	{
		return true;
	}

	/// <summary>
	/// Shows the waiting overlay, loads RegisterUI asynchronously and removes the overlay in the
	/// load callback.
	/// </summary>
	void OpenRegisterUI (object obj)
	{
		UIManager.instance.SetWaitingUIshow (true, 9000165);
		UIManager.instance.AsyShowUI<RegisterUI> (delegate(UIBase a) {
			UIManager.instance.SetWaitingUIshow (false);
		}, false);
	}

	/// <summary>
	/// CallBack，點擊遊戲廳按鈕
	/// </summary>
	/// <param name="obj"></param>
	void ClickLvCB (object obj)
	{
		string _gameType = ((GameObject)obj).name;
		
		Debuger.Log ("ClickLvCB():玩家選擇[" + _gameType + "]館別!!");
		// Not enough money hands off to the main stage's register flow, and a non-formal member
		// gets an OK box. In both cases the hall is not entered.
		if(CommonFunc.CheckIntoGameCondition (_gameType) == CommonFunc.HallConditionType.MONEY_IS_NOT_ENOUGH)
        {
            MainStageUI mainStage = UIManager.instance.GetUI<MainStageUI>();
            mainStage.IfNoMoney_Call_RegisterUI(null);

            return;
		}
		else if (CommonFunc.CheckIntoGameCondition (_gameType) == CommonFunc.HallConditionType.IS_NOT_FORMAL_MEMBER)
		{
			string _msgText = StringTable_AMFConfig.instance.GetString (50028);
			UIManager.instance.ShowUI<MessageBoxUI> ();
			MessageBoxUI messageBoxUI = UIManager.instance.GetUI<MessageBoxUI> ();
			messageBoxUI.ShowLobbyWindow (_msgText, MessageBoxType.BOX_OK, ClickMsgBoxOK, null, null, null, false);

			return;
		}

		// GameType is stored before the screen hides and the callback runs, so User already holds
		// the chosen type when SelectHall fires.
		User.instance.GameType = _gameType;

		hideUI ();

		SelectHall (_gameType);
	}

	void ClickMsgBoxOK (object obj)
	{
		UIManager.instance.HideUI<MessageBoxUI> ();
	}

	void SelectHall (string hall)
	{
		if (selectHall != null)
			selectHall (hall);
	}

	private void ConditionInfoSet()
	{
		// The credit shown for each hall is the default bet times the minimum bet limit. For
		// example, a default bet of 100 with a limit of 20 shows 2000. The property text shows the
		// hall's entry money.
		int _leftCreditLimit_LV1 = MGDH_Utility.AMFConfig.Free.defBetMoney * MGDH_Utility.AMFConfig.Free.minBetLimit;
		int _leftCreditLimit_LV2 = MGDH_Utility.AMFConfig.Normal.defBetMoney * MGDH_Utility.AMFConfig.Normal.minBetLimit;
		int _leftCreditLimit_LV3 = MGDH_Utility.AMFConfig.Rich.defBetMoney * MGDH_Utility.AMFConfig.Rich.minBetLimit;

		m_gInfoLv1.transform.Find (m_sBatNum).GetComponent<Text> ().text = _leftCreditLimit_LV1.ToString();
		m_gInfoLv2.transform.Find (m_sBatNum).GetComponent<Text> ().text = _leftCreditLimit_LV2.ToString();
		m_gInfoLv3.transform.Find (m_sBatNum).GetComponent<Text> ().text = _leftCreditLimit_LV3.ToString();

		m_gInfoLv1.transform.Find (m_sPropertyNum).GetComponent<Text> ().text = MGDH_Utility.AMFConfig.Free.inHallMoney.ToString();
		m_gInfoLv2.transform.Find (m_sPropertyNum).GetComponent<Text> ().text = MGDH_Utility.AMFConfig.Normal.inHallMoney.ToString();
		m_gInfoLv3.transform.Find (m_sPropertyNum).GetComponent<Text> ().text = MGDH_Utility.AMFConfig.Rich.inHallMoney.ToString();
	}
}

/*
 * Popup that shows the summary of one offline spin session and closes on a tap on its close button
 * or its mask. init fills the fixed labels from the string table and wires both close targets
 * once. showUI then fills the value fields from a positional argument array, and Update keeps the
 * popup drawn above its siblings.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class OfflineSpinResultUI : UIBase
{
	public OfflineSpinResultUI () : base(Layer.Third) { }

	

	public static void Show(params object[] args)
	{
		UIManager.instance.ShowUI<OfflineSpinResultUI>(args);
	}

	public override void init()
	{
		base.init();
		GetUIComponent<Text> ("Frame/Title").text = StringTable_AMFConfig.instance.GetString(1904001);
		GetUIComponent<Text>("Frame/BG_White/Game_Name_Title/Text").text = StringTable_AMFConfig.instance.GetString(1904002);
		GetUIComponent<Text>("Frame/BG_White/Machine_ID_Title/Text").text = StringTable_AMFConfig.instance.GetString(1904003);
		GetUIComponent<Text>("Frame/BG_White/Start_Time_Title/Text").text = StringTable_AMFConfig.instance.GetString(1904004);
		GetUIComponent<Text>("Frame/BG_White/End_Time_Title/Text").text = StringTable_AMFConfig.instance.GetString(1904005);
		GetUIComponent<Text>("Frame/BG_White/Game_Round_Title/Text").text = StringTable_AMFConfig.instance.GetString(1904006);
		GetUIComponent<Text>("Frame/BG_White/Bet_Money_Title/Text").text = StringTable_AMFConfig.instance.GetString(1904007);
		GetUIComponent<Text>("Frame/BG_White/End_Reason_Title/Text").text = StringTable_AMFConfig.instance.GetString(1904011);
		GetUIComponent<Text>("Frame/BG_White/Start_Coin_Title/Text").text = StringTable_AMFConfig.instance.GetString(1904012);
		GetUIComponent<Text>("Frame/BG_White/Best_Score_Title/Text").text = StringTable_AMFConfig.instance.GetString(1904013);
		GetUIComponent<Text>("Frame/BG_White/Sum_Result_Title/Text").text = StringTable_AMFConfig.instance.GetString(1904014);
		GetUIComponent<Text>("Frame/BG_White/Own_Coin_Title/Text").text = StringTable_AMFConfig.instance.GetString(1904015);

		// One shared handler, so the close button and the mask behave the same.
		Action<BaseEventData> f = delegate (BaseEventData baseEventData) {
			hideUI();
		};

		Transform t1 = UIGameObject.transform.Find("Frame/Btn_Close");
		EventListener.Get(t1).Add(f, EventTriggerType.PointerClick);

		Transform t2 = UIGameObject.transform.Find("Mask");
		EventListener.Get(t2).Add(f, EventTriggerType.PointerClick);
	}

	public override void Update(float dt)
	{
		// Moved to last sibling every frame so later siblings cannot cover it.
		UIGameObject.transform.SetAsLastSibling ();
	}

	/// <summary>
	/// Expects at least 13 args: strings at 0-5, 7 and 9-12, a bool at 6 and an int string-table id
	/// at 8. Any other type fails at the cast.
	/// </summary>
	public override void showUI(params object[] args)
	{
		base.showUI();

		Text t = null;
		t = GetUIComponent<Text>("Frame/BG_White/Game_Name_Value/Text");
		// args[0] is a key that BasicSetting turns into the shown game name.
		t.text = BasicSetting_AMFConfig.instance.GetGameName((string)args[0]);
		t = GetUIComponent<Text>("Frame/BG_White/Machine_ID_Value/Text");    
		t.text = (string)args [1];
		t = GetUIComponent<Text>("Frame/BG_White/Start_Time_Value/Text");
		t.text = (string)args[2];                
		t = GetUIComponent<Text>("Frame/BG_White/End_Time_Value/Text");
		t.text = (string)args[3];
		t = GetUIComponent<Text>("Frame/BG_White/Game_Round_Value/Text");
		t.text = (string)args[4];
		t = GetUIComponent<Text>("Frame/BG_White/Bet_Money_Value/Text");
		t.text = (string)args[5];                

		// 綁定關鍵遊戲狀態，是否以BG的方式進行遊戲
		t = GetUIComponent<Text>("Frame/BG_White/Bonus_Game_Title/Text");
		// True picks string 1904009 for the title; false picks 1904008.
		string boundType = (bool)args[6] ? StringTable_AMFConfig.instance.GetString (1904009) : StringTable_AMFConfig.instance.GetString (1904008);
		t.text = boundType;

		t = GetUIComponent<Text>("Frame/BG_White/Bonus_Game_Value/Text");
		// args[7] fills the placeholder in format string 1904010.
		t.text = string.Format(StringTable_AMFConfig.instance.GetString (1904010), (string)args[7]);
		t = GetUIComponent<Text>("Frame/BG_White/End_Reason_Value/Text");
		t.text = StringTable_AMFConfig.instance.GetString((int)args[8]);
		t = GetUIComponent<Text>("Frame/BG_White/Start_Coin_Value/Text");
		t.text = (string)args[9];
		t = GetUIComponent<Text>("Frame/BG_White/Best_Score_Value/Text");
		t.text = (string)args[10];
		t = GetUIComponent<Text>("Frame/BG_White/Sum_Result_Value/Text");
		// Any value starting with "-" is red; all others, zero included, are cyan.
		t.text = ((string)args[11]).StartsWith("-") ? 
			"<color=#ff0000>" + (string)args[11] + "</color>" :
			"<color=#00fffc>" + (string)args[11] + "</color>";
		t = GetUIComponent<Text>("Frame/BG_White/Own_Coin_Value/Text");
		t.text = (string)args[12];
	}

	public override bool HandleEvent(GameEventArgs evt)
	{
		return true;
	}
}

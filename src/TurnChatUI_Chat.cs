/*
 * Switches the chat window between landscape and portrait layouts by moving and resizing a fixed
 * set of child UI objects. Init looks up each object by its hierarchy path and records its current
 * local position or RectTransform size as the landscape value. SetTurnType then either writes
 * those recorded values back or writes hard-coded portrait values, so Init must run before
 * SetTurnType, because every layout method dereferences the cached objects. After each switch, the
 * ChatRoomUI component on the "ChatRoomUI" child is told to refresh. The sticker panels are laid
 * out through two static helpers that other code can also call on its own objects.
 */
using UnityEngine;

public class TurnChatUI_Chat : TurnChatUI {


	/// ////////////////////////////////////////
	/// 直向參數
	/// ////////////////////////////////////////

	static Vector3 m_stickercontainer_Pos_Ori = new Vector3();
	/// <summary>
	/// These sticker fields are static, so every instance shares them. The _Ori values are
	/// overwritten by whichever instance runs Init last, and they stay zero vectors until some
	/// instance has run Init.
	/// </summary>
	static Vector3 m_stickercontainer_Pos_Por = new Vector3(278, -529, 0);
	static Vector3 m_stickercontainer_Size_Ori = new Vector3();
	static Vector3 m_stickercontainer_Size_Por = new Vector3(720, 290 , 0);



	/// <summary>
	/// The theme list and sticker container are looked up under the input container, so these
	/// positions are local to that container's space.
	/// </summary>
	static Vector3 m_stickerthemelist_Pos_Ori = new Vector3();
	static Vector3 m_stickerthemelist_Pos_Por = new Vector3(-30, -714, 0);
	static Vector3 m_stickerthemelist_Size_Ori = new Vector3();
	static Vector3 m_stickerthemelist_Size_Por = new Vector3(102, 82, 0);

	/// ///////////////////////////////////////////
	/// 共用參數
	/// ///////////////////////////////////////////


	GameObject m_MemberListBtn;

	GameObject m_NowChannel;

	GameObject m_ChannelList;
	/// <summary>
	/// Init fills each _Ori field from the scene and Set_Landscape restores it. Each _Por field is
	/// a fixed portrait value in local units that Set_Portrait applies as is.
	/// </summary>
	Vector3 m_MemberListBtn_Pos_Ori = new Vector3();
	Vector3 m_MemberListBtn_Pos_Por = new Vector3(-732, 276 , 0);
	Vector3 m_NowChannel_Pos_Ori = new Vector3();
	Vector3 m_NowChannel_Pos_Por = new Vector3(-1266, 276 , 0);
	Vector3 m_ChannelList_Pos_Ori = new Vector3();
	Vector3 m_ChannelList_Pos_Por = new Vector3(14.5f, 241, 0);

	GameObject m_ChatRoomLayout;
	GameObject m_ChatRoomPanel;
	GameObject m_OfficialRedMoneyTips;
	/// <summary>
	/// Size fields hold RectTransform.sizeDelta, not an absolute size, so what a value does depends
	/// on each object's anchors.
	/// </summary>
	Vector2 m_ChatRoomLayout_Size_Ori = new Vector2();
	Vector2 m_ChatRoomLayout_Size_Por = new Vector2(720, 1062);
	Vector2 m_ChatRoomPanel_Size_Ori = new Vector2();
	Vector2 m_ChatRoomPanel_Size_Por = new Vector2(720, 30);
	Vector2 m_OfficialRedMoneyTips_Size_Ori = new Vector2();
	Vector2 m_OfficialRedMoneyTips_Size_Por = new Vector2(720, 100);


	GameObject m_InputContainer;
	GameObject m_InputContainerBG1;
	GameObject m_InputContainerBG2;
	GameObject m_InputContainerBG3;
	GameObject m_InputContainerBG4;
	GameObject m_EmoticonBtn_Down;
	GameObject m_talk_Background;
	GameObject m_EmoticonBtn;
	GameObject m_AllEmoticonContainer;
	GameObject m_NewChatTips;
	GameObject m_place_holder;
	GameObject m_stickerthemelist;
	GameObject m_stickercontainer;



	Vector3 m_InputContainer_Pos_Ori = new Vector3();
	Vector3 m_InputContainer_Pos_Por = new Vector3(2 , -558, 0);
	Vector2 m_InputContainerBG1_Size_Ori = new Vector2();
	Vector2 m_InputContainerBG1_Size_Por = new Vector2(720 , 290);
	Vector2 m_InputContainerBG2_Size_Ori = new Vector2();
	Vector2 m_InputContainerBG2_Size_Por = new Vector2(720, 93);
	Vector2 m_InputContainerBG4_Size_Ori = new Vector2();
	Vector2 m_InputContainerBG4_Size_Por = new Vector2(498, 85);
	/// <summary>
	/// Several fields below are declared Vector3 but built from Vector2, and the implicit
	/// conversion sets z to 0. When such a size is written back to sizeDelta, the z component is
	/// dropped.
	/// </summary>
	Vector3 m_EmoticonBtn_Down_Pos_Ori = new Vector2();
	Vector3 m_EmoticonBtn_Down_Pos_Por = new Vector2(-27, -715);
	Vector3 m_talk_Background_Size_Ori = new Vector2();
	Vector3 m_talk_Background_Size_Por = new Vector2(504, 55);
	Vector3 m_place_holder_Size_Ori = new Vector2();
	Vector3 m_place_holder_Size_Por = new Vector2(484, 90);
	Vector3 m_EmoticonBtn_Pos_Ori = new Vector2();
	Vector3 m_EmoticonBtn_Pos_Por = new Vector2(-27, -345);
	Vector3 m_AllEmoticonContainer_Pos_Ori = new Vector2();
	Vector3 m_AllEmoticonContainer_Pos_Por = new Vector2(-72, -664);
	Vector2 m_NewChatTips_Size_Ori = new Vector2();
	Vector2 m_NewChatTips_Size_Por = new Vector2(720, 80);


	float currentbarvalue;

	/// <summary>
	/// Guards Init so the hierarchy lookups and the capture of landscape values happen only once.
	/// Later calls return without re-reading the current layout.
	/// </summary>
	bool m_isInit;
	/// <summary>
	/// Each Find path is relative to this object's transform. A missing path makes Find return null
	/// and the following .gameObject access throws. m_isInit is already true at that point, so
	/// calling Init again will not repeat the lookups.
	/// </summary>
	public override void Init()
	{
		if (!m_isInit) {
			m_isInit = true;
			m_MemberListBtn = transform.Find("MemberListBtn").gameObject;
			m_NowChannel = transform.Find("NowChannel").gameObject;
			m_ChannelList = transform.Find("ChatRoomUI/ChannelList").gameObject;

			m_ChatRoomLayout = transform.Find("ChatRoomUI/ChatContainer/ChatRoomLayout").gameObject;
			m_ChatRoomPanel = m_ChatRoomLayout.transform.Find("ChatRoomPanel").gameObject;
			m_OfficialRedMoneyTips = m_ChatRoomLayout.transform.Find("OfficialRedMoneyTips").gameObject;

			m_InputContainer = transform.Find("ChatRoomUI/InputContainer").gameObject;
			m_InputContainerBG1 = m_InputContainer.transform.Find("Background/bg1").gameObject;
			m_InputContainerBG2 = m_InputContainer.transform.Find("Background/bg2").gameObject;
			m_InputContainerBG4 = m_InputContainer.transform.Find("Background/bg4").gameObject;
			m_EmoticonBtn_Down = m_InputContainer.transform.Find("StickerThemeList/Scroll View/Viewport/StickerThemeListContent/EmoticonBtn_Down").gameObject;
			m_talk_Background = m_InputContainer.transform.Find("talk_Background").gameObject;
			m_EmoticonBtn = m_InputContainer.transform.Find("EmoticonBtn").gameObject;
			m_AllEmoticonContainer = m_InputContainer.transform.Find("AllEmoticonContainer").gameObject;
			m_stickerthemelist = m_InputContainer.transform.Find("StickerThemeList").gameObject;
			m_stickercontainer = m_InputContainer.transform.Find("StickerImageContainer").gameObject;
			m_NewChatTips = m_ChatRoomLayout.transform.Find("NewChatTips").gameObject;
			m_place_holder = m_talk_Background.transform.Find("InputField/Placeholder").gameObject;

			// The values read here become the landscape layout. Init therefore has to run while
			// the objects still have their authored positions and sizes, before any Set_Portrait
			// call.
			m_MemberListBtn_Pos_Ori = m_MemberListBtn.transform.localPosition;
			m_NowChannel_Pos_Ori = m_NowChannel.transform.localPosition;
			m_ChannelList_Pos_Ori = m_ChannelList.transform.localPosition;

			m_ChatRoomLayout_Size_Ori = m_ChatRoomLayout.GetComponent<RectTransform>().sizeDelta;
			m_ChatRoomPanel_Size_Ori = m_ChatRoomPanel.GetComponent<RectTransform>().sizeDelta;
			m_OfficialRedMoneyTips_Size_Ori = m_OfficialRedMoneyTips.GetComponent<RectTransform>().sizeDelta;


			m_InputContainer_Pos_Ori = m_InputContainer.transform.localPosition;
			m_InputContainerBG1_Size_Ori = m_InputContainerBG1.GetComponent<RectTransform>().sizeDelta;
			m_InputContainerBG2_Size_Ori = m_InputContainerBG2.GetComponent<RectTransform>().sizeDelta;
			m_InputContainerBG4_Size_Ori = m_InputContainerBG4.GetComponent<RectTransform>().sizeDelta;
			m_EmoticonBtn_Down_Pos_Ori = m_EmoticonBtn_Down.transform.localPosition;
			m_talk_Background_Size_Ori = m_talk_Background.GetComponent<RectTransform>().sizeDelta;
			m_EmoticonBtn_Pos_Ori = m_EmoticonBtn.transform.localPosition;
			m_AllEmoticonContainer_Pos_Ori = m_AllEmoticonContainer.transform.localPosition;

			// These assignments write to the static sticker fields, giving StickerSet_Landscape
			// its restore values for every instance.
			m_stickerthemelist_Pos_Ori = m_stickerthemelist.transform.localPosition;
			m_stickerthemelist_Size_Ori = m_stickerthemelist.GetComponent<RectTransform>().sizeDelta;
			m_stickercontainer_Pos_Ori = m_stickercontainer.transform.localPosition;
			m_stickercontainer_Size_Ori = m_stickercontainer.GetComponent<RectTransform>().sizeDelta;

			m_NewChatTips_Size_Ori = m_NewChatTips.GetComponent<RectTransform>().sizeDelta;
			m_place_holder_Size_Ori = m_place_holder.GetComponent<RectTransform>().sizeDelta;
		}
	}
	/// <summary>
	/// Only LANDSCAPE and PORTRAIT are handled; any other MobileTurnType leaves the layout
	/// untouched.
	/// </summary>
	public override void SetTurnType(MobileTurnType type)
	{
		switch (type)
		{
			case MobileTurnType.LANDSCAPE:
				Set_Landscape();
				break;
			case MobileTurnType.PORTRAIT:
				Set_Portrait();
				break;
		}
	}

	/// <summary>
	/// Writes back the same set of objects that Set_Portrait overwrites, so switching back and
	/// forth returns to the layout captured by Init.
	/// </summary>
	void Set_Landscape()
	{
		m_MemberListBtn.transform.localPosition = m_MemberListBtn_Pos_Ori;

		m_NowChannel.transform.localPosition = m_NowChannel_Pos_Ori;

		m_ChannelList.transform.localPosition = m_ChannelList_Pos_Ori;

		m_ChatRoomLayout.GetComponent<RectTransform>().sizeDelta = m_ChatRoomLayout_Size_Ori;
		m_ChatRoomPanel.GetComponent<RectTransform>().sizeDelta = m_ChatRoomPanel_Size_Ori;
		m_OfficialRedMoneyTips.GetComponent<RectTransform>().sizeDelta = m_OfficialRedMoneyTips_Size_Ori;


		m_InputContainer.transform.localPosition = m_InputContainer_Pos_Ori;
			m_InputContainerBG1.GetComponent<RectTransform>().sizeDelta = m_InputContainerBG1_Size_Ori;
			m_InputContainerBG2.GetComponent<RectTransform>().sizeDelta = m_InputContainerBG2_Size_Ori;
		m_InputContainerBG4.GetComponent<RectTransform>().sizeDelta = m_InputContainerBG4_Size_Ori;
		m_EmoticonBtn_Down.transform.localPosition = m_EmoticonBtn_Down_Pos_Ori;
		m_talk_Background.GetComponent<RectTransform>().sizeDelta = m_talk_Background_Size_Ori;
		m_EmoticonBtn.transform.localPosition = m_EmoticonBtn_Pos_Ori;
		m_AllEmoticonContainer.transform.localPosition = m_AllEmoticonContainer_Pos_Ori;
		m_NewChatTips.GetComponent<RectTransform>().sizeDelta = m_NewChatTips_Size_Ori;
		m_place_holder.GetComponent<RectTransform>().sizeDelta = m_place_holder_Size_Ori;
		StickerSet_Landscape(m_stickerthemelist, m_stickercontainer);
		// The refresh runs last so ChatRoomUI works against the already resized layout. The child
		// is looked up by name on every switch rather than cached.
		transform.Find("ChatRoomUI").GetComponent<ChatRoomUI>().RefreshforTurnUI();
	}
	/// <summary>
	/// Example: the input container moves to local position (2, -558, 0) and its bg1 becomes 720 by
	/// 290, the same 720 width as the chat layout (720 by 1062) and the sticker container (720 by
	/// 290 at (278, -529, 0)).
	/// </summary>
	void Set_Portrait()
	{
		m_MemberListBtn.transform.localPosition = m_MemberListBtn_Pos_Por;
		m_NowChannel.transform.localPosition = m_NowChannel_Pos_Por;

		m_ChannelList.transform.localPosition = m_ChannelList_Pos_Por;
		m_ChatRoomLayout.GetComponent<RectTransform>().sizeDelta = m_ChatRoomLayout_Size_Por;
		m_ChatRoomPanel.GetComponent<RectTransform>().sizeDelta = m_ChatRoomPanel_Size_Por;
		m_OfficialRedMoneyTips.GetComponent<RectTransform>().sizeDelta = m_OfficialRedMoneyTips_Size_Por;

		m_InputContainer.transform.localPosition = m_InputContainer_Pos_Por;
		m_InputContainerBG1.GetComponent<RectTransform>().sizeDelta = m_InputContainerBG1_Size_Por;
		m_InputContainerBG2.GetComponent<RectTransform>().sizeDelta = m_InputContainerBG2_Size_Por;
		m_InputContainerBG4.GetComponent<RectTransform>().sizeDelta = m_InputContainerBG4_Size_Por;
		m_EmoticonBtn_Down.transform.localPosition = m_EmoticonBtn_Down_Pos_Por;
		m_talk_Background.GetComponent<RectTransform>().sizeDelta = m_talk_Background_Size_Por;
		m_EmoticonBtn.transform.localPosition = m_EmoticonBtn_Pos_Por;
		m_AllEmoticonContainer.transform.localPosition = m_AllEmoticonContainer_Pos_Por;
		m_NewChatTips.GetComponent<RectTransform>().sizeDelta = m_NewChatTips_Size_Por;
		m_place_holder.GetComponent<RectTransform>().sizeDelta = m_place_holder_Size_Por;

		StickerSet_Portrait(m_stickerthemelist, m_stickercontainer);
		transform.Find("ChatRoomUI").GetComponent<ChatRoomUI>().RefreshforTurnUI();
	}

	/// <summary>
	/// Both arguments must be non-null and carry a RectTransform. It applies the static values
	/// captured by the most recent Init; before any Init has run, those are zero vectors, so both
	/// objects would get a zero local position and zero sizeDelta.
	/// </summary>
	public static void StickerSet_Landscape(GameObject stickerthemelist , GameObject stickercontainer)
	{
		stickerthemelist.transform.localPosition = m_stickerthemelist_Pos_Ori;
		stickerthemelist.GetComponent<RectTransform>().sizeDelta = m_stickerthemelist_Size_Ori;
		stickercontainer.transform.localPosition = m_stickercontainer_Pos_Ori;
		stickercontainer.GetComponent<RectTransform>().sizeDelta = m_stickercontainer_Size_Ori;
	}
	/// <summary>
	/// Uses only the fixed portrait constants, so unlike the landscape helper its result does not
	/// depend on any instance having run Init.
	/// </summary>
	public static void StickerSet_Portrait(GameObject stickerthemelist, GameObject stickercontainer)
	{
		stickerthemelist.transform.localPosition = m_stickerthemelist_Pos_Por;
		stickerthemelist.GetComponent<RectTransform>().sizeDelta = m_stickerthemelist_Size_Por;
		stickercontainer.transform.localPosition = m_stickercontainer_Pos_Por;
		stickercontainer.GetComponent<RectTransform>().sizeDelta = m_stickercontainer_Size_Por;
	}
}

/*
 * Switches the friend list screen between landscape and portrait layouts. Init finds the function
 * bar buttons and the friend list layout and panels by path, and records their current positions
 * and sizes as the landscape values. SetTurnType restores those values or applies fixed portrait
 * ones. Each switch then passes the new orientation to the row objects under four containers, sets
 * Group_Friend.Direction to "HOR" or "VER", and has the ChatWindow's friend group reset its scroll
 * grid sizes. Init must run before SetTurnType.
 */
using UnityEngine;

public class TurnChatUI_FriendList : TurnChatUI {

	/// ////////////////////////////////////////
	/// 橫向參數
	/// ////////////////////////////////////////

	Vector3 m_Back_Pos_Ori = new Vector3();
	/// <summary>
	/// In portrait, SearchPlayer and SearchFriend share the position (-1178, 278, 0), and
	/// SearchBlackFriend sits 5 units to the right at x = -1173.
	/// </summary>
	Vector3 m_Back_Pos_Por = new Vector3(-1273, 275, 0);
	Vector3 m_SearchPlayer_Pos_Ori = new Vector3();
	Vector3 m_SearchPlayer_Pos_Por = new Vector3(-1178, 278, 0);
	Vector3 m_SearchBlackFriend_Pos_Ori = new Vector3();
	Vector3 m_SearchBlackFriend_Pos_Por = new Vector3(-1173, 278, 0);
	Vector2 m_SearchBlackFriend_Size_Ori = new Vector2();
	Vector2 m_SearchBlackFriend_Size_Por = new Vector2(514, 53);
	Vector2 m_FriendListLayout_Size_Ori = new Vector2();
	Vector2 m_FriendListLayout_Size_Por = new Vector2(718, 1156);
	Vector3 m_FriendListLayout_Pos_Ori = new Vector3();
	Vector3 m_FriendListLayout_Pos_Por = new Vector3(-1359, 242, 0);
	Vector2 m_FriendListPanel_Size_Ori = new Vector2();
	Vector2 m_FriendListPanel_Size_Por = new Vector2(718, 0);


	/// ////////////////////////////////////////
	/// 直向參數
	/// ////////////////////////////////////////

	Vector3 m_SearchFriend_Pos_Ori = new Vector3();
	Vector3 m_SearchFriend_Pos_Por = new Vector3(-1178, 278, 0);

	Vector3 m_BlackList_Pos_Ori = new Vector3();
	Vector3 m_BlackList_Pos_Por = new Vector3(-1268, 275, 0);

	Vector3 m_AddFriend_Pos_Ori = new Vector3();
	Vector3 m_AddFriend_Pos_Por = new Vector3(-729, 275, 0);

	Vector2 m_ContainerLayout_Size_Ori = new Vector2();
	Vector2 m_ContainerLayout_Size_Por = new Vector2(718, 1156);

	Vector3 m_ContainerLayout_Pos_Ori = new Vector3();
	/// <summary>
	/// ScrollGrid is a child of FriendList/Layout and gets the same 718 by 1156 portrait size as
	/// its parent. Its portrait position (359, -578, 0) is exactly half that width and minus half
	/// that height: 718 / 2 = 359 and 1156 / 2 = 578.
	/// </summary>
	Vector3 m_ContainerLayout_Pos_Por = new Vector3(359, -578, 0);

	/// ///////////////////////////////////////////
	/// 共用參數
	/// ///////////////////////////////////////////
	GameObject m_Back;
	GameObject m_SearchPlayer;
	GameObject m_SearchBlackFriend;
	GameObject m_FriendListLayout;
	GameObject m_FriendListPanel;
	GameObject m_SearchFriend;
	GameObject m_BlackList;
	GameObject m_AddFriend;
	GameObject m_ContainerLayout;
	GameObject m_ContainerPanel;

	/// ///////////////////////
	/// 三大 ScrollGrid 的 Panel
	/// //////////////////////
	GameObject m_FriendScrollPanel;
	/// <summary>
	/// Content objects of Friend_ScrollGrid and WaitAdd_ScrollGrid inside the list panel.
	/// SetGridTurnType expects every child of them to carry FrameFriend or FrameWaitAddFriend
	/// respectively.
	/// </summary>
	GameObject m_WaitAddScrollPanel;

	/// <summary>
	/// Set before the lookups, so the body of Init runs at most once per instance.
	/// </summary>
	bool m_isInit;
	public override void Init()
	{
		if (!m_isInit)
		{
			m_isInit = true;

			m_Back = transform.Find("FunctionBar/Back").gameObject;
			m_SearchPlayer = transform.Find("FunctionBar/SearchPlayer").gameObject;
			m_SearchBlackFriend = transform.Find("FunctionBar/SearchBlackFriend").gameObject;
			m_FriendListLayout = transform.Find("FriendList/Layout").gameObject;
			m_FriendListPanel = m_FriendListLayout.transform.Find("Panel").gameObject;
			m_SearchFriend = transform.Find("FunctionBar/SearchFriend").gameObject;
			m_BlackList = transform.Find("FunctionBar/BlackList").gameObject;
			m_AddFriend = transform.Find("FunctionBar/AddFriend").gameObject;
			m_ContainerLayout = m_FriendListLayout.transform.Find("ScrollGrid").gameObject;
			m_ContainerPanel = m_ContainerLayout.transform.Find("Viewport/Content").gameObject;

			m_FriendScrollPanel = m_FriendListPanel.transform.Find("Friend_ScrollGrid/Viewport/Content").gameObject;
			m_WaitAddScrollPanel = m_FriendListPanel.transform.Find("WaitAdd_ScrollGrid/Viewport/Content").gameObject;

			// The values recorded here define the landscape layout, so Init must run while the
			// objects are still in their authored state, before any portrait switch.
			m_Back_Pos_Ori = m_Back.transform.localPosition;
			m_SearchPlayer_Pos_Ori = m_SearchPlayer.transform.localPosition;
			m_SearchBlackFriend_Pos_Ori = m_SearchBlackFriend.transform.localPosition;
			m_SearchBlackFriend_Size_Ori = m_SearchBlackFriend.GetComponent<RectTransform>().sizeDelta;

			m_FriendListLayout_Size_Ori = m_FriendListLayout.GetComponent<RectTransform>().sizeDelta;
			m_FriendListLayout_Pos_Ori = m_FriendListLayout.transform.localPosition;
			m_FriendListPanel_Size_Ori = m_FriendListPanel.GetComponent<RectTransform>().sizeDelta;
			
			m_SearchFriend_Pos_Ori = m_SearchFriend.transform.localPosition;
			m_BlackList_Pos_Ori = m_BlackList.transform.localPosition;
			m_AddFriend_Pos_Ori = m_AddFriend.transform.localPosition;
			m_ContainerLayout_Size_Ori = m_ContainerLayout.GetComponent<RectTransform>().sizeDelta;
			m_ContainerLayout_Pos_Ori = m_ContainerLayout.transform.localPosition;
			
		}
	}
	/// <summary>
	/// Only LANDSCAPE and PORTRAIT are handled; other MobileTurnType values change nothing.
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
	void Set_Landscape()
	{
		m_Back.transform.localPosition = m_Back_Pos_Ori;
		m_SearchPlayer.transform.localPosition = m_SearchPlayer_Pos_Ori;
		m_SearchBlackFriend.transform.localPosition = m_SearchBlackFriend_Pos_Ori;
		m_SearchBlackFriend.GetComponent<RectTransform>().sizeDelta = m_SearchBlackFriend_Size_Ori;
		m_FriendListLayout.GetComponent<RectTransform>().sizeDelta = m_FriendListLayout_Size_Ori;
		m_FriendListLayout.transform.localPosition = m_FriendListLayout_Pos_Ori;
		m_FriendListPanel.GetComponent<RectTransform>().sizeDelta = m_FriendListPanel_Size_Ori;

		m_SearchFriend.transform.localPosition = m_SearchFriend_Pos_Ori;
		m_BlackList.transform.localPosition = m_BlackList_Pos_Ori;
		m_AddFriend.transform.localPosition = m_AddFriend_Pos_Ori;
		m_ContainerLayout.GetComponent<RectTransform>().sizeDelta = m_ContainerLayout_Size_Ori;
		m_ContainerLayout.transform.localPosition = m_ContainerLayout_Pos_Ori;
		// Order here: the containers are resized first, then every row is turned, then Direction
		// is set, and the friend group's scroll grids are resized last. This line depends on
		// UIManager.instance.GetUI<ChatWindow>() returning a ChatWindow with a friend group.
		SetGridTurnType(MobileTurnType.LANDSCAPE);
		Group_Friend.Direction = "HOR";
		UIManager.instance.GetUI<ChatWindow>().m_FriendGroup.ResetAllScrollGridSize();
	}
	void Set_Portrait()
	{
		m_Back.transform.localPosition = m_Back_Pos_Por;
		m_SearchPlayer.transform.localPosition = m_SearchPlayer_Pos_Por;
		m_SearchBlackFriend.transform.localPosition = m_SearchBlackFriend_Pos_Por;
		m_SearchBlackFriend.GetComponent<RectTransform>().sizeDelta = m_SearchBlackFriend_Size_Por;
		m_FriendListLayout.GetComponent<RectTransform>().sizeDelta = m_FriendListLayout_Size_Por;
		m_FriendListLayout.transform.localPosition = m_FriendListLayout_Pos_Por;
		m_FriendListPanel.GetComponent<RectTransform>().sizeDelta = m_FriendListPanel_Size_Por;

		m_SearchFriend.transform.localPosition = m_SearchFriend_Pos_Por;
		m_BlackList.transform.localPosition = m_BlackList_Pos_Por;
		m_AddFriend.transform.localPosition = m_AddFriend_Pos_Por;
		m_ContainerLayout.GetComponent<RectTransform>().sizeDelta = m_ContainerLayout_Size_Por;
		m_ContainerLayout.transform.localPosition = m_ContainerLayout_Pos_Por;
		SetGridTurnType(MobileTurnType.PORTRAIT);
		Group_Friend.Direction = "VER";
		UIManager.instance.GetUI<ChatWindow>().m_FriendGroup.ResetAllScrollGridSize();
	}
	/// <summary>
	/// Forwards the orientation to the row components that are direct children of four containers;
	/// deeper descendants are not visited.
	/// </summary>
	void SetGridTurnType(MobileTurnType type)
	{
		// Each direct child of the list panel is checked for FrameFriend, then FrameFriendSearch,
		// then FrameWaitAddFriend. Only the first match is turned, and a child with none of them
		// is skipped.
		for(int i = 0 ; i < m_FriendListPanel.transform.childCount ; i++)
		{
			GameObject temp = m_FriendListPanel.transform.GetChild(i).gameObject;
			if (temp != null)
			{
				if (temp.GetComponent<FrameFriend>() != null)
				{
					temp.GetComponent<FrameFriend>().SetTurnType(type);
				}
				else if (temp.GetComponent<FrameFriendSearch>() != null)
				{
					temp.GetComponent<FrameFriendSearch>().SetTurnType(type);
				}
				else if (temp.GetComponent<FrameWaitAddFriend>() != null)
				{
					temp.GetComponent<FrameWaitAddFriend>().SetTurnType(type);
				}
			}
		}

		// Unlike the first loop, the next three call SetTurnType on the GetComponent result with
		// no null check. Each child of these contents must carry the expected component, or the
		// call throws and the remaining children are not turned.
		for(int i = 0 ; i < m_ContainerPanel.transform.childCount ; i++)
		{
			GameObject temp = m_ContainerPanel.transform.GetChild(i).gameObject;

			temp.GetComponent<FrameBlackFriend>().SetTurnType(type);
		}
		for (int i = 0; i < m_FriendScrollPanel.transform.childCount; i++)
		{
			GameObject temp = m_FriendScrollPanel.transform.GetChild(i).gameObject;
			temp.GetComponent<FrameFriend>().SetTurnType(type);
		}

		for (int i = 0; i < m_WaitAddScrollPanel.transform.childCount; i++)
		{
			GameObject temp = m_WaitAddScrollPanel.transform.GetChild(i).gameObject;
			temp.GetComponent<FrameWaitAddFriend>().SetTurnType(type);
		}

	}



}

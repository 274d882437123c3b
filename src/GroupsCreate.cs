/*
 * Runs the group-creation page inside the chat window. It finds its widgets under the chat
 * window's hierarchy, wires their clicks, and keeps the public/private choice plus a pending
 * member list. The list is held as two parallel lists, the row objects cloned from a prefab and
 * the player names. Rows are added through UpdateGroupsMemberList and removed through
 * DeleteMember, which each GroupsMember row calls from its delete button. The create button runs
 * three checks in turn and sends a create-group request only when all pass; no reply is handled
 * here.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Shared;

public class GroupsCreate
{
	private GameObject m_ChatWindowObj;
	private ChatWindow m_ChatWindow;

	public ScrollRect m_scrollRect;
	private GameObject m_GroupsCreateObj;
	private GameObject m_ReturnBtn;
	private GameObject m_CreateBtn;
	private GameObject m_PublicBtn;
	private GameObject m_PrivateBtn;
	private GameObject m_PublicSelect;
	private GameObject m_PrivateSelect;
	private GameObject m_AddMemberBtn;
	private GameObject m_GroupsMember;
	private InputField m_GroupsName_Input;
	private Transform m_GroupsMemberPanel;
	/// <summary>
	/// Each row object is renamed to its player's name in UpdateGroupsMemberList, so DeleteMember
	/// can match rows by GameObject name.
	/// </summary>
	private List<GameObject> m_GroupsMemberObjList = new List<GameObject>();
	/// <summary>
	/// Holds the same players as m_GroupsMemberObjList. This list is what the create request and
	/// the member picker receive.
	/// </summary>
	private List<String> m_GroupsMemberNameList = new List<string>();
	/// <summary>
	/// Starts as public; init also calls PublicGroupsClick so the selection markers match this
	/// value.
	/// </summary>
	private bool m_Group_isPublic = true;

	public GroupsCreate(GameObject chatWindow)
	{
		m_ChatWindowObj = chatWindow;
		m_ChatWindow = UIManager.instance.GetUI<ChatWindow>();
		init();
		
	}
	
	private void init()
	{
		String path = "GroupMask/Group/";
		m_GroupsCreateObj = m_ChatWindowObj.transform.Find(path + "Group_GroupsCreate").gameObject;
		m_ReturnBtn = m_GroupsCreateObj.transform.Find("FunctionBar/Back").gameObject;
		m_CreateBtn = m_GroupsCreateObj.transform.Find("FunctionBar/CreateBtn").gameObject;

		m_PublicBtn = m_GroupsCreateObj.transform.Find("PublicSet/PublicBtn").gameObject;
		m_PrivateBtn = m_GroupsCreateObj.transform.Find("PublicSet/PrivateBtn").gameObject;
		m_PublicSelect = m_PublicBtn.transform.Find("Select").gameObject;
		m_PrivateSelect = m_PrivateBtn.transform.Find("Select").gameObject;

		m_AddMemberBtn = m_GroupsCreateObj.transform.Find("MemberList/AddMemberBtn").gameObject;
		m_GroupsMemberPanel = m_GroupsCreateObj.transform.Find("MemberList/Layout/Panel");

		m_GroupsName_Input = m_GroupsCreateObj.transform.Find("Info/GroupsName").GetComponent<InputField>();

		m_scrollRect = m_GroupsCreateObj.transform.Find("MemberList/Layout").GetComponent<ScrollRect>();

		// The back button returns straight to the chat window's groups list page without clearing
		// anything here.
		EventTriggerListener.Get(m_ReturnBtn).onClick += m_ChatWindow.OpenGroupsListPage;
		ButtonEffectSoundListener.SetButtonSound(m_ReturnBtn, EffectSound.UI_Page, EffectSound.None);		

		EventTriggerListener.Get(m_CreateBtn).onClick += CreateGroupsClick;
		ButtonEffectSoundListener.SetButtonSound(m_CreateBtn, EffectSound.UI_Pick, EffectSound.None);

		EventTriggerListener.Get(m_PublicBtn).onClick += PublicGroupsClick;
		ButtonEffectSoundListener.SetButtonSound(m_PublicBtn, EffectSound.UI_Pick, EffectSound.None);

		EventTriggerListener.Get(m_PrivateBtn).onClick += PrivateGroupsClick;
		ButtonEffectSoundListener.SetButtonSound(m_PrivateBtn, EffectSound.UI_Pick, EffectSound.None);	

		EventTriggerListener.Get(m_AddMemberBtn).onClick += AddMemberClick;
		ButtonEffectSoundListener.SetButtonSound(m_AddMemberBtn, EffectSound.UI_Pick, EffectSound.None);	

		// The prefab is loaded once here and cloned for every member row.
		m_GroupsMember = ResourceCenter.instance.getResource("GroupsMember", ".prefab", "Prefabs/ChatRoom/") as GameObject;

		// Passing null is harmless because the click handlers ignore their argument; this shows
		// the public marker and hides the private one.
		PublicGroupsClick(null);
	}

	public void show(bool isNewGroup)
	{
		// Only a new group wipes the name field and the members. Otherwise the typed name and the
		// chosen rows are kept.
		if(isNewGroup) 
		{ 
			m_GroupsName_Input.text = string.Empty;
			ClearGroupsMemberObjList();
		}
		m_ChatWindow.RefreshRoomScreen();
		m_GroupsCreateObj.SetActive(true);
	}
	
	public void hide()
	{
		m_GroupsCreateObj.SetActive(false);
	}

	public void UpdateGroupsMemberList(List<String> members)
	{
		// The rows are rebuilt from scratch. A name that GetFriendByName does not find is skipped,
		// so both lists end up holding only players found among the friends.
		ClearGroupsMemberObjList();
		for(int i = 0; i < members.Count; i++)
		{		
			PlayerSocialData playerData = User.instance.chatRoomData.GetFriendByName(members[i]);
			if(playerData != null)
			{
				GameObject item = UnityEngine.Object.Instantiate(m_GroupsMember);
				// Passing false keeps the prefab's local layout values instead of preserving its
				// world position under the panel.
				item.transform.SetParent(m_GroupsMemberPanel, false);
				item.transform.localScale = Vector3.one;
				item.name = playerData.name;
				GroupsMember groupMember = item.GetComponent<GroupsMember>();
				groupMember.SetMemberInfo(playerData.name, playerData.facephoto);
				m_GroupsMemberObjList.Add(item);
				m_GroupsMemberNameList.Add(playerData.name);
			}
		}
	}

	/// <summary>
	/// Removes the named player from both the row list and the name list; the row object itself is
	/// destroyed by Unity at the end of the frame.
	/// </summary>
	public void DeleteMember(String name)
	{
		for (int i = 0 ; i < m_GroupsMemberObjList.Count ; i++)
		{
			if (m_GroupsMemberObjList[i].name == name)
			{
				UnityEngine.Object.Destroy(m_GroupsMemberObjList[i]);
				m_GroupsMemberObjList.RemoveAt(i);
			}
		}

		for (int i = 0 ; i < m_GroupsMemberNameList.Count ; i++)
		{
			if (m_GroupsMemberNameList[i] == name)
			{
				m_GroupsMemberNameList.RemoveAt(i);
			}
		}
	}

	private void PublicGroupsClick(GameObject obj)
	{
		m_Group_isPublic = true;
		m_PublicSelect.SetActive(true);
		m_PrivateSelect.SetActive(false);
	}
	
	private void PrivateGroupsClick(GameObject obj)
	{
		m_Group_isPublic = false;
		m_PublicSelect.SetActive(false);
		m_PrivateSelect.SetActive(true);
	}

	private void AddMemberClick(GameObject obj)
	{
		// Hands this page's current name list object to the member-list page opened from group
		// creation.
		m_ChatWindow.m_GroupsGroup.m_GroupsMemberList.showFromCreateGroup(m_GroupsMemberNameList);
	}
	
	/// <summary>
	/// Each failed check shows an OK-only chat message box and returns early, so at most one
	/// message appears per click.
	/// </summary>
	private void CreateGroupsClick(GameObject obj)
	{
		if(m_GroupsName_Input.text == string.Empty)
		{
			MessageBoxUI msgBoxUI = UIManager.instance.GetUI<MessageBoxUI>();
			String msg = StringTable_AMFConfig.instance.GetString(30151);
			msgBoxUI.ShowChatWindow( msg , MessageBoxType.BOX_OK , null , null , null , null , false );
			return;
		}
		// Length counts UTF-16 characters, so an 11-character name is rejected whatever its byte
		// size.
		if(m_GroupsName_Input.text.Length > 10)
		{
			MessageBoxUI msgBoxUI = UIManager.instance.GetUI<MessageBoxUI>();
			String msg = StringTable_AMFConfig.instance.GetString(1401002);
			msgBoxUI.ShowChatWindow( msg , MessageBoxType.BOX_OK , null , null , null , null , false );
			return;
		}

		if(CheckGroupNumber() == false)
		{
			MessageBoxUI msgBoxUI = UIManager.instance.GetUI<MessageBoxUI>();
			String msg = StringTable_AMFConfig.instance.GetString(11024);
			msgBoxUI.ShowChatWindow( msg , MessageBoxType.BOX_OK , null , null , null , null , false );
			return;
		}

		MessageHandler.instance.send(MessageTypeID.C_CREATE_GROUP,new GroupMessage(m_GroupsName_Input.text, string.Empty, m_Group_isPublic, m_GroupsMemberNameList));
	}

	/// <summary>
	/// The limit for each type is the larger of the VIP-tier value and the level-based value.
	/// Example: a VIP limit of 2 and a level limit of 3 give 3. Owning 3 public groups then makes
	/// check_public true, so creating a public group returns false, while a private group is judged
	/// only against the private limit.
	/// </summary>
	private bool CheckGroupNumber()
	{
		int ownerPublic_count = User.instance.chatRoomData.GetOwnerPublicGroupsCount();
		int ownerPrivate_count = User.instance.chatRoomData.GetOwnerPrivateGroupsCount();
		
		int max_publicNumber_Vip = LevelInfo_AMFConfig.instance.GetVIPInfo(User.instance.userData.VIP).getMaxCreateGroupCount();
		int max_privateNumber_Vip = LevelInfo_AMFConfig.instance.GetVIPInfo(User.instance.userData.VIP).getMaxPrivateCreateGroupCount();
		
		int max_publicNumber_Lv = LevelInfo_AMFConfig.instance.GetVIPInfoByLevel(User.instance.userData.Level).getMaxCreateGroupCount();
		int max_privateNumber_Lv = LevelInfo_AMFConfig.instance.GetVIPInfoByLevel(User.instance.userData.Level).getMaxPrivateCreateGroupCount();
		
		int max_publicNumber = (max_publicNumber_Vip > max_publicNumber_Lv) ? max_publicNumber_Vip : max_publicNumber_Lv;
		int max_privateNumber = (max_privateNumber_Vip > max_privateNumber_Lv) ? max_privateNumber_Vip : max_privateNumber_Lv;

		bool check_public = (max_publicNumber <= ownerPublic_count)? true : false;
		bool check_private = (max_privateNumber <= ownerPrivate_count)? true : false;
		
		if(m_Group_isPublic && check_public)
		{
			return false;
		}
		if(m_Group_isPublic == false && check_private)
		{
			return false;
		}
		return true;
		
	}

	/// <summary>
	/// The lists are replaced with new instances rather than cleared, so any list object handed out
	/// earlier keeps its old contents.
	/// </summary>
	private void ClearGroupsMemberObjList ()
	{
		foreach(GameObject obj in m_GroupsMemberObjList)
		{
			UnityEngine.Object.Destroy(obj);
		}
		m_GroupsMemberObjList= new List<GameObject>();
		m_GroupsMemberNameList = new List<string>();
	}

}

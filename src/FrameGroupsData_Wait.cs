/*
 * Drives one row for a pending group invitation in the chat window. Awake finds the child objects,
 * wires the join and reject buttons and lays the row out for the current screen orientation.
 * SetGroupInfo stores the name and ID that the button handlers and CheckIsThisGroup later read, so
 * it must be called before the row is used. Joining first passes a feature-limit check and then
 * goes through the window's groups group; rejecting removes the entry and reopens the groups list.
 * Pointer presses are rebroadcast so slide handlers on this object or its children can react.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class FrameGroupsData_Wait : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	private ChatWindow m_ChatWindow;

	private GameObject m_JoinGroupBtn;

	private GameObject m_RejectInviteBtn;

	private Text m_GroupName;

	private int m_GroupID;

	private GameObject m_Info;

	private GameObject m_ExtraBtn;

	/// <summary>
	/// Landscape layout values; they stay zero until Awake reads them from the prefab.
	/// </summary>
	private Vector2 m_Info_Size_Ori = Vector2.zero;

	private Vector2 m_Info_Size_Por = new Vector2(718f, 128f);

	private Vector3 m_ExtraBtn_Pos_Ori = Vector3.zero;

	private Vector3 m_ExtraBtn_Pos_Por = new Vector3(291f, -75f);

	private void Awake()
	{
		this.m_ChatWindow = UIManager.instance.GetUI<ChatWindow>();
		this.m_JoinGroupBtn = base.transform.Find("Content/Info/JoinGroup").gameObject;
		this.m_RejectInviteBtn = base.transform.Find("Content/ExtraBtn/RejectInvite").gameObject;
		this.m_GroupName = base.transform.Find("Content/Info/GroupName").GetComponent<Text>();
		this.m_Info = base.transform.Find("Content/Info").gameObject;
		this.m_ExtraBtn = base.transform.Find("Content/ExtraBtn").gameObject;
		EventTriggerListener.Get(this.m_JoinGroupBtn).onClick += new EventTriggerListener.VoidDelegate(this.JoinGroup);
		ButtonEffectSoundListener.SetButtonSound(this.m_JoinGroupBtn, EffectSound.UI_Pick, EffectSound.None);
		EventTriggerListener.Get(this.m_RejectInviteBtn).onClick += new EventTriggerListener.VoidDelegate(this.RejectInvite);
		ButtonEffectSoundListener.SetButtonSound(this.m_RejectInviteBtn, EffectSound.UI_Pick, EffectSound.None);
		// The prefab layout is captured before the first SetTurnType call; otherwise Set_Landscape
		// would apply the zero defaults.
		this.m_Info_Size_Ori = this.m_Info.GetComponent<RectTransform>().sizeDelta;
		this.m_ExtraBtn_Pos_Ori = this.m_ExtraBtn.transform.localPosition;
		if (this.m_ChatWindow.IsTurnLandScape())
		{
			this.SetTurnType(MobileTurnType.LANDSCAPE);
		}
		else
		{
			this.SetTurnType(MobileTurnType.PORTRAIT);
		}
	}

	public bool CheckIsThisGroup(string GroupName, int GroupID)
	{
		// Both the label text and the stored ID must match, so two groups that share a name stay
		// distinct.
		return GroupName == this.m_GroupName.text && GroupID == this.m_GroupID;
	}

	public void SetGroupInfo(string GroupName, int GroupID)
	{
		this.m_GroupName.text = GroupName;
		this.m_GroupID = GroupID;
	}

	public void SetTurnType(MobileTurnType type)
	{
		// Any other MobileTurnType value leaves the layout unchanged.
		switch (type)
		{
		case MobileTurnType.LANDSCAPE:
			this.Set_Landscape();
			break;
		case MobileTurnType.PORTRAIT:
			this.Set_Portrait();
			break;
		}
	}

	private void Set_Landscape()
	{
		this.m_Info.GetComponent<RectTransform>().sizeDelta = this.m_Info_Size_Ori;
		this.m_ExtraBtn.transform.localPosition = this.m_ExtraBtn_Pos_Ori;
	}

	private void Set_Portrait()
	{
		this.m_Info.GetComponent<RectTransform>().sizeDelta = this.m_Info_Size_Por;
		this.m_ExtraBtn.transform.localPosition = this.m_ExtraBtn_Pos_Por;
	}

	private void JoinGroup(object obj)
	{
		// When group talk is limited, only the limit message is shown and no join request is made.
		if (InstanceMaker<GameLimitInfo>.Instance.IsLimit(GameLimitInfo_AMFConfig.Instance.dataMap.CHAT_GROUP_TALK))
		{
			InstanceMaker<GameLimitInfo>.Instance.ShowLimitMsg(GameLimitInfo_AMFConfig.Instance.dataMap.CHAT_GROUP_TALK);
		}
		else
		{
			this.m_ChatWindow.m_GroupsGroup.JoinGroup(this.m_GroupID, string.Empty, this.m_GroupName.text, true);
		}
	}

	private void RejectInvite(object obj)
	{
		// Removes the waiting entry, cancels the invite for this group ID, then returns the window
		// to the groups list page.
		this.m_ChatWindow.m_GroupsGroup.Delete_GroupWait(this.m_GroupID);
		this.m_ChatWindow.m_GroupsGroup.CANCEL_INVITE_MESSAGE(this.m_GroupID);
		this.m_ChatWindow.OpenGroupsListPage(null);
	}

	#region Slider Action

	public void OnPointerDown(PointerEventData eventData)
	{
		object msg = eventData;
		// BroadcastMessage calls SlideStart on every component of this object and its children;
		// DontRequireReceiver keeps it silent when there is none.
		base.BroadcastMessage("SlideStart", msg, SendMessageOptions.DontRequireReceiver);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		object msg = eventData;
		base.BroadcastMessage("SlideEnd", msg, SendMessageOptions.DontRequireReceiver);
	}
	#endregion
}

/*
 * Drives one member row of the group-creation list. Awake caches the row's widgets and wires its
 * delete button, and SetMemberInfo fills the name and photo. A delete click asks the creation page
 * to drop this player by the stored name, which also matches the row's GameObject name set there.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Shared;

public class GroupsMember : MonoBehaviour 
{
	private ChatWindow m_ChatWindow;
	private GameObject m_DeleteBtn;
	private Text m_PlayerName;
	private Image m_Photo;

	private String m_strPlayerName;

	private void Awake()
	{		
		m_ChatWindow = UIManager.instance.GetUI<ChatWindow>();
		m_DeleteBtn = transform.Find("DeleteBtn").gameObject;
		m_PlayerName = transform.Find("PlayerName").GetComponent<Text>();
		m_Photo = transform.Find("Photo/Image").GetComponent<Image>();

		EventTriggerListener.Get(m_DeleteBtn).onClick += DeleteMember;
		ButtonEffectSoundListener.SetButtonSound(m_DeleteBtn, EffectSound.UI_Pick, EffectSound.None);

		//For DragChild
		ScrollRectDragChild temp = gameObject.GetComponent<ScrollRectDragChild>();
		// A row with the drag-child component gets the creation page's scroll rect, so it must
		// already exist when rows are instantiated.
		if(temp != null)
		{
			temp.DragChildSet(m_ChatWindow.m_GroupsGroup.m_GroupsCreate.m_scrollRect);
		}
	}

	public void SetMemberInfo(string name , string photo)
	{
		m_strPlayerName = name;
		m_PlayerName.text = User.NickNameFormat(name,"#83e0f1",18);
		m_Photo.sprite = User.instance.Get_Sprite_Facephoto(photo);
	}

	private void DeleteMember(GameObject obj)
	{
		m_ChatWindow.m_GroupsGroup.m_GroupsCreate.DeleteMember(m_strPlayerName);
	}
}

/*
 * Shows the information popup for one group, with its name, member count and up to seven member
 * slots. It also offers buttons to open the full member list, enter the group chat, or leave the
 * group. SetGroupInfo stores the group id, including in the shared chatRoomData.Groups_id_now,
 * picks the leave label by ownership, requests the player list from the server and shows the
 * panel. GetResponse fills the slots when the reply arrives. Leaving goes through a yes/no box
 * whose confirm callback sends the leave request.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Shared;
using System.Text;

public class GroupsInformation
{
    private GameObject m_ChatWindowObj;
    private ChatWindow m_ChatWindow;

    private GameObject m_GroupInformation;
    private GameObject m_ChatBtn;
    private GameObject m_LeaveGroupBtn;
    private GameObject m_EditBtn;

    private GameObject m_CloseBtn;
    private GameObject m_Mask;

    private Text m_GroupName;
    private Text m_GroupMemberCount;
    private Text m_MemberCount;
    private Text m_LeaveGroupText;
    
    /// <summary>
    /// Set by SetGroupInfo; it picks the leave button label and the confirmation prefix in
    /// GroupsDeleteCBX.
    /// </summary>
    private bool m_isOwner;
    private int m_GroupID;
    private long m_CreateTime;
    private List<GameObject> m_GroupMemberObjList = new List<GameObject>();


    public GroupsInformation(GameObject chatWindow)
    {
        m_ChatWindowObj = chatWindow;
        m_ChatWindow = UIManager.instance.GetUI<ChatWindow>();
        init();
    }

    private void init()
    {
        String path = "GroupMask/Group/";
        m_GroupInformation = m_ChatWindowObj.transform.Find(path + "Group_GroupsInformation").gameObject;
        m_ChatBtn = m_GroupInformation.transform.Find("FunctionBtn/ChatBtn").gameObject;
        m_LeaveGroupBtn = m_GroupInformation.transform.Find("FunctionBtn/LeaveGroup").gameObject;
        m_EditBtn = m_GroupInformation.transform.Find("MemberList/Panel/EditBtn").gameObject;

        m_CloseBtn = m_GroupInformation.transform.Find("CloseBtn").gameObject;
        m_Mask = m_GroupInformation.transform.Find("Mask").gameObject;

        m_GroupName = m_GroupInformation.transform.Find("Info/Name").GetComponent<Text>();
        m_GroupMemberCount = m_GroupInformation.transform.Find("Info/MemberCount/Text").GetComponent<Text>();
        m_MemberCount = m_EditBtn.transform.Find("MemberCount").GetComponent<Text>();
        m_LeaveGroupText = m_LeaveGroupBtn.transform.Find("Text").GetComponent<Text>();

        // The seven member slots already exist in the scene as GroupsMember1 to GroupsMember7;
        // they are only looked up here, never instantiated.
        for(int i = 1 ; i <= 7 ; i++)
        {
            GameObject item = m_GroupInformation.transform.Find("MemberList/Panel/GroupsMember" + i.ToString()).gameObject;
            m_GroupMemberObjList.Add(item);
        }

        EventTriggerListener.Get(m_EditBtn).onClick += OpenMemberList;
        ButtonEffectSoundListener.SetButtonSound(m_EditBtn, EffectSound.UI_Choose, EffectSound.None);
        
        EventTriggerListener.Get(m_ChatBtn).onClick += OpenGroupChat;
        ButtonEffectSoundListener.SetButtonSound(m_ChatBtn, EffectSound.UI_Choose, EffectSound.None);

        EventTriggerListener.Get(m_LeaveGroupBtn).onClick += GroupsDeleteCBX;
        ButtonEffectSoundListener.SetButtonSound(m_LeaveGroupBtn, EffectSound.UI_Choose, EffectSound.None);

        EventTriggerListener.Get(m_CloseBtn).onClick += CloseUI;
        ButtonEffectSoundListener.SetButtonSound(m_CloseBtn, EffectSound.UI_Choose, EffectSound.None);

        // Clicking the mask behind the popup closes it the same way as the close button.
        EventTriggerListener.Get(m_Mask).onClick += CloseUI;
        ButtonEffectSoundListener.SetButtonSound(m_Mask, EffectSound.UI_Choose, EffectSound.None);
    }

    public void hide()
    {
        CloseUI(null);
    }

    public bool isShow()
    {
        return m_GroupInformation.activeSelf;
    }

    public int GetGroupID()
    {
        return m_GroupID;
    }

    public void SetGroupInfo(String GroupName, int GroupID, long CreateTime, int MemberCount, bool isOwner)
    {
        // Slots are hidden first so the previous group's members do not show while the new list is
        // awaited.
        ClearMemberInfo();
        User.instance.chatRoomData.Groups_id_now = GroupID;
        m_GroupID = GroupID;
        m_CreateTime = CreateTime;
        m_GroupName.text = GroupName;
        m_GroupMemberCount.text = MemberCount.ToString();
        m_MemberCount.text = MemberCount.ToString();
        m_isOwner = isOwner;
        if(isOwner)
        {
           m_LeaveGroupText.text = StringTable_AMFConfig.instance.GetString(1401030);
        }
        else
        {
            m_LeaveGroupText.text = StringTable_AMFConfig.instance.GetString(6010309);
        }

        // This overload names the expected server reply type and routes that reply to GetResponse.
        MessageHandler.instance.send(MessageTypeID.C_GROUP_PLAYER_LIST,MessageTypeID.S_GROUP_PLAYER_LIST,new GroupMessage(m_GroupID), GetResponse);

        m_GroupInformation.SetActive(true);
    }

    private void GetResponse(System.Object obj)
    {
        ChatPlayerListResponse response = (ChatPlayerListResponse)obj;
        List<PlayerChatData> playerList = new List<PlayerChatData>();

        foreach(PlayerChatData data in response.playerList)
        {
              playerList.Add(data);
        }

        // Fills only as many slots as there are players, up to seven. With three players, slots 1
        // to 3 are filled and slots 4 to 7 stay hidden from ClearMemberInfo; any players beyond
        // seven are not shown.
        for(int i = 0 ; i < m_GroupMemberObjList.Count && i < playerList.Count ; i++)
        {
             // Names are shortened by GetShortName, then formatted with a colour and a size of 14.
             m_GroupMemberObjList[i].transform.Find("PlayerName").GetComponent<Text>().text = User.NickNameFormat(GetShortName(playerList[i].getName()),"#83e0f1",14);
             m_GroupMemberObjList[i].transform.Find("Photo/Image").GetComponent<Image>().sprite = User.instance.Get_Sprite_Facephoto(playerList[i].getFacephoto());
             m_GroupMemberObjList[i].SetActive(true);
        }    
    }

    private void ClearMemberInfo()
    {
        foreach(GameObject obj in m_GroupMemberObjList)
        {
            obj.SetActive(false);
        }
    }

    /// <summary>
    /// Cuts a name until its byte count in Encoding.Default (reached through UnicodeEncoding) is at
    /// most 10, then appends "..." if anything was removed. Example, where each character is one
    /// byte: "abcdefghijkl" is 12 bytes; one cut gives 11, the next gives 10, which triggers two
    /// further cuts down to 8 bytes, so the result is "abcdefgh...".
    /// </summary>
    private String GetShortName(string name)
    {
        string result = name;
        bool isCut = false;
        while(UnicodeEncoding.Default.GetByteCount(result) > 10)
        {
            isCut = true;
            result = result.Substring(0, result.Length - 1 );

            // After reaching exactly 10 bytes, one character is dropped, and a second one if that
            // leaves exactly 9. With multi-byte characters these steps can skip the extra cuts.
            if(UnicodeEncoding.Default.GetByteCount(result) == 10)
            {
                result = result.Substring(0, result.Length - 1 );
                if(UnicodeEncoding.Default.GetByteCount(result) == 9)
                {
                    result = result.Substring(0, result.Length - 1 );
                }
            }
        }

        if(isCut)
        {
            result = result + "...";
        }

        return result;
    }

    private void OpenMemberList(GameObject obj)
    {
        m_ChatWindow.m_GroupsGroup.m_GroupsMemberList.show(GroupsMemberList.OpenListFrom.GROUPLIST);
    }

    private void OpenGroupChat(GameObject obj)
    {
        User.instance.chatRoomData.Groups_id_now = m_GroupID;
        // The shared current-group id is set again before entering the chat, and GROUPLIST is
        // recorded as the place the chat was opened from.
        m_ChatWindow.m_GroupsGroup.EnterGroupsChatRoom_ByList(m_GroupID,m_CreateTime);
        m_ChatWindow.m_GroupsGroup.SetOpenFrom(Group_Groups.OpenFrom.GROUPLIST);
    }

    private void CloseUI(GameObject obj)
    {
        m_GroupInformation.SetActive(false);
    }


    /// <summary>
    /// An owner and a member see different string-table prefixes before the group name, but both
    /// confirm through GroupsDelete.
    /// </summary>
    private void GroupsDeleteCBX(System.Object obj)
    {
        MessageBoxUI msgBoxUI = UIManager.instance.GetUI<MessageBoxUI>(); 
        if(m_isOwner)
        {
            String msg = StringTable_AMFConfig.instance.GetString(30154);
            msgBoxUI.ShowChatWindow(msg + m_GroupName.text , MessageBoxType.BOX_YES_NO , null , GroupsDelete , null , null , false );
        }
        else
        {
            String msg = StringTable_AMFConfig.instance.GetString(30155);
            msgBoxUI.ShowChatWindow(msg + m_GroupName.text , MessageBoxType.BOX_YES_NO , null , GroupsDelete , null , null , false );
        }
        
    }

    private void GroupsDelete(System.Object obj)
    {
        // Owners and members send the same leave request with only the group id.
        MessageHandler.instance.send(MessageTypeID.C_LEAVE_GROUP,new GroupMessage(m_GroupID));
    }
}

/*
 * Keeps the client's chat state in one object: the public channel list, the current channel and
 * group with their passwords, the friend, ignore and admitted lists, the player's own and public
 * groups, waiting group messages and the players in the chat. Lookups scan a list in order and
 * return the first match, or null, false or an empty string when nothing matches. Channel updates
 * replace whole entries and rebuild the chat window's public channel combo box when an entry is
 * added or dropped. Group lookups and owner counts read the lists of User.instance.chatRoomData.
 */
using System.Collections.Generic;
using System.Linq;
public class ChatRoomData
{
    public string Now_Private_FacePhoto;
    /// <summary>
    /// Public channels keyed by channelID; UpdateChannelInfo adds, replaces and drops entries here
    /// and GetChannel reads them.
    /// </summary>
    public List<ChannelInfo> m_ChannelList = new List<ChannelInfo>();
    public int channel_id_now = -1;//用來儲存當前跟哪位玩家聊天
    public string channel_password_now = string.Empty; //玩家進入聊天室時所選用的channel 為何
    /// <summary>
    /// Has no initializer, and the friend lookups below iterate it directly, so it must be assigned
    /// before they run or foreach throws NullReferenceException.
    /// </summary>
    public EventList<PlayerSocialData> friendList;
    /// <summary>
    /// Also starts null; CheckInBlackList and DeleteBlackFriend need it assigned first.
    /// </summary>
    public List<PlayerSocialData> ignoreList;
    public List<PlayerSocialData> admittedList = new List<PlayerSocialData>(); /*認可列表*/

    public bool Silent;
    public bool Channel_Owner;

    List<PlayerChatData> m_playerDataList = new List<PlayerChatData>();

    //Group Chanel 現在玩家在哪一個群組
    public int Groups_id_now = -1;
    public string Groups_Password_now = string.Empty;
    public string Groups_Name_now = string.Empty;
    /// <summary>
    /// Only CheckInGroup, GetPlayerGroupChannelInfo and the owner counts search this list alone;
    /// UpdateGroupMemberCount and GetGroupInfo also search m_PublicGroupList.
    /// </summary>
    public List<ChannelInfo> m_PlayerGroupList = new List<ChannelInfo>();
    public List<ChannelInfo> m_PublicGroupList = new List<ChannelInfo>();
    public List<GroupMessage> m_WaitGroupList = new List<GroupMessage>();


    public bool CanPublicTalk = true;//Can public talk == (玩家已經處於公會 || 玩家有權限直接創建公會)
    /// <summary>
    /// Sets the same values as the field initializers, so a new object starts with channel and
    /// group ids of -1 and an empty group password.
    /// </summary>
    public ChatRoomData()
    {
               

        Groups_Password_now = string.Empty;
        channel_id_now = -1;
        CanPublicTalk = true;
    }

    public List<PlayerChatData> playerDataList
    {
        get {
            if (m_playerDataList == null)
            {
                m_playerDataList = new List<PlayerChatData>();
            }
            return m_playerDataList; 
        }
        // Distinct with PlayerchatdataCompare keeps the first entry for each name, in order. The
        // local player's entry is then moved to index 0 and the rest keep their order. Example: B,
        // Me, A, B becomes B, Me, A and then Me, B, A. A null value makes Distinct throw
        // ArgumentNullException.
        set {
            m_playerDataList = value.Distinct(new PlayerchatdataCompare()).ToList();
            for (int i = 0; i < m_playerDataList.Count; i++)
            {
                // Names are unique after Distinct, so at most one entry matches and the loop stops
                // after moving it.
                if (m_playerDataList[i].getName() == User.instance.userData.NickName)
                {
                    PlayerChatData temg = m_playerDataList[i];
                    m_playerDataList.RemoveAt(i);                  
                    m_playerDataList.Insert(0, temg);
                    break;
                }
            }
            //櫃子自己的角色移到queue的第一個
        }
    }
    /// <summary>
    /// Uses an exact, case-sensitive name comparison; the first matching friend's photo is
    /// returned.
    /// </summary>
    public string GetFriendFacePhoto(string name)
    {
        foreach (var player in friendList)
        {
            if (player.name == name)
            {
                return player.facephoto;
            }
        }
        return string.Empty;
    }
    public bool CheckIsFriend(string name)
    {
        foreach (var player in friendList)
        {
            if (player.name == name)
            {
                return true;
            }
        }
        return false;
    }
    public PlayerSocialData GetFriendByName(string name)
    {
        foreach (var player in friendList)
        {
            if (player.name == name)
            {
                return player;
            }
        }
        return null;
    }
    public bool CheckInBlackList(string name)
    {
        foreach (var player in ignoreList)
        {
            if (player.name == name)
            {
                return true;
            }
        }
        return false;
    }
    public void DeleteBlackFriend(string name)
    {
        foreach (var player in ignoreList)
        {
            if (player.name == name)
            {
                ignoreList.Remove(player);
                // Returning right after Remove is required, because continuing the foreach over
                // the changed list would throw InvalidOperationException. Only the first entry
                // with that name is removed.
                return;
            }
        }
    }
    /// <summary>
    /// Both the id and the createTime must match, so an entry with the same channelID but another
    /// createTime gives false.
    /// </summary>
    public bool CheckInGroup(int GroupID, long createTime)
    {
        for (int i = 0; i < m_PlayerGroupList.Count; i++)
        {
            if (GroupID == m_PlayerGroupList[i].channelID && createTime == m_PlayerGroupList[i].createTime)
            {
                return true;
            }
        }
        return false;
    }
    public ChannelInfo GetPlayerGroupChannelInfo(int GroupID)
    {
        for (int i = 0; i < m_PlayerGroupList.Count; i++)
        {
            if (GroupID == m_PlayerGroupList[i].channelID)
            {
                return m_PlayerGroupList[i];
            }
        }
        return null;

    }

    /// <summary>
    /// Sets length on every entry with that id in both lists, with no early exit, so a group held
    /// in both lists or listed twice is updated everywhere.
    /// </summary>
    public void UpdateGroupMemberCount(int GroupID, int Count)
    {
        for (int i = 0; i < m_PlayerGroupList.Count; i++)
        {
            if (GroupID == m_PlayerGroupList[i].channelID)
            {
                m_PlayerGroupList[i].length = Count;
            }
        }
        for (int i = 0; i < m_PublicGroupList.Count; i++)
        {
            if (GroupID == m_PublicGroupList[i].channelID)
            {
                m_PublicGroupList[i].length = Count;
            }
        }
    }
    /// <summary>
    /// Player groups are searched before public ones, so when an id is in both lists the
    /// player-group entry is returned.
    /// </summary>
    public ChannelInfo GetGroupInfo(int GroupID)
    {
        foreach (var temp in User.instance.chatRoomData.m_PlayerGroupList)
        {
            if (temp.channelID == GroupID)
            {
                return temp;
            }
        }
        foreach (var temp in User.instance.chatRoomData.m_PublicGroupList)
        {
            if (temp.channelID == GroupID)
            {
                return temp;
            }
        }
        return null;
    }
    public ChannelInfo GetChannel(int channelID)
    {
        foreach (var ch in m_ChannelList)
        {
            if (ch.channelID == channelID)
            {
                return ch;
            }
        }
        return null;
    }

    /// <summary>
    /// A matching entry is always removed. If the update is an auto-dispatch channel with length 0
    /// or less, it is not put back and the combo box is rebuilt. Otherwise the new object is
    /// appended, so a replaced channel moves to the end without a rebuild. An unknown id is
    /// appended whatever its length, and the combo box is rebuilt. Example: list 1, 2, 3 updated
    /// with channel 2 of length 5 becomes 1, 3, 2.
    /// </summary>
    public void UpdateChannelInfo(ChannelInfo a_info)
    {
        foreach (var ch in m_ChannelList)
        {
            if (ch.channelID == a_info.channelID)
            {
                if (a_info.isAutoDispatchChannel && a_info.length <= 0)
                {
                    m_ChannelList.Remove(ch);
                    UIManager.instance.GetUI<ChatWindow>().m_ChatGroup.InitPublicChannelComboBox();
                }
                else
                {
                    m_ChannelList.Remove(ch);
                    m_ChannelList.Add(a_info);
                }                
                // The return ends the foreach right after the list changed, which would otherwise
                // throw InvalidOperationException.
                return;
            }
        }
        m_ChannelList.Add(a_info);
        UIManager.instance.GetUI<ChatWindow>().m_ChatGroup.InitPublicChannelComboBox();
    }

    //GroupSwtich
    public int GetOwnerPublicGroupsCount()
    {
        int count = 0;
        foreach (var temp in User.instance.chatRoomData.m_PlayerGroupList)
        {
            if (temp.ownerName == User.instance.userData.NickName && temp.isPublic == true)
            {
                count += 1;
            }
        }
        return count;
    }
    public int GetOwnerPrivateGroupsCount()
    {
        int count = 0;
        foreach (var temp in User.instance.chatRoomData.m_PlayerGroupList)
        {
            if (temp.ownerName == User.instance.userData.NickName && temp.isPublic == false)
            {
                count += 1;
            }
        }
        return count;
    }
}

class PlayerchatdataCompare : IEqualityComparer<PlayerChatData>
{
    /// <summary>
    /// Players are equal when getName() returns equal strings, and GetHashCode hashes the same
    /// name, so Distinct groups them consistently.
    /// </summary>
    public bool Equals(PlayerChatData x, PlayerChatData y)
    {
        return x.getName().Equals(y.getName());
    }

    public int GetHashCode(PlayerChatData obj)
    {
        return obj.getName().GetHashCode();
    }
}

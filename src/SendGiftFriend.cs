/*
 * A row in an infinitely scrolling friend list used for sending gifts. The list calls CreateData
 * and UpdateData with an index, and the row shows that friend's name and online icon from a shared
 * friend list, hiding itself when the index is past the end. SetFriendEntry loads the list and
 * wires the button to the caller's click handler.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SendGiftFriend : MonoBehaviour, IInfiniteItem
{
    /// <summary>
    /// 可這次注入的好友列表
    /// </summary>
    static List<PlayerSocialData> m_friendList;

    /// <summary>
    /// 送禮觸發button
    /// </summary>
    [SerializeField]
    private Button FriendEntry;
    /// <summary>
    /// 該好友上線icon
    /// </summary>
    [SerializeField]
    private GameObject OnlineIcon;
    /// <summary>
    /// 該好友暱稱
    /// </summary>
    [SerializeField]
    private Text FriendName;

    #region IInfiniteItem
    public int itemIndex { get; set; }
    #endregion

    #region FunctionCall /送禮好友列表生成function

    /// <summary>
    /// 初始化可點擊好友暱稱按鈕listener
    /// </summary>
    /// <param name="lFriend"></param>
    public void SetFriendEntry(List<PlayerSocialData> lFriend, EventTriggerListener.VoidDelegate ClickFriend)
    {
        m_friendList = User.instance.chatRoomData.friendList;
        FriendEntry.onClick.RemoveAllListeners();
        FriendEntry.onClick.AddListener(()=> 
        {
            ClickFriend(FriendEntry.gameObject);
            AudioManager.instance.EffectSound_Play(EffectSound.UI_Choose);
        });

        // Rows past the last friend are hidden: with 3 friends, index 3 and up are hidden.
        if (itemIndex >= m_friendList.Count)
        {
            this.gameObject.SetActive(false);
        }
        
    }

    /// <summary>
    /// 好友暱稱設置
    /// </summary>
    /// <param name="index"></param>
    private void setFriendName(int index) 
    {
        FriendName.text = m_friendList[index].name;
    }

    /// <summary>
    /// 好友清單設置
    /// </summary>
    /// <param name="index"></param>
    public void setFriendData(int index) 
    {
        PlayerSocialData currentFriendData = null;

        if (index < m_friendList.Count)
        {
            currentFriendData = m_friendList[index];
        }
        else 
        {
            this.gameObject.SetActive(false);
        }

        // For an out-of-range index the row is hidden and its old name and icon are left
        // unchanged.
        if (currentFriendData == null)
        {
            return;
        }
            // 上線狀態
            OnlineIcon.SetActive(currentFriendData.isOnline);

            // 暱稱
            FriendName.text = User.NickNameFormat(currentFriendData.name, "#c00000", (int)(System.Math.Round(FriendName.fontSize * 0.75f, 0)));
            this.gameObject.name = currentFriendData.name;
    }

    #endregion

    #region IInfiniteItem Interface Implement
    public void CreateData(int index)
    {
        itemIndex = index;
    }

    /// <summary>
    /// Unlike CreateData, which only stores the index, this also refreshes the displayed friend.
    /// </summary>
    public void UpdateData(int pageIndex)
    {
        itemIndex = pageIndex;
        setFriendData(itemIndex);
    }
    #endregion

    #region Public Function
    /// <summary>
    /// Reads User's friend list directly at itemIndex, not the static copy.
    /// </summary>
    public PlayerSocialData GetCurrentFriendData() {
        if (User.instance.chatRoomData.friendList != null && User.instance.chatRoomData.friendList[itemIndex] != null)
            return User.instance.chatRoomData.friendList[itemIndex];
        else
            return null;
    }

    #endregion

}

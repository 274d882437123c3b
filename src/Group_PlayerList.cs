/*
 * Drives the chat window's channel player list: it finds its UI parts once, fills a pooled
 * infinite scroll with the current room's players, and filters it by name as the search box
 * changes. Every pooled row is given either the full room list or the filtered list, and the
 * scroll's item total is set to match before the rows are reloaded. The `searching` flag records
 * which of the two the rows hold, and later refreshes use it. Incoming player updates edit the
 * shared room list on `User.instance.chatRoomData` one at a time or as a batch spread over frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Group_PlayerList
{
    GameObject m_ChatWindowObj;

    GameObject m_ChannelPlayerList;
    GameObject m_ReturnBtn;
    Transform m_playerDataPanel;
    InputField m_SearchPlayer;
    public ScrollRect m_scrollRect;
    ScrollPanelManager m_panelManager;

    GameObject m_playerDataPrefab;

    InfiniteScroll scroll;
    GameObject m_content;
    Scrollbar scrollbar;

    ChatWindow m_ChatWindow;

    /// <summary>
    /// Slide detectors gathered from the pooled rows, rebuilt on every fill so that position resets
    /// only touch the current rows.
    /// </summary>
    List<SlideDetecter2> slides = new List<SlideDetecter2>();
    /// <summary>
    /// True while the rows hold a filtered result and not the full room list.
    /// </summary>
    bool searching;
    public Group_PlayerList(GameObject chatWindow)
    {
        m_ChatWindowObj = chatWindow;
        m_ChatWindow = UIManager.instance.GetUI<ChatWindow>();
        init();
    }

    void init()
    {
        #region---UI物件取得---
        // Every lookup below depends on this hierarchy path, so a renamed child makes `Find`
        // return null and the first member access fails.
        string name = "GroupMask/Group/";
        m_ChannelPlayerList = m_ChatWindowObj.transform.Find(name + "Group_ChannelPlayerList").gameObject;
        m_ReturnBtn = m_ChannelPlayerList.transform.Find("Back").gameObject;
        m_SearchPlayer = m_ChannelPlayerList.transform.Find("SearchPlayer").GetComponent<InputField>();
        m_playerDataPanel = m_ChannelPlayerList.transform.Find("Container/Layout/Panel");
        scroll = m_ChannelPlayerList.transform.Find("ScrollGrid").GetComponent<InfiniteScroll>();
        scrollbar = m_ChannelPlayerList.transform.Find("ScrollGrid/Scrollbar").GetComponent<Scrollbar>();
        m_content = scroll.transform.Find("Viewport/Content").gameObject;
        #endregion
        #region---預載Prefabs---
        m_playerDataPrefab = ResourceCenter.instance.getResource("FramePlayerData", ".prefab", "Prefabs/ChatRoom/") as GameObject;
        #endregion
        #region---事件初始化---
        //回房間列表
        EventTriggerListener.Get(m_ReturnBtn).onClick += m_ChatWindow.ChannelPageClick;
        ButtonEffectSoundListener.SetButtonSound(m_ReturnBtn, EffectSound.UI_Page, EffectSound.None);
        //搜尋玩家
        m_SearchPlayer.onValueChange.AddListener(Search);
        #endregion

    }

    /// <summary>
    /// Activates the panel and then fills it, so the rows exist in an active hierarchy before data
    /// is pushed into them.
    /// </summary>
    public void show()
    {
       
        m_ChannelPlayerList.SetActive(true);
        InitPlayerScroll();

    }

    void InitPlayerScroll()
    {
        UIManager.instance.SetWaitingUIshow(true, 8000127, true);
        // When the room list is null or empty, only this clear and the waiting-UI toggle take
        // effect, and the scroll keeps whatever it showed before.
        if (slides != null)
        {
            slides.Clear();
        }

        if(User.instance.chatRoomData.playerDataList != null && User.instance.chatRoomData.playerDataList.Count > 0)
        {
            // The pooled rows are created only on the first fill; later fills reuse them through
            // `ShowAll`, which also clears any search filter.
            if (!scroll.isInited)
            {
                int total = User.instance.chatRoomData.playerDataList.Count;
                scroll.Init(m_playerDataPrefab.transform as RectTransform, 10, total);
                scroll.CreateItems();
                foreach (Transform child in m_content.transform)
                {
                    child.GetComponent<FramePlayerData>().InitData(User.instance.chatRoomData.playerDataList);
                    slides.Add(child.GetComponentInChildren<SlideDetecter2>());
                }
            }
            else
            {
                ShowAll();
            }


            // Sets the content back to the zero anchored position before reloading, so a reopened
            // list does not keep an old scroll offset.
            m_content.GetComponent<RectTransform>().anchoredPosition = new Vector2();
            scroll.ReloadAllItemData();

        }
        UIManager.instance.SetWaitingUIshow(false, 0, false);
    }

    public void hide()
    {
    
        m_ChannelPlayerList.SetActive(false);
        // Clears the search text so the next opening does not keep the last query in the box.
        m_SearchPlayer.text = string.Empty;
    }

    public bool isActive()
    {
        return m_ChannelPlayerList.activeSelf;
    }

    //搜尋玩家名稱
    void Search(string value)
    {
        // An emptied search box restores the full list instead of filtering on an empty string.
        if (string.IsNullOrEmpty(value))
        {
            ShowAll();
            return;
        }

        List<PlayerChatData> searchresult = new List<PlayerChatData>();
        for (int i = 0; i < User.instance.chatRoomData.playerDataList.Count; i++)
        {
            // `string.Contains` is ordinal and case-sensitive, so "ab" matches "cab" but not "AB".
            if (User.instance.chatRoomData.playerDataList[i].getName().Contains(value))
            {
                searchresult.Add(User.instance.chatRoomData.playerDataList[i]);
            }
        }

        //更新邀清單
        if (slides != null)
        {
            slides.Clear();
        }

        foreach (Transform child in m_content.transform)
        {
            
            // Each pooled row receives the same filtered list; the item total set below limits how
            // many entries the scroll shows.
            child.GetComponent<FramePlayerData>().InitData(searchresult);
            SlideDetecter2 sd = child.GetComponentInChildren<SlideDetecter2>();
            if (sd == null)
            {
                Debuger.Log("SlideDetecter Null");
            }
            else
            {
                slides.Add(sd);
            }

        }

        searching = true;
        scroll.UpdateItemTotal(searchresult.Count);
        scroll.ReloadAllItemData();
        scrollbar.value = 1;
    }

    void ShowAll()
    {
        
        if (slides != null)
        {
            slides.Clear();
        }

        foreach (Transform child in m_content.transform)
        {
            // Reactivates every pooled row and gives each one the full room list again.
            child.gameObject.SetActive(true);
            child.GetComponent<FramePlayerData>().InitData(User.instance.chatRoomData.playerDataList);
            SlideDetecter2 sd = child.GetComponentInChildren<SlideDetecter2>();
            if (sd == null)
            {
                Debuger.Log("SlideDetecter Null");
            }
            else
            {
                slides.Add(sd);
            }

        }

        searching = false;
        scroll.UpdateItemTotal(User.instance.chatRoomData.playerDataList.Count);
        scroll.ReloadAllItemData();
        scrollbar.value = 1;
        // Returns the active slide rows to their rest position at once, after the reload.
        InstantBack();
    }

    public void UpdatePlayerList(string name)
    {
        if (m_ChatWindow != null)
        {
            // While searching, the scroll is refreshed only when the name is in the static
            // `FramePlayerData.playerlist`; otherwise nothing changes and the method returns
            // without a refresh.
            if (searching)
            {
                for (int i = 0; i < FramePlayerData.playerlist.Count; i++)
                {
                    if (FramePlayerData.playerlist[i].getName() == name)
                    {
                        scroll.UpdateItemTotal(FramePlayerData.playerlist.Count);
                        scroll.ReloadAllItemData();
                        return;
                    }
                }
            }

            if (!searching)
            {
                scroll.UpdateItemTotal(User.instance.chatRoomData.playerDataList.Count);
                scroll.ReloadAllItemData();
            }
        }
    }

    void AddPlayerIntoList(PlayerChatData chatData)
    {
        m_panelManager.AddGridToList(chatData, chatData.getName());
    }

    #region 初始化玩家名單位置
    public void InitPlayerListPos()
    {
        for (int i = 0; i < slides.Count; i++)
        {
            if (slides[i] != null && slides[i].gameObject.activeSelf)
            {
                slides[i].InitPos();
            }
        }
    }

    public void InstantBack()
    {
        for (int i = 0; i < slides.Count; i++)
        {
            if (slides[i] != null && slides[i].gameObject.activeSelf)
            {
                slides[i].InstantBack();
            }
        }
    }
    /// <summary>
    /// 判斷頻道內有無此人
    /// </summary>
    public List<PlayerChatData> ChatRoom_hasPlayer(string name)
    {
        List<PlayerChatData> playerData_list = User.instance.chatRoomData.playerDataList;
        List<PlayerChatData> result = new List<PlayerChatData>();
        if (playerData_list != null && playerData_list.Count > 0)
            result = playerData_list.Where(tmp => tmp.getName() == name).ToList();
        return result;
    }

    /// <summary>
    /// 從ChatRoom 移除玩家
    /// </summary>
    public void ChatRoom_removePlayer(string name)
    {
        List<PlayerChatData> temps = ChatRoom_hasPlayer(name);
        if (temps == null || temps.Count == 0)
            return;
        int index = temps.Count - 1;
        // Removes the matches from the shared room list one by one, so every entry with that name
        // is removed.
        for (int i = index; i >= 0; i--)
        {
            User.instance.chatRoomData.playerDataList.Remove(temps[i]);
        }
    }
    public void UpdatePlayerList(PlayerChatData m_PlayerChatData)
    {
        // A player is added only when entering the current channel and not already listed by name;
        // any other status or channel removes every entry with that name.
        if (m_PlayerChatData.getChannelID() == User.instance.chatRoomData.channel_id_now && m_PlayerChatData.getPlayerStatus() == (int)PlayerStatus.enterTheRoom)
        {
            List<PlayerChatData> temps = ChatRoom_hasPlayer(m_PlayerChatData.getName());
            if (temps == null || temps.Count == 0)
            {
                // Only the add is done under the lock; the removal branch does not take it.
                lock (User.instance.chatRoomData.playerDataList)
                {
                    User.instance.chatRoomData.playerDataList.Add(m_PlayerChatData);
                }
            }
        }
        else
        {
            ChatRoom_removePlayer(m_PlayerChatData.getName()); ;
        }
    }

    public void search_refresh()
    {
        // Skipped while filtering so that a background refresh does not replace the search
        // result's item total with the full count.
        if (searching)
            return;

        scroll.UpdateItemTotal(User.instance.chatRoomData.playerDataList.Count);
        scroll.ReloadAllItemData();
    }

    public void UpdatePlayerList(List<PlayerChatData> players)
    {
        GameMain.instance.StartCoroutine(ieUpdatePlayerList(players));
    }
    IEnumerator<YieldInstruction> ieUpdatePlayerList(List<PlayerChatData> players)
    {
        // Works on a copy, because `check_player` can remove entries from the live list while this
        // loop is still indexing it.
        List<PlayerChatData> nowRoomPlayers = new List<PlayerChatData>(User.instance.chatRoomData.playerDataList);
        // With no players in the room yet, each update is applied directly, one per frame.
        if (nowRoomPlayers == null || nowRoomPlayers.Count == 0)
        {
            for (int i = 0; i < players.Count; i++)
            {
                UpdatePlayerList(players[i]);
                yield return new WaitForEndOfFrame();
            }
            yield break;
        }
        int runCount = 0;
        // Marks updates already handled by a matching room entry, so they are skipped in the later
        // pass.
        bool[] isCheckDone = new bool[players.Count];
        for (int i = nowRoomPlayers.Count - 1; i >= 0; i--)
        {
            for (int j = 0; j < players.Count; j++)
            {
                if (isCheckDone[j])
                {
                    continue;
                }
                if (i >= nowRoomPlayers.Count)
                {
                    Debuger.Log("nowroomplayers = " + nowRoomPlayers.Count + " i = " + i);
                }
                if (j >= players.Count)
                {
                    Debuger.Log("players = " + players.Count + " j = " + j);
                }
                var isCheck = check_player(players[j], nowRoomPlayers[i]);
                if (isCheck)
                {
                    isCheckDone[j] = true;
                }
                runCount++;
                // Yields once every 100 comparisons; for example, 3 room players and 50 updates
                // give 150 comparisons and one yield after the 100th.
                if (runCount % 100 == 0)
                {
                    yield return new WaitForEndOfFrame();
                }
            }
        }

        // Updates with no matching room entry go through the single-player path, one per frame,
        // which either adds them or removes them by name.
        for (int i = 0; i < players.Count; i++)
        {
            if (isCheckDone[i])
            {
                continue;
            }
            UpdatePlayerList(players[i]);
            yield return new WaitForEndOfFrame();
        }
    }
    //確認Player是否對房間是否有影響
    public bool check_player(PlayerChatData check_player, PlayerChatData now_room)
    {
        //相同人且在他該在的位置
        if (check_player.getName() != now_room.getName()) {
            return false;
        }
        // Returns true when the update needs no further handling: the player is already in the
        // room and entering this channel, or has left and was removed here.
        switch ((PlayerStatus)check_player.getPlayerStatus())
        {
            case PlayerStatus.enterTheRoom:
                if (check_player.getChannelID() == User.instance.chatRoomData.channel_id_now)
                {
                   
                    return true;
                }
                // Entering a different channel returns false, so the later pass removes this
                // player by name.
                return false;
            case PlayerStatus.LeaveTheRoom:
            case PlayerStatus.Disconnect:
                // Removes the room entry here, and the update is marked as handled, so it is not
                // processed again in the later pass.
                User.instance.chatRoomData.playerDataList.Remove(now_room);
                return true;
            default:
                break;
        }
        // Other statuses return false, so the later pass treats them as not entering and removes
        // the player by name.
        return false;
    }
    #endregion
}

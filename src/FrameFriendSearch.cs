/*
 * Fills one search-result row from a player name and face id, and keeps the row's buttons in step
 * with the chat room's friend and ignore lists. Awake finds the row's parts, hooks the row tap and
 * the add-friend button, and sizes the row for the chat window's orientation; InitPlayerData must
 * then set the player. Adding a friend passes the game limit check and a friend cap before
 * ChatWindow sends the request.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One player found by the friend page's player search: the name and face, and whether the player
/// is already a friend, on the ignore list, or can be asked to be a friend. A tap on the row shows
/// the player's information.
/// </summary>
public class FrameFriendSearch : MonoBehaviour
{
    private ChatWindow m_ChatWindow;

    private string m_strPlayerName = string.Empty;

    private Text m_PlayerName;
    private Image m_Facephoto;
    private GameObject m_AddFriendBtn;
    private GameObject m_AlreadyFriend;
    private GameObject m_InBlackList;
    private GameObject m_Info;

    private Vector2 m_Info_Size_Ori = new Vector2();
    /// <summary>
    /// The info area's fixed size in portrait; landscape restores the prefab's own size.
    /// </summary>
    private Vector2 m_Info_Size_Por = new Vector2(718f, 150f);

    private void Awake()
    {
        m_ChatWindow = UIManager.instance.GetUI<ChatWindow>();

        m_Info = transform.Find("Content/Info").gameObject;
        m_PlayerName = m_Info.transform.Find("PlayerName").GetComponent<Text>();
        m_Facephoto = m_Info.transform.Find("Head/Image").GetComponent<Image>();
        m_AddFriendBtn = m_Info.transform.Find("AddFriendBtn").gameObject;
        m_AlreadyFriend = m_Info.transform.Find("AlreadyFriend").gameObject;
        m_InBlackList = m_Info.transform.Find("InBlackList").gameObject;

        // Listeners are cleared first so the row has exactly one tap handler.
        GetComponent<Button>().onClick.RemoveAllListeners();
        GetComponent<Button>().onClick.AddListener(delegate ()
        {
            // Uses the name from the last InitPlayerData, which is empty before that call.
            m_ChatWindow.Search_Player_GetInformation(m_strPlayerName);
            AudioManager.instance.EffectSound_Play(EffectSound.UI_Page);
        });
        EventTriggerListener.Get(m_AddFriendBtn).onClick += AddFriend;
        ButtonEffectSoundListener.SetButtonSound(m_AddFriendBtn, EffectSound.UI_Pick, EffectSound.None);

        // The prefab's own layout is kept before either orientation is applied.
        m_Info_Size_Ori = m_Info.GetComponent<RectTransform>().sizeDelta;

        if (m_ChatWindow.IsTurnLandScape())
        {
            SetTurnType(MobileTurnType.LANDSCAPE);
        }
        else
        {
            SetTurnType(MobileTurnType.PORTRAIT);
        }
    }

    public void InitPlayerData(string playerName, string facePhoto)
    {
        m_strPlayerName = playerName;
        m_PlayerName.text = User.NickNameFormat(playerName, "#83e0f1", 24);
        m_Facephoto.sprite = User.instance.Get_Sprite_Facephoto(facePhoto);
        UpdatePlayerState();
    }

    /// <summary>
    /// Shows the player's place in the social lists, friend before ignored.
    /// </summary>
    public void UpdatePlayerState()
    {
        bool isFriend = User.instance.chatRoomData.CheckIsFriend(m_strPlayerName);
        // A friend is never also shown as ignored, even when on both lists.
        bool isBlack = !isFriend && User.instance.chatRoomData.CheckInBlackList(m_strPlayerName);
        m_AlreadyFriend.SetActive(isFriend);
        m_InBlackList.SetActive(isBlack);
        // The add button shows only when the player is on neither list.
        m_AddFriendBtn.SetActive(!isFriend && !isBlack);
    }

    public void SetTurnType(MobileTurnType type)
    {
        // Other turn types leave the size as it is.
        switch (type)
        {
            case MobileTurnType.LANDSCAPE:
                m_Info.GetComponent<RectTransform>().sizeDelta = m_Info_Size_Ori;
                break;
            case MobileTurnType.PORTRAIT:
                m_Info.GetComponent<RectTransform>().sizeDelta = m_Info_Size_Por;
                break;
        }
    }

    private void AddFriend(GameObject obj)
    {
        if (InstanceMaker<GameLimitInfo>.Instance.IsLimit(GameLimitInfo_AMFConfig.Instance.dataMap.CHAT_ADD_FREIND))
        {
            InstanceMaker<GameLimitInfo>.Instance.ShowLimitMsg(GameLimitInfo_AMFConfig.Instance.dataMap.CHAT_ADD_FREIND);
            return;
        }
        // The cap is 100 friends: at 100 or more a notice shows and nothing is sent.
        if (User.instance.chatRoomData.friendList.Count >= 100)
        {
            MessageBoxUI ui = UIManager.instance.GetUI<MessageBoxUI>();
            ui.ShowChatWindow(StringTable_AMFConfig.instance.GetString(11015), MessageBoxType.BOX_OK, null, null, null, null, false);
            return;
        }
        // The face goes out as the name of the sprite shown in the row.
        m_ChatWindow.SendServer_AddFriend(m_strPlayerName, m_Facephoto.sprite.name);
    }
}

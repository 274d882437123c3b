/*
 * A reusable row in a scrolling friend list that shows one friend's formatted name and face photo,
 * opens that player's information on click, and asks for confirmation before sending a delete
 * request through the chat window. All rows read one shared static list of social data. CreateData
 * only records a row's index, while UpdateData records it and fills the row, and any row whose
 * index is past the list's end hides itself. Layout switches between sizes captured in Awake and
 * fixed portrait values.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class FrameFriend : MonoBehaviour, IInfiniteItem, IPointerDownHandler, IPointerUpHandler
{
    public int itemIndex { get; set; }

    /// <summary>
    /// Static, so every row reads the same list; InitData replaces the reference for all rows at
    /// once.
    /// </summary>
    public static List<PlayerSocialData> friendlist = new List<PlayerSocialData>();

    // 聊天室視窗
    private ChatWindow m_ChatWindow;

    /// <summary>
    /// Raw name, unlike the formatted text shown in the label; deletion, search and both equality
    /// checks use this value.
    /// </summary>
    private string m_strPlayerName = string.Empty;

    private Text m_PlayerName;
    private Image m_Facephoto;

    // 刪除好友
    private GameObject m_DeleteFriendBtn;

    private GameObject m_Info;
    private GameObject m_ExtraBtn;

    /// <summary>
    /// The original values are read from the prefab in Awake and serve as the landscape layout,
    /// while the portrait values are fixed numbers.
    /// </summary>
    private Vector2 m_Info_Size_Ori = new Vector2();
    private Vector2 m_Info_Size_Por = new Vector2(718, 150);
    private Vector3 m_ExtraBtn_Pos_Ori = new Vector3();
    private Vector3 m_ExtraBtn_Pos_Por = new Vector3(291, -75);

    private void Awake()
    {
        m_ChatWindow = UIManager.instance.GetUI<ChatWindow>();

        m_PlayerName = transform.Find("Content/Info/PlayerName").GetComponent<Text>();
        m_Facephoto = transform.Find("Content/Info/Head/Image").GetComponent<Image>();

        m_DeleteFriendBtn = transform.Find("Content/ExtraBtn/Delete").gameObject;

        m_Info = transform.Find("Content/Info").gameObject;
        m_ExtraBtn = transform.Find("Content/ExtraBtn").gameObject;

        // Clearing first leaves this delegate as the only click handler on the Button.
        this.GetComponent<Button>().onClick.RemoveAllListeners();
        this.GetComponent<Button>().onClick.AddListener(delegate ()
        {
            ShowPlayerInformation();
            AudioManager.instance.EffectSound_Play(EffectSound.UI_Page);
        });
        EventTriggerListener.Get(m_DeleteFriendBtn).onClick += DeleteFriend;
        ButtonEffectSoundListener.SetButtonSound(m_DeleteFriendBtn, EffectSound.UI_Pick);

        // These must be captured before SetTurnType runs, because Set_Landscape writes them back;
        // capturing them later would apply zero vectors.
        m_Info_Size_Ori = m_Info.GetComponent<RectTransform>().sizeDelta;
        m_ExtraBtn_Pos_Ori = m_ExtraBtn.transform.localPosition;

        if (m_ChatWindow.IsTurnLandScape())
        {
            SetTurnType(MobileTurnType.LANDSCAPE);
        }
        else
        {
            SetTurnType(MobileTurnType.PORTRAIT);
        }
    }

    // 好友資料初始化
    public void InitFriendData(string FriendName, string FacePhoto)
    {
        m_strPlayerName = FriendName;
        m_PlayerName.text = User.NickNameFormat(FriendName, "#83e0f1", 24);

        m_Facephoto.sprite = User.instance.Get_Sprite_Facephoto(FacePhoto);
    }

    #region 是否相等
    // 過濾伺服器不要相同Nickname
    public bool CheckFriendNickName(string name)
    {
        // OnlyNickName is applied to the stored name before comparing, whereas CheckFriendName
        // compares the raw stored name exactly.
        return User.instance.OnlyNickName(m_strPlayerName) == name;
    }

    // 判斷是否為同一個人
    public bool CheckFriendName(string name)
    {
        return m_strPlayerName == name;
    }
    #endregion

    #region 直轉橫相關
    /// <summary> 設定轉換類型 </summary>
    public void SetTurnType(MobileTurnType type)
    {
        // 位置要重新初始化
        Initpos();
        // Any other type only resets the x position and leaves the layout unchanged.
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

    private void Set_Landscape()
    {
        m_Info.GetComponent<RectTransform>().sizeDelta = m_Info_Size_Ori;
        m_ExtraBtn.transform.localPosition = m_ExtraBtn_Pos_Ori;
    }

    private void Set_Portrait()
    {
        m_Info.GetComponent<RectTransform>().sizeDelta = m_Info_Size_Por;
        m_ExtraBtn.transform.localPosition = m_ExtraBtn_Pos_Por;
    }
    #endregion

    // 刪除好友切頁
    private void DeleteFriend(GameObject obj)
    {
        MessageBoxUI UI = UIManager.instance.GetUI<MessageBoxUI>();
        // DeleteFriendEvent is passed as a callback of a yes/no box, so the server request is sent
        // from there rather than directly on click.
        UI.ShowChatWindow(StringTable_AMFConfig.instance.GetString(30121), MessageBoxType.BOX_YES_NO, null, DeleteFriendEvent, null, null);
    }

    private void DeleteFriendEvent(object obj)
    {
        m_ChatWindow.SendServer_DeleteFriend(m_strPlayerName);
    }

    // 顯示玩家資訊(搜尋)
    private void ShowPlayerInformation(GameObject obj = null)
    {
        m_ChatWindow.Search_Player_GetInformation(m_strPlayerName);
    }

    // 任意位置初始化
    public void Initpos()
    {
        // Only x is reset to 0; y and z keep their current values.
        transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
    }

    public void InitData(List<PlayerSocialData> list)
    {
        friendlist = list;

        // With 3 friends, the row at index 3 hides here; only UpdateData turns a row back on.
        if (itemIndex >= friendlist.Count)
        {
            this.gameObject.SetActive(false);
        }
    }

    public void CreateData(int index)
    {
        itemIndex = index;
    }

    public void UpdateData(int index)
    {
        itemIndex = index;
        if (itemIndex >= friendlist.Count)
        {
            this.gameObject.SetActive(false);
            return;
        }
        else
            this.gameObject.SetActive(true);

        // The parameter index equals itemIndex here, so the row shows that list entry.
        InitFriendData(friendlist[index].name, friendlist[index].facephoto);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        object data = eventData;
        // BroadcastMessage reaches this object and its children, and DontRequireReceiver means
        // nothing fails when no child handles SlideStart.
        BroadcastMessage("SlideStart", data, SendMessageOptions.DontRequireReceiver);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        object data = eventData;
        BroadcastMessage("SlideEnd", data, SendMessageOptions.DontRequireReceiver);
    }
}

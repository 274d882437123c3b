/*
 * Drives one row of a recycled scrolling list of pending friend requests. All rows read from the
 * single static WaitAddlist: UpdateData binds a row to an index in it and hides rows past the end.
 * Awake records the prefab layout as landscape and then applies the current orientation. Adding
 * forwards the stored name and face sprite to ChatWindow, while deleting asks for confirmation
 * first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FrameWaitAddFriend : MonoBehaviour, IInfiniteItem, UnityEngine.EventSystems.IPointerDownHandler, UnityEngine.EventSystems.IPointerUpHandler
{
    /// <summary>
    /// Static, so shared by every row; a list passed to InitData replaces it for all of them.
    /// </summary>
    public static List<PlayerSocialData> WaitAddlist = new List<PlayerSocialData>();

    private ChatWindow m_ChatWindow;

    private UnityEngine.UI.Text m_PlayerName;
    private Image m_Facephoto;
    private GameObject m_DeleteWaitAddFriendBtn;
    private GameObject m_AddFriendBtn;
    
    /// <summary>
    /// Raw name, kept apart from the label, which holds a colored and sized version; the name
    /// checks and both server calls use this value.
    /// </summary>
    private string m_strPlayerName = string.Empty; 

    public int itemIndex { get; set; }

    private GameObject m_Info;
    private GameObject m_ExtraBtn;

    /// <summary>
    /// Landscape layout, filled in Awake from the prefab; the portrait values below are fixed.
    /// </summary>
    private Vector2 m_Info_Size_Ori = new Vector2();
    private Vector2 m_Info_Size_Por = new Vector2(718f, 150f);

    private Vector3 m_ExtraBtn_Pos_Ori = new Vector3();
    private Vector3 m_ExtraBtn_Pos_Por = new Vector3(291f, -75f, 0f);

    void Awake()
    {
        m_ChatWindow = UIManager.instance.GetUI<ChatWindow>();

        m_PlayerName = transform.Find("Content/Info/PlayerName").GetComponent<Text>();
        m_Facephoto = transform.Find("Content/Info/Head/Image").GetComponent<Image>();
        m_DeleteWaitAddFriendBtn = transform.Find("Content/ExtraBtn/Delete").gameObject;
        m_AddFriendBtn = transform.Find("Content/Info/AddFriendBtn").gameObject;

        m_Info = transform.Find("Content/Info").gameObject;
        m_ExtraBtn = transform.Find("Content/ExtraBtn").gameObject;

        EventTriggerListener.Get(m_DeleteWaitAddFriendBtn).onClick += Delete_WaitFriend;
        ButtonEffectSoundListener.SetButtonSound(m_DeleteWaitAddFriendBtn, EffectSound.UI_Pick, EffectSound.None);

        EventTriggerListener.Get(m_AddFriendBtn).onClick += Add_WaitFriender;
        ButtonEffectSoundListener.SetButtonSound(m_AddFriendBtn, EffectSound.UI_Pick, EffectSound.None);


        // Captured before SetTurnType runs, so landscape keeps the prefab's own values; capturing
        // after a portrait switch would make both layouts the same.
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

    public void InitFriendData(string FriendName, string FacePhoto)
    {
        m_strPlayerName = FriendName;
        m_PlayerName.text = User.NickNameFormat(FriendName, "#83e0f1", 24);
        m_Facephoto.sprite = User.instance.Get_Sprite_Facephoto(FacePhoto);
    }

    public bool CheckFriendNickName(string name)
    {
        // Compares against the stored name after OnlyNickName, whereas CheckFriendName compares
        // the raw string.
        return User.instance.OnlyNickName(m_strPlayerName) == name;
    }

    public bool CheckFriendName(string name)
    {
        return m_strPlayerName == name;
    }

    public void SetTurnType(MobileTurnType type)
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
        m_Info.GetComponent<RectTransform>().sizeDelta = m_Info_Size_Ori;
        m_ExtraBtn.transform.localPosition = m_ExtraBtn_Pos_Ori;
    }

    void Set_Portrait()
    {
        m_Info.GetComponent<RectTransform>().sizeDelta = m_Info_Size_Por;
        m_ExtraBtn.transform.localPosition = m_ExtraBtn_Pos_Por;
    }

    void Add_WaitFriender(GameObject obj)
    {
        // Sends the sprite's asset name as the face photo, so InitFriendData must have set a
        // sprite first.
        m_ChatWindow.SendServer_Initiative_AddWaitFriend(m_strPlayerName, m_Facephoto.sprite.name);
    }

    void Delete_WaitFriend(GameObject obj)
    {
        MessageBoxUI msgBoxUI = UIManager.instance.GetUI<MessageBoxUI>();


        // Only the yes button gets a callback, so DeleteWaitFriendEvent runs only on confirmation.
        msgBoxUI.ShowChatWindow(StringTable_AMFConfig.instance.GetString(30121), MessageBoxType.BOX_YES_NO, null,
            new MessageBoxUI.VoidDelegate(DeleteWaitFriendEvent), null, null, false);

    }

    private void DeleteWaitFriendEvent(object obj)
    {
        // Reads m_strPlayerName when confirmed, so if the row is rebound by UpdateData while the
        // box is open, the request names the new player.
        MessageHandler.instance.send(MessageTypeID.C_SOCIAL_CHANGE, new SocialMessage(2, 1, m_strPlayerName, string.Empty), null, false, ModuleIDType.CHAT_ONLY, TimeoutState.TIMEOUT_NONE, 0f);
    }

    public void InitData(List<PlayerSocialData> list)
    {
        WaitAddlist = list;
        // Only hides; a row within range stays as it was until UpdateData shows and fills it.
        if (itemIndex >= WaitAddlist.Count)
        {
            gameObject.SetActive(false);
        }
    }

    public void CreateData(int index)
    {
        itemIndex = index;
    }

    public void UpdateData(int index)
    {
        itemIndex = index;
        // With three requests, indexes 0 to 2 are shown and index 3 is hidden.
        if (itemIndex >= WaitAddlist.Count)
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);
        InitFriendData(WaitAddlist[index].name, WaitAddlist[index].facephoto);
    }

    public void Initpos()
    {
        transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        object data = eventData;
        // Reaches SlideStart on this object and all its children; DontRequireReceiver keeps it
        // silent when none has that method.
        BroadcastMessage("SlideStart", data, SendMessageOptions.DontRequireReceiver);
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        object data = eventData;
        BroadcastMessage("SlideEnd", data, SendMessageOptions.DontRequireReceiver);
    }
}

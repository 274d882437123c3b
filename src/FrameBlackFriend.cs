/*
 * One row of a recycled blacklist view, implementing IInfiniteItem. All rows share a static
 * blacklist set through InitData. UpdateData maps itemIndex to an entry, hiding rows past the end
 * and otherwise filling in the name and face photo. Awake finds child objects by fixed paths and
 * makes a row click request the player's information through ChatWindow. The delete button opens a
 * yes/no box whose callback sends the removal through ChatWindow. Awake also sizes the Info panel
 * for the current orientation.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 黑名單之玩家資料
/// </summary>
public class FrameBlackFriend : MonoBehaviour, IInfiniteItem
{
    private ChatWindow m_ChatWindow;
    private Text       m_PlayerName;                                    //玩家名稱
    private Image      m_Facephoto;                                     //玩家頭像
    private GameObject m_DeleteBlackFriendBtn;                          //刪除此黑名單玩家按鈕
    private GameObject m_Info;                                          //玩家資料

    /// <summary>
    /// Static, so every row reads the same list, and the most recent InitData call replaces it for
    /// all of them.
    /// </summary>
    public static List<PlayerSocialData> blacklist;                     //黑名單
    private string     m_strPlayerName = string.Empty;                  //玩家名
    /// <summary>
    /// Filled in Awake and restored in landscape; portrait uses the fixed 718 by 150 size below.
    /// </summary>
    private Vector2    m_Info_Size_Ori = default(Vector2);
    private Vector2    m_Info_Size_Por = new Vector2(718f, 150f);

    // IInfiniteItem
    public int itemIndex { get; set; }

    void Awake()
	{
        //組件
        m_ChatWindow        = UIManager.instance.GetUI<ChatWindow>();
        m_PlayerName        = this.transform.Find("Content/Info/PlayerName"               ).GetComponent<Text>();
        m_Facephoto         = this.transform.Find("Content/Info/Head/Image"               ).GetComponent<Image>();
        m_DeleteBlackFriendBtn = this.transform.Find("Content/Info/DeleteBlackFriend").gameObject;
        m_Info              = this.transform.Find("Content/Info").gameObject;

        //按下玩家頭像地板
        this.GetComponent<Button>().onClick.RemoveAllListeners();
        // Listeners added earlier in code are removed first, so this row ends up with exactly one
        // click handler. It requests the player's information and plays the page sound.
        this.GetComponent<Button>().onClick.AddListener(() => {ShowPlayerInformation(null); AudioManager.instance.EffectSound_Play(EffectSound.UI_Page, false, 0f, 0.8f); });

        //刪除黑名單玩家按鈕
        EventTriggerListener.Get(m_DeleteBlackFriendBtn).onClick += DeleteBlackFriend;
        ButtonEffectSoundListener.SetButtonSound(m_DeleteBlackFriendBtn, EffectSound.UI_Pick);

        //玩家訊息大小
        m_Info_Size_Ori = m_Info.GetComponent<RectTransform>().sizeDelta;

        //直橫設定
        if (m_ChatWindow.IsTurnLandScape() == true)
        {   SetTurnType(MobileTurnType.LANDSCAPE);  }
        else
        {   SetTurnType(MobileTurnType.PORTRAIT);   }
    }

    //創建第一批物件
    public void InitData(List<PlayerSocialData> list)
    {
        blacklist = list;               //黑名單內容

        //判斷最後一個
        if (itemIndex >= blacklist.Count)
        {  this.gameObject.SetActive(false);  }
    }

    //創建一個新的物件
    public void CreateData(int index)
    {
        // This only records the index; nothing is shown until UpdateData runs.
        itemIndex = index;
    }

    //更新這一格
    public void UpdateData(int index)
    {
        itemIndex = index;   

        //判斷最後一個
        if (itemIndex >= blacklist.Count)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            // A row hidden earlier is shown again before its data is filled in.
            this.gameObject.SetActive(true);
            //設置玩家資料
            InitFriendData(blacklist[index].name, blacklist[index].facephoto); 
        }
    }

    /// <summary>
    /// 黑名單初始化
    /// </summary>
    /// <param name="FriendName"></param>
    /// <param name="FacePhoto"></param>
    public void InitFriendData(string FriendName, string FacePhoto)
    {
        m_strPlayerName     = FriendName;
        // The displayed text is colour- and size-formatted. The raw name is kept in
        // m_strPlayerName for comparisons and server requests.
        m_PlayerName.text   = User.NickNameFormat(FriendName, "#83e0f1", 24);
        m_Facephoto.sprite  = User.instance.Get_Sprite_Facephoto(FacePhoto);
    }

    /// <summary>
    /// 檢查名稱是否正確(NickName)
    /// </summary>
    /// <param name="name"></param>
    public bool CheckFriendNickName(string name)
    {
        // The argument is compared with OnlyNickName applied to the stored raw name.
        // CheckFriendName below compares the raw name exactly.
        return User.instance.OnlyNickName(m_strPlayerName) == name;
    }
    /// <summary>
    /// 檢查名稱是否正確(Name)
    /// </summary>
    /// <param name="name"></param>
    public bool CheckFriendName(string name)
    {
        return m_strPlayerName == name;
    }

    //設置手機直式橫式類型
    public void SetTurnType(MobileTurnType type)
    {
        // Any other MobileTurnType leaves the panel size unchanged.
        switch (type)
        {
            case MobileTurnType.LANDSCAPE:      Set_Landscape();    break;
            case MobileTurnType.PORTRAIT:       Set_Portrait();     break;
        }
    }

    //設置為橫式時的項目
    private void Set_Landscape()
    {
        m_Info.GetComponent<RectTransform>().sizeDelta = m_Info_Size_Ori;
    }
    //設置為直式時的項目
    private void Set_Portrait()
    {
        m_Info.GetComponent<RectTransform>().sizeDelta = m_Info_Size_Por;
    }

    /// <summary>
    /// 詢問是否刪除此黑名單玩家
    /// </summary>
    /// <param name="obj"></param>
    private void DeleteBlackFriend(GameObject obj)
    {
        MessageBoxUI messagebox = UIManager.instance.GetUI<MessageBoxUI>();
        // DeleteBlackFriendEvent is the message box's callback for the deletion.
        messagebox.ShowChatWindow(StringTable_AMFConfig.instance.GetString(30121), MessageBoxType.BOX_YES_NO, null, DeleteBlackFriendEvent);
    }

    private void DeleteBlackFriendEvent(object obj)
    {
        // Sends whatever name this row holds when the callback runs.
        m_ChatWindow.SendServer_DeleteBlackFriend(m_strPlayerName);
    }

    /// <summary>
    /// 傳送資訊要求
    /// </summary>
    /// <param name="obj"></param>
    private void ShowPlayerInformation(GameObject obj)
    {
        // Looks up the player by the stored raw name.
        m_ChatWindow.Search_Player_GetInformation(m_strPlayerName);
    }
}

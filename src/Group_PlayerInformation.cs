using UnityEngine;
using Http;
using LitJson;
using System;
using UnityEngine.UI;
using System.Text;

public class Group_PlayerInformation
{
    public GameObject m_ChatWindowObj;
    private ChatWindow m_ChatWindow;
    public GameObject m_PlayerInformation;
    private GameObject m_FunctionBtnPanel;
    private GameObject m_PrivateChatBtn;
    private GameObject m_AddFriendBtn;
    private GameObject m_DeleteFriendBtn;
    private GameObject m_AddBlackFriendBtn;
    private GameObject m_DeleteBlackFriendBtn;
    private GameObject m_AddStrangerToBlackFriendBtn;
    private GameObject m_anime1_Btn;
    private GameObject m_anime2_Btn;
    private GameObject m_SILENT_01_Btn;
    private GameObject m_CloseBtn;
    private GameObject m_Mask;
    private GameObject m_BotBG;
    private GameObject m_Bot_2btn;
    private Text m_Level;
    private Text m_VIP;
    private Text m_Money;
    private Text m_Name;
    private Image m_Facephoto;
    private String m_strName;

    public Group_PlayerInformation(GameObject chatWindow)
    {
        m_ChatWindowObj = chatWindow;
        m_ChatWindow = UIManager.instance.GetUI<ChatWindow>();
        init();
    }

    private void init()
    {
        String tmp_String = "GroupMask/Group/";
        m_PlayerInformation = m_ChatWindowObj.transform.Find(tmp_String + "Group_PlayerInformation").gameObject;
        m_FunctionBtnPanel = m_PlayerInformation.transform.Find("FunctionBtn").gameObject;
        m_PrivateChatBtn = m_PlayerInformation.transform.Find("FunctionBtn/PrivateChat").gameObject;
        m_AddFriendBtn = m_PlayerInformation.transform.Find("FunctionBtn/AddFriend").gameObject;
        m_DeleteFriendBtn = m_PlayerInformation.transform.Find("FunctionBtn/DeleteFriend").gameObject;
        m_AddBlackFriendBtn = m_PlayerInformation.transform.Find("FunctionBtn/AddBlackFriend").gameObject;
        m_AddStrangerToBlackFriendBtn = m_PlayerInformation.transform.Find("FunctionBtn/AddStrangerToBlackFriend").gameObject;
        m_DeleteBlackFriendBtn = m_PlayerInformation.transform.Find("FunctionBtn/DeleteBlackFriend").gameObject;
        m_anime1_Btn = m_PlayerInformation.transform.Find("UseItem/anime1").gameObject;
        m_anime2_Btn = m_PlayerInformation.transform.Find("UseItem/anime2").gameObject;
        m_SILENT_01_Btn = m_PlayerInformation.transform.Find("UseItem/SILENT_01").gameObject;
        m_CloseBtn = m_PlayerInformation.transform.Find("CloseBtn").gameObject;
        m_Mask = m_PlayerInformation.transform.Find("Mask").gameObject;
        m_BotBG = m_PlayerInformation.transform.Find("FunctionBtn/bg/bg_bot").gameObject;
        m_Bot_2btn = m_PlayerInformation.transform.Find("FunctionBtn/bg/bg_bot_2btn").gameObject;
        m_Name = m_PlayerInformation.transform.Find("Info/Name").GetComponent<Text>();
        m_VIP = m_PlayerInformation.transform.Find("Info/VIP/Text").GetComponent<Text>();
        m_Level = m_PlayerInformation.transform.Find("Info/Level/Text").GetComponent<Text>();
        m_Money = m_PlayerInformation.transform.Find("Info/Money/Text").GetComponent<Text>();
        m_Facephoto = m_PlayerInformation.transform.Find("Head/Image").GetComponent<Image>();
        EventTriggerListener.Get(m_PrivateChatBtn).onClick += PrivateChat_Click;
        ButtonEffectSoundListener.SetButtonSound(m_PrivateChatBtn, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_AddFriendBtn).onClick += AddFriend_Click;
        ButtonEffectSoundListener.SetButtonSound(m_AddFriendBtn, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_DeleteFriendBtn).onClick += DeleteFriend_Click;
        ButtonEffectSoundListener.SetButtonSound(m_DeleteFriendBtn, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_AddBlackFriendBtn).onClick += AddBlackFriend_Click;
        ButtonEffectSoundListener.SetButtonSound(m_AddBlackFriendBtn, EffectSound.UI_Page, EffectSound.UI_Choose);
        // Adding a stranger and adding a friend to the blacklist use the same handler.
        EventTriggerListener.Get(m_AddStrangerToBlackFriendBtn).onClick += AddBlackFriend_Click;
        ButtonEffectSoundListener.SetButtonSound(m_AddStrangerToBlackFriendBtn, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_DeleteBlackFriendBtn).onClick += DeleteBlackFriend_Click;
        ButtonEffectSoundListener.SetButtonSound(m_DeleteBlackFriendBtn, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_anime1_Btn).onClick += UserItem_anime1;
        ButtonEffectSoundListener.SetButtonSound(m_anime1_Btn, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_anime2_Btn).onClick += UserItem_anime2;
        ButtonEffectSoundListener.SetButtonSound(m_anime2_Btn, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_SILENT_01_Btn).onClick += UserItem_SILENT_01;
        ButtonEffectSoundListener.SetButtonSound(m_SILENT_01_Btn, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_CloseBtn).onClick += CloseUI;
        ButtonEffectSoundListener.SetButtonSound(m_CloseBtn, EffectSound.UI_Choose, EffectSound.None);
        // Clicking the background mask closes the popup just like the close button.
        EventTriggerListener.Get(m_Mask).onClick += CloseUI;
        ButtonEffectSoundListener.SetButtonSound(m_Mask, EffectSound.UI_Choose, EffectSound.None);
    }

    private void CloseUI(GameObject obj)
    {
        m_PlayerInformation.SetActive(false);
    }

    private void refrechitembox()
    {
        // A null or empty list leaves SortItemDic as it is.
        if (User.instance.userData.UnSortItemList == null || User.instance.userData.UnSortItemList.Count == 0)
        {
            return;
        }

        // Moves newly received items into SortItemDic, keyed by serial number. A duplicate serial
        // overwrites the older entry, and the unsorted list is emptied so the same items are not
        // merged again.
        foreach (SSimpleItem wModel in User.instance.userData.UnSortItemList) {
            if(!User.instance.userData.SortItemDic.ContainsKey(wModel.getSn()))
            {
                User.instance.userData.SortItemDic.Add(wModel.getSn(), wModel);
            }
            User.instance.userData.SortItemDic[wModel.getSn()] = wModel;
        }
        User.instance.userData.UnSortItemList.Clear();
    }

    private void UserItem_anime1(GameObject obj)
    {
        // The item type id is passed as the dialog payload and reaches UseItemWithChat only if the
        // player confirms. The item box is synced first so that the lookup by id can find newly
        // received items.
        if (ItemBoxController.Instance.IsItemCadrCanUse("GOOD_LUCK"))
        {
            refrechitembox();
            MessageBoxUI m_MessageBoxUI = UIManager.instance.GetUI<MessageBoxUI>();
            string tmp = StringTable_AMFConfig.instance.GetString(30145);
            m_MessageBoxUI.ShowChatWindow(tmp, MessageBoxType.BOX_YES_NO, null, UseItemWithChat, null, "GOOD_LUCK",false);      
        }
    }
    
    private void UserItem_anime2(GameObject obj)
    {
        if (ItemBoxController.Instance.IsItemCadrCanUse("BOOM"))
        {
            refrechitembox();
            MessageBoxUI m_MessageBoxUI = UIManager.instance.GetUI<MessageBoxUI>();
            string tmp = StringTable_AMFConfig.instance.GetString(30146);
            m_MessageBoxUI.ShowChatWindow(tmp, MessageBoxType.BOX_YES_NO, null, UseItemWithChat, null, "BOOM", false);
        }
    }
    
    private void UserItem_SILENT_01(GameObject obj)
    {
        if (ItemBoxController.Instance.IsItemCadrCanUse("SILENT"))
        {
            refrechitembox();
            MessageBoxUI m_MessageBoxUI = UIManager.instance.GetUI<MessageBoxUI>();
            string tmp = StringTable_AMFConfig.instance.GetString(30147);
            m_MessageBoxUI.ShowChatWindow(tmp, MessageBoxType.BOX_YES_NO, null, UseItemWithChat, null, "SILENT", false);
        }
    }

    /// <summary>
    /// Uses the first item in SortItemDic whose item id matches the payload. Its serial number,
    /// together with the name of the player shown in the popup, goes to the server.
    /// </summary>
    private void UseItemWithChat(System.Object obj)
    {
        string tmpid = obj.ToString();
        string tmpsn = string.Empty;
        foreach (SSimpleItem sItem in User.instance.userData.SortItemDic.Values)
        {
            if(sItem.getItemId() == tmpid)
            {
                tmpsn = sItem.getSn();
                break;
            }
        }

        // If no matching item is found, a message box is shown and no request is sent.
        if(tmpsn == string.Empty)
        {
            MessageBoxUI m_MessageBoxUI = UIManager.instance.GetUI<MessageBoxUI>();
            m_MessageBoxUI.ShowSystemWindow(StringTable_AMFConfig.instance.GetString(11108), MessageBoxType.BOX_OK, null, null);
            return;
        }

        MessageHandler.instance.send(MessageTypeID.C_ZONE_USE_ITEM_REQUEST, new CUseItemRequest(tmpsn, m_strName), null, false, ModuleIDType.DYNAMIC, TimeoutState.TIMEOUT_NONE, 0);
    }

    /// <summary>
    /// Decides which buttons to show. For your own name the function panel is hidden. A blacklisted
    /// player only gets the remove-from-blacklist button. Friends get private chat, delete and
    /// blacklist. Strangers get add-friend and the stranger blacklist button, shown over the
    /// two-button background.
    /// </summary>
    public void SetPlayerInfo(string targetName, int m_level, int m_vip, decimal m_goldCoin, String m_facephoto)
    {
        if (targetName == User.instance.userData.NickName)
        {
            m_AddFriendBtn.SetActive(false);
            m_DeleteFriendBtn.SetActive(false);
            m_PrivateChatBtn.SetActive(false);
            m_AddBlackFriendBtn.SetActive(false);
            m_FunctionBtnPanel.SetActive(false);
        }
        else
        {
            bool isBlackfriend = User.instance.chatRoomData.CheckInBlackList(targetName);
            if (isBlackfriend)
            {
                m_DeleteBlackFriendBtn.SetActive(true);
                m_AddFriendBtn.SetActive(false);
                m_DeleteFriendBtn.SetActive(false);
                m_PrivateChatBtn.SetActive(false);
                m_AddBlackFriendBtn.SetActive(false);
                m_FunctionBtnPanel.SetActive(true);
                m_BotBG.SetActive(false);
                m_Bot_2btn.SetActive(false);
                m_AddStrangerToBlackFriendBtn.SetActive(false);
            }
            else
            {
                bool isFriend = User.instance.chatRoomData.CheckIsFriend(targetName);
                m_AddFriendBtn.SetActive(!isFriend);
                m_DeleteFriendBtn.SetActive(isFriend);
                m_PrivateChatBtn.SetActive(isFriend);
                m_AddBlackFriendBtn.SetActive(isFriend);
                m_FunctionBtnPanel.SetActive(true);
                m_DeleteBlackFriendBtn.SetActive(false);
                m_BotBG.SetActive(isFriend);
                m_Bot_2btn.SetActive(!isFriend);
                m_AddStrangerToBlackFriendBtn.SetActive(!isFriend);
            }
        }
        m_Facephoto.sprite = User.instance.Get_Sprite_Facephoto(m_facephoto);
        // m_strName is the name the button handlers send. m_Name holds the formatted display text,
        // which the handlers only check for emptiness.
        m_strName = targetName;
        m_Name.text = User.NickNameFormat(targetName, "#C00000", 18);
        m_Level.text = m_level.ToString();
        m_VIP.text = m_vip.ToString();
        m_Money.text = User.instance.Number_To_SymbolWord(m_goldCoin);
        m_PlayerInformation.SetActive(true);
    }

    private void PrivateChat_Click(GameObject obj)
    {
        // The popup closes before the request is sent. The same pattern is used in every friend
        // and blacklist handler below.
        if (m_Name.text != string.Empty)
        {
            m_PlayerInformation.SetActive(false);
            this.m_ChatWindow.m_PrivateChatGroup.PrivareTargetStart(m_strName);
        }
    }

    private void AddFriend_Click(GameObject obj)
    {
        if (m_Name.text != string.Empty)
        {
            m_PlayerInformation.SetActive(false);
            this.m_ChatWindow.SendServer_AddFriend(m_strName, string.Empty);
        }
    }

    private void DeleteFriend_Click(GameObject obj)
    {
        if (m_Name.text != string.Empty)
        {
            m_PlayerInformation.SetActive(false);
            this.m_ChatWindow.SendServer_DeleteFriend(m_strName);
        }
    }

    private void AddBlackFriend_Click(GameObject obj)
    {
        if (m_Name.text != string.Empty)
        {
            m_PlayerInformation.SetActive(false);
            this.m_ChatWindow.SendServer_AddBlackFriend(m_strName);
        }
    }

    private void DeleteBlackFriend_Click(GameObject obj)
    {
        if (m_Name.text != string.Empty)
        {
            m_PlayerInformation.SetActive(false);
            this.m_ChatWindow.SendServer_DeleteBlackFriend(m_strName);
        }
    }
}

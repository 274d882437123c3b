/*
 * Switches the online service chat room between a landscape and a portrait layout. Init finds the
 * chat room layout and panel, the new-chat tips, and the input container with its backgrounds,
 * emoticon buttons, text box, placeholder and sticker objects. It then records their current sizes
 * and positions. Set_Landscape restores those recorded values and Set_Portrait writes fixed
 * portrait values. Both then hand the sticker theme list and sticker container to the static
 * TurnChatUI_Chat helper for the same orientation, and finish by calling RefreshforTurnUI on the
 * ChatRoomUI child. Init has to run first, because the layout methods use the references it sets.
 */
using UnityEngine;

public class TurnChatUI_OnlineService : TurnChatUI
{
    /// <summary>
    /// These are found by Init through paths relative to this object, to the input container or to
    /// the chat room layout. A renamed child makes Init throw on .gameObject.
    /// </summary>
    private GameObject m_ChatRoomLayout;
    private GameObject m_ChatRoomPanel;

    private GameObject m_InputContainer;
    private GameObject m_InputContainerBG1;
    private GameObject m_InputContainerBG2;
    private GameObject m_InputContainerBG4;
    private GameObject m_EmoticonBtn_Down;
    private GameObject m_talk_Background;
    private GameObject m_EmoticonBtn;
    private GameObject m_AllEmoticonContainer;
    private GameObject m_NewChatTips;

    private GameObject m_place_holder;

    /// <summary>
    /// No sizes or positions are recorded for these two; their layout for each orientation is set
    /// by TurnChatUI_Chat.StickerSet_Landscape and StickerSet_Portrait.
    /// </summary>
    private GameObject m_stickerthemelist;
    private GameObject m_stickercontainer;

    //Position
    private Vector3 m_MemberListBtn_Pos_Ori = new Vector3(), m_MemberListBtn_Pos_Por= new Vector3(-732,276);
    private Vector3 m_NowChannel_Pos_Ori = new Vector3(), m_NowChannel_Pos_Por = new Vector3(-1266, 276);
    private Vector3 m_ChannelList_Pos_Ori = new Vector3(), m_ChannelList_Pos_Por = new Vector3(14.5f, 241);
    private Vector2 m_ChatRoomLayout_Size_Ori = new Vector2(), m_ChatRoomLayout_Size_Por = new Vector2(720, 1062);
    private Vector2 m_ChatRoomPanel_Size_Ori = new Vector2(), m_ChatRoomPanel_Size_Por = new Vector2(720, 30);
    private Vector2 m_OfficialRedMoneyTips_Size_Ori = new Vector2(), m_OfficialRedMoneyTips_Size_Por = new Vector2(720, 100);
    private Vector3 m_InputContainer_Pos_Ori = new Vector3(), m_InputContainer_Pos_Por = new Vector3(2, -558);
    private Vector2 m_InputContainerBG1_Size_Ori = new Vector2(), m_InputContainerBG1_Size_Por = new Vector2(720, 290);
    private Vector2 m_InputContainerBG2_Size_Ori = new Vector2(), m_InputContainerBG2_Size_Por = new Vector2(720, 93);
    private Vector2 m_InputContainerBG4_Size_Ori = new Vector2(), m_InputContainerBG4_Size_Por = new Vector2(498, 85);
    /// <summary>
    /// Several of these are Vector3 fields built from Vector2 values, and Vector2 converts
    /// implicitly with z = 0. For example, new Vector2(-27, -715) becomes (-27, -715, 0), and
    /// writing one of these Vector3 fields back to a Vector2 sizeDelta drops z.
    /// </summary>
    private Vector3 m_EmoticonBtn_Down_Pos_Ori = new Vector2(), m_EmoticonBtn_Down_Pos_Por = new Vector2(-27,-715);
    private Vector3 m_talk_Background_Size_Ori = new Vector2(), m_talk_Background_Size_Por = new Vector2(504,55);
    private Vector3 m_EmoticonBtn_Pos_Ori = new Vector2(), m_EmoticonBtn_Pos_Por = new Vector2(-27, -345);
    private Vector3 m_AllEmoticonContainer_Pos_Ori = new Vector2(), m_AllEmoticonContainer_Pos_Por = new Vector2(-72, -664);
    private Vector2 m_NewChatTips_Size_Ori = new Vector2(), m_NewChatTips_Size_Por = new Vector2(720, 80);
    private Vector3 m_place_holder_Size_Ori = new Vector2(), m_place_holder_Size_Por = new Vector2(484, 90);

    
    private float currentbarvalue = 0;
    private bool m_isInit = false;

    // Use this for initialization
    override public void Init()
    {
        if (m_isInit == false)
        {
            // Set before any lookup, so the snapshot below is taken once. A later call cannot
            // overwrite the landscape values with whatever layout is currently applied.
            m_isInit = true;
            
            m_ChatRoomLayout = transform.Find("ChatRoomUI/ChatContainer/ChatRoomLayout").gameObject;
            m_ChatRoomPanel = m_ChatRoomLayout.transform.Find("ChatRoomPanel").gameObject;

            m_InputContainer = transform.Find("ChatRoomUI/InputContainer").gameObject;
            m_InputContainerBG1 = m_InputContainer.transform.Find("Background/bg1").gameObject;
            m_InputContainerBG2 = m_InputContainer.transform.Find("Background/bg2").gameObject;
            m_InputContainerBG4 = m_InputContainer.transform.Find("Background/bg4").gameObject;
            // This path runs through the sticker theme list's scroll view content, so any change
            // to that scroll view's hierarchy breaks the lookup.
            m_EmoticonBtn_Down = m_InputContainer.transform.Find("StickerThemeList/Scroll View/Viewport/StickerThemeListContent/EmoticonBtn_Down").gameObject;
            m_talk_Background = m_InputContainer.transform.Find("talk_Background").gameObject;
            m_EmoticonBtn = m_InputContainer.transform.Find("EmoticonBtn").gameObject;
            m_AllEmoticonContainer = m_InputContainer.transform.Find("AllEmoticonContainer").gameObject;
            m_stickerthemelist = m_InputContainer.transform.Find("StickerThemeList").gameObject;
            m_stickercontainer = m_InputContainer.transform.Find("StickerImageContainer").gameObject;

            // NewChatTips is a child of the chat room layout, not of the input container, so
            // m_ChatRoomLayout must already be set here.
            m_NewChatTips = m_ChatRoomLayout.transform.Find("NewChatTips").gameObject;

            // The placeholder is looked up under talk_Background, which must therefore be found
            // first.
            m_place_holder = m_talk_Background.transform.Find("InputField/Placeholder").gameObject;

            m_ChatRoomLayout_Size_Ori = m_ChatRoomLayout.GetComponent<RectTransform>().sizeDelta;
            m_ChatRoomPanel_Size_Ori = m_ChatRoomPanel.GetComponent<RectTransform>().sizeDelta;
            m_InputContainer_Pos_Ori = m_InputContainer.transform.localPosition;
            m_InputContainerBG1_Size_Ori = m_InputContainerBG1.GetComponent<RectTransform>().sizeDelta;
            m_InputContainerBG2_Size_Ori = m_InputContainerBG2.GetComponent<RectTransform>().sizeDelta;
            m_InputContainerBG4_Size_Ori = m_InputContainerBG4.GetComponent<RectTransform>().sizeDelta;
            m_EmoticonBtn_Down_Pos_Ori = m_EmoticonBtn_Down.transform.localPosition;
            m_talk_Background_Size_Ori = m_talk_Background.GetComponent<RectTransform>().sizeDelta;
            m_EmoticonBtn_Pos_Ori = m_EmoticonBtn.transform.localPosition;
            m_AllEmoticonContainer_Pos_Ori = m_AllEmoticonContainer.transform.localPosition;
            m_NewChatTips_Size_Ori = m_NewChatTips.GetComponent<RectTransform>().sizeDelta;
            m_place_holder_Size_Ori = m_place_holder.GetComponent<RectTransform>().sizeDelta;
        }
    }

    /// <summary>
    /// Values other than LANDSCAPE and PORTRAIT leave the layout unchanged.
    /// </summary>
    override public void SetTurnType(MobileTurnType type)
    {
        switch(type)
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
        m_ChatRoomLayout.GetComponent<RectTransform>().sizeDelta = m_ChatRoomLayout_Size_Ori;
        m_ChatRoomPanel.GetComponent<RectTransform>().sizeDelta = m_ChatRoomPanel_Size_Ori;
        m_InputContainer.transform.localPosition = m_InputContainer_Pos_Ori;
        m_InputContainerBG1.GetComponent<RectTransform>().sizeDelta = m_InputContainerBG1_Size_Ori;
        m_InputContainerBG2.GetComponent<RectTransform>().sizeDelta = m_InputContainerBG2_Size_Ori;
        m_InputContainerBG4.GetComponent<RectTransform>().sizeDelta = m_InputContainerBG4_Size_Ori;
        m_EmoticonBtn_Down.transform.localPosition = m_EmoticonBtn_Down_Pos_Ori;
        m_talk_Background.GetComponent<RectTransform>().sizeDelta = m_talk_Background_Size_Ori;
        m_EmoticonBtn.transform.localPosition = m_EmoticonBtn_Pos_Ori;
        m_AllEmoticonContainer.transform.localPosition = m_AllEmoticonContainer_Pos_Ori;
        m_NewChatTips.GetComponent<RectTransform>().sizeDelta = m_NewChatTips_Size_Ori;
        m_place_holder.GetComponent<RectTransform>().sizeDelta = m_place_holder_Size_Ori;
        // The sticker layout is applied after the local elements are set. ChatRoomUI is refreshed
        // last, after every size and position for the orientation has been written.
        TurnChatUI_Chat.StickerSet_Landscape(m_stickerthemelist, m_stickercontainer);

        // ChatRoomUI is found by path on each switch instead of being cached by Init.
        transform.Find("ChatRoomUI").GetComponent<ChatRoomUI>().RefreshforTurnUI();
    }

    /// <summary>
    /// Same order as Set_Landscape, writing the fixed portrait values and calling the portrait
    /// sticker helper.
    /// </summary>
    private void Set_Portrait()
    {
        m_ChatRoomLayout.GetComponent<RectTransform>().sizeDelta = m_ChatRoomLayout_Size_Por;
        m_ChatRoomPanel.GetComponent<RectTransform>().sizeDelta = m_ChatRoomPanel_Size_Por;
        m_InputContainer.transform.localPosition = m_InputContainer_Pos_Por;
        m_InputContainerBG1.GetComponent<RectTransform>().sizeDelta = m_InputContainerBG1_Size_Por;
        m_InputContainerBG2.GetComponent<RectTransform>().sizeDelta = m_InputContainerBG2_Size_Por;
        m_InputContainerBG4.GetComponent<RectTransform>().sizeDelta = m_InputContainerBG4_Size_Por;
        m_EmoticonBtn_Down.transform.localPosition = m_EmoticonBtn_Down_Pos_Por;
        m_talk_Background.GetComponent<RectTransform>().sizeDelta = m_talk_Background_Size_Por;
        m_EmoticonBtn.transform.localPosition = m_EmoticonBtn_Pos_Por;
        m_AllEmoticonContainer.transform.localPosition = m_AllEmoticonContainer_Pos_Por;
        m_NewChatTips.GetComponent<RectTransform>().sizeDelta = m_NewChatTips_Size_Por;
        m_place_holder.GetComponent<RectTransform>().sizeDelta = m_place_holder_Size_Por;
        TurnChatUI_Chat.StickerSet_Portrait(m_stickerthemelist, m_stickercontainer);

        transform.Find("ChatRoomUI").GetComponent<ChatRoomUI>().RefreshforTurnUI();
    }
}

/*
 * Switches the private chat room screen between a landscape and a portrait layout by rewriting the
 * local positions and RectTransform sizes of its child objects. Init must run first. It looks up
 * each child by hierarchy path and records that child's current position or size as the landscape
 * value, and it does this once only. SetTurnType then picks one of two methods. Set_Landscape
 * writes the recorded values back, and Set_Portrait writes fixed portrait coordinates. Both finish
 * by handing the sticker theme list and sticker container to TurnChatUI_Chat, then asking the
 * ChatRoomUI under PrivateChatRoomUI to refresh.
 */
using UnityEngine;

public class TurnChatUI_PrivateChatRoom : TurnChatUI
{
    // Original - Compnonent.

    private GameObject m_Back;
    private GameObject m_PlayerName;
    private GameObject m_ChatRoomLayout;
    private GameObject m_ChatRoomPanel;
    private GameObject m_InputContainer;
    private GameObject m_InputContainerBG1;
    private GameObject m_InputContainerBG2;
    private GameObject m_InputContainerBG3;
    private GameObject m_InputContainerBG4;
    private GameObject m_EmoticonBtn_Down;
    private GameObject m_talk_Background;
    private GameObject m_EmoticonBtn;
    private GameObject m_AllEmoticonContainer;
    private GameObject m_place_holder;
    // Original.
    private GameObject m_stickerthemelist; //貼圖類別列表
    private GameObject m_stickercontainer;  //貼圖列表

    private float currentbarvalue;          // for ScrollBar initial position

    /// <summary>
    /// Guards Init so the lookups and captures run only once. A second capture after a portrait
    /// switch would record the portrait values as the landscape ones.
    /// </summary>
    private bool m_isInit = false;

    // Original Position
    private Vector3 m_Back_Pos_Ori = new Vector3();
    // Portrait Position
    private Vector3 m_Back_Pos_Por = new Vector3(-1273, 275);

    // Original Position
    private Vector3 m_PlayerName_Pos_Ori = new Vector3();
    // Portrait Position
    private Vector3 m_PlayerName_Pos_Por = new Vector3(-1000, 269);

    // Original Size
    private Vector2 m_ChatRoomLayout_Size_Ori = new Vector2();
    // Portrait Size
    private Vector2 m_ChatRoomLayout_Size_Por = new Vector2(720, 1062);

    // Original Size
    private Vector2 m_ChatRoomPanel_Size_Ori = new Vector2();
    // Portrait Size
    private Vector2 m_ChatRoomPanel_Size_Por = new Vector2(720, 30);

    // Original Position
    private Vector3 m_InputContainer_Pos_Ori = new Vector3();
    // Portrait Position
    private Vector3 m_InputContainer_Pos_Por = new Vector3(2, -558);

    // Original Size
    private Vector2 m_InputContainerBG1_Size_Ori = new Vector2();
    // Portrait Size
    private Vector2 m_InputContainerBG1_Size_Por = new Vector2(720, 290);

    // Original Size
    private Vector2 m_InputContainerBG2_Size_Ori = new Vector2();
    // Portrait Size
    private Vector2 m_InputContainerBG2_Size_Por = new Vector2(720, 93);

    // Original Size
    private Vector2 m_InputContainerBG4_Size_Ori = new Vector2();
    // Portrait Size
    private Vector2 m_InputContainerBG4_Size_Por = new Vector2(498, 85);

    // Original Position
    private Vector3 m_EmoticonBtn_Down_Pos_Ori = new Vector3();
    // Portrait Position
    private Vector3 m_EmoticonBtn_Down_Pos_Por = new Vector3(-27, -715);

    // Original Size
    private Vector2 m_talk_Background_Size_Ori = new Vector2();
    // Portrait Size
    private Vector2 m_talk_Background_Size_Por = new Vector2(504, 55);

    // Original Position
    private Vector3 m_EmoticonBtn_Pos_Ori = new Vector3();
    // Portrait Position
    private Vector3 m_EmoticonBtn_Pos_Por = new Vector3(-27, -345);

    // Original Position
    private Vector3 m_AllEmoticonContainer_Pos_Ori = new Vector3();
    // Portrait Position
    private Vector3 m_AllEmoticonContainer_Pos_Por = new Vector3(-72, -664);

    // Original Size
    private Vector2 m_place_holder_Size_Ori = new Vector2();
    // Portrait Size
    private Vector2 m_place_holder_Size_Por = new Vector2(484, 90);

    /// <summary>
    /// Every lookup ends in .gameObject, so if a child is renamed or moved, Transform.Find returns
    /// null and Init throws NullReferenceException.
    /// </summary>
    public override void Init()
    {
        if (!m_isInit)
        {
            // The flag is set before the lookups, so if one of them throws, later Init calls do
            // not retry and the remaining references stay null.
            m_isInit = true;

            m_Back = transform.Find("Back").gameObject;
            m_PlayerName = transform.Find("PlayerName").gameObject;
            m_ChatRoomLayout = transform.Find("PrivateChatRoomUI/ChatContainer/ChatRoomLayout").gameObject;
            // Found relative to the layout object rather than from this transform, so it depends
            // on m_ChatRoomLayout being resolved on the line above.
            m_ChatRoomPanel = m_ChatRoomLayout.transform.Find("ChatRoomPanel").gameObject;
            m_InputContainer = transform.Find("PrivateChatRoomUI/InputContainer").gameObject;
            m_InputContainerBG1 = m_InputContainer.transform.Find("Background/bg1").gameObject;
            m_InputContainerBG2 = m_InputContainer.transform.Find("Background/bg2").gameObject;
            m_InputContainerBG4 = m_InputContainer.transform.Find("Background/bg4").gameObject;
            // This button sits deep inside the sticker theme list's scroll content, so its
            // localPosition, including the portrait value, is relative to that content object, not
            // to the input container.
            m_EmoticonBtn_Down = m_InputContainer.transform.Find("StickerThemeList/Scroll View/Viewport/StickerThemeListContent/EmoticonBtn_Down").gameObject;
            m_talk_Background = m_InputContainer.transform.Find("talk_Background").gameObject;
            m_EmoticonBtn = m_InputContainer.transform.Find("EmoticonBtn").gameObject;
            m_AllEmoticonContainer = m_InputContainer.transform.Find("AllEmoticonContainer").gameObject;
            m_stickerthemelist = m_InputContainer.transform.Find("StickerThemeList").gameObject;
            m_stickercontainer = m_InputContainer.transform.Find("StickerImageContainer").gameObject;
            // Looked up under talk_Background, so this must follow the m_talk_Background
            // assignment.
            m_place_holder = m_talk_Background.transform.Find("InputField/Placeholder").gameObject;

            // These are whatever values the scene holds at the first Init call, and Set_Landscape
            // treats them as the landscape layout. Positions come from transform.localPosition and
            // sizes from RectTransform.sizeDelta, which matches how each object is later written.
            m_Back_Pos_Ori = m_Back.transform.localPosition;
            m_PlayerName_Pos_Ori = m_PlayerName.transform.localPosition;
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
            m_place_holder_Size_Ori = m_place_holder.GetComponent<RectTransform>().sizeDelta;
        }
    }

    /// <summary>
    /// Orientation values other than LANDSCAPE and PORTRAIT leave the layout unchanged. Calling
    /// this before Init throws, because the cached references are still null.
    /// </summary>
    public override void SetTurnType(MobileTurnType type)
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

    /// <summary>
    /// Restores each child to the position or size captured in Init. The sticker panels are not
    /// captured here; their layout goes through TurnChatUI_Chat's landscape routine.
    /// </summary>
    private void Set_Landscape()
    {
        m_Back.transform.localPosition = m_Back_Pos_Ori;
        m_PlayerName.transform.localPosition = m_PlayerName_Pos_Ori;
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
        m_place_holder.GetComponent<RectTransform>().sizeDelta = m_place_holder_Size_Ori;

        TurnChatUI_Chat.StickerSet_Landscape(m_stickerthemelist, m_stickercontainer);
        // Runs last, after every size and position above is set. The child is looked up again on
        // each call rather than cached.
        transform.Find("PrivateChatRoomUI").GetComponent<ChatRoomUI>().RefreshforTurnUI();
    }

    /// <summary>
    /// Writes fixed portrait values. The chat layout, chat panel and first two input backgrounds
    /// are all 720 wide. The text background is 504 wide and its placeholder 484, so the
    /// placeholder is 20 units narrower.
    /// </summary>
    private void Set_Portrait()
    {
        m_Back.transform.localPosition = m_Back_Pos_Por;
        m_PlayerName.transform.localPosition = m_PlayerName_Pos_Por;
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
        m_place_holder.GetComponent<RectTransform>().sizeDelta = m_place_holder_Size_Por;

        // Mirrors the landscape path with the portrait sticker routine and keeps the same order:
        // layout first, stickers next, refresh last.
        TurnChatUI_Chat.StickerSet_Portrait(m_stickerthemelist, m_stickercontainer);
        transform.Find("PrivateChatRoomUI").GetComponent<ChatRoomUI>().RefreshforTurnUI();
    }
}

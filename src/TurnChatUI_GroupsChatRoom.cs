/*
 * Switches the group chat room screen between landscape and portrait by moving and resizing a
 * fixed set of child UI objects. Init looks up those children by hierarchy path once and copies
 * their current local positions and RectTransform sizes into the _Ori fields. Set_Landscape writes
 * those copies back, while Set_Portrait writes the hard-coded _Por values. SetTurnType is the
 * entry point and picks one of the two. Init must run before SetTurnType, because every object
 * field is null until then. After either layout is applied, the sticker objects are passed to
 * static helpers on TurnChatUI_Chat, and the ChatRoomUI under GroupsChatRoomUI is refreshed.
 */
using UnityEngine;

public class TurnChatUI_GroupsChatRoom : TurnChatUI
{
    private GameObject m_Back;
    private GameObject m_GroupsName;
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
    private GameObject m_RedMoneyBtn;
    private GameObject m_RedMoneyPage;
    private GameObject m_RedMoneyChat_CountDown;
    private GameObject m_RedMoneyChat_Obj;
    private GameObject m_place_holder;
    private GameObject ServerNotify_open;
    private GameObject ServerNotify_close;
    private GameObject m_stickerthemelist;
    private GameObject m_stickercontainer;
    private float currentbarvalue;

	/// <summary>
	/// Each layout target has a pair of values. The _Ori value stays zero until Init copies the
	/// object's scene value into it. The _Por value is a fixed portrait placement in the parent's
	/// local space.
	/// </summary>
	private Vector3 m_Back_Pos_Ori = new Vector3();
	private Vector3 m_Back_Pos_Por = new Vector3(-1290, 278);
	
	private Vector2 m_Back_Size_Ori = new Vector2();
	private Vector2 m_Back_Size_Por = new Vector2(140, 70);

	private Vector3 m_GroupsName_Pos_Ori = new Vector3();
	private Vector3 m_GroupsName_Pos_Por = new Vector3(-1000, 278);

    private Vector2 m_ChatRoomLayout_Size_Ori = new Vector2();
	private Vector2 m_ChatRoomLayout_Size_Por = new Vector2(720, 1062);
	
	private Vector2 m_ChatRoomPanel_Size_Ori = new Vector2();
	private Vector2 m_ChatRoomPanel_Size_Por = new Vector2(720, 30);

	private Vector3 m_InputContainer_Pos_Ori = new Vector3();
	private Vector3 m_InputContainer_Pos_Por = new Vector3(2, -558);

    private Vector2 m_InputContainerBG1_Size_Ori = new Vector2();
	private Vector2 m_InputContainerBG1_Size_Por = new Vector2(720, 290);

	private Vector2 m_InputContainerBG2_Size_Ori = new Vector2();
	private Vector2 m_InputContainerBG2_Size_Por = new Vector2(720, 93);

	private Vector2 m_InputContainerBG4_Size_Ori = new Vector2();
	private Vector2 m_InputContainerBG4_Size_Por = new Vector2(498, 85);

	/// <summary>
	/// Declared as Vector3 but initialised from a Vector2, so z is 0. The same holds for the other
	/// Vector3 fields below that use new Vector2.
	/// </summary>
	private Vector3 m_EmoticonBtn_Down_Pos_Ori = new Vector2();
	private Vector3 m_EmoticonBtn_Down_Pos_Por = new Vector2(-27, -715);

	/// <summary>
	/// Holds a sizeDelta in a Vector3. Init stores the Vector2 with z set to 0, and assigning it
	/// back to sizeDelta drops z again.
	/// </summary>
	private Vector3 m_talk_Background_Size_Ori = new Vector2();
	private Vector3 m_talk_Background_Size_Por = new Vector2(504, 55);

	private Vector3 m_EmoticonBtn_Pos_Ori = new Vector2();
	private Vector3 m_EmoticonBtn_Pos_Por = new Vector2(-27, -345);

	private Vector3 m_AllEmoticonContainer_Pos_Ori = new Vector2();
	private Vector3 m_AllEmoticonContainer_Pos_Por = new Vector2(-72, -664);

	private Vector3 m_RedMoneyBtn_Pos_Ori = new Vector2();
	private Vector3 m_RedMoneyBtn_Pos_Por = new Vector2(175, -715);

	private Vector3 m_RedMoneyPage_Pos_Ori = new Vector2();
	private Vector3 m_RedMoneyPage_Pos_Por = new Vector2(65, 0);

	/// <summary>
	/// One size pair serves two objects. Init reads it only from CountDownObj, but both layouts
	/// apply it to CountDownObj and RedMoneyObj alike.
	/// </summary>
	private Vector2 m_RedMoneyChat_Size_Ori = new Vector2();
	private Vector2 m_RedMoneyChat_Size_Por = new Vector2(720, 100);

	private Vector3 m_place_holder_Size_Ori = new Vector2();
	private Vector3 m_place_holder_Size_Por = new Vector2(484, 90);

    private Vector3 m_ServerNotify_Pos_Ori = new Vector2();
    private Vector3 m_ServerNotify_Pos_Por = new Vector2(-1180, 275);

    /// <summary>
    /// Guards Init so the lookups and copies happen once. A second copy taken while in portrait
    /// would record the portrait values as the landscape ones.
    /// </summary>
    private bool m_isInit = false;
    public override void Init()
    {
        if (!m_isInit)
        {
            // The flag is set before any lookup. If a path is missing and .gameObject throws,
            // later Init calls return without retrying, and the remaining fields stay null.
            m_isInit = true;
            // Paths are relative to this object's transform. Each path must exist, since
            // Transform.Find yields null for a missing child and .gameObject on that null throws.
            m_Back = transform.Find("Back").gameObject;
            m_GroupsName = transform.Find("GroupsName").gameObject;
            m_ChatRoomLayout = transform.Find("GroupsChatRoomUI/ChatContainer/ChatRoomLayout").gameObject;
            // Looked up under the layout object rather than from the root, so ChatRoomLayout must
            // be resolved first.
            m_ChatRoomPanel = m_ChatRoomLayout.transform.Find("ChatRoomPanel").gameObject;
            m_InputContainer = transform.Find("GroupsChatRoomUI/InputContainer").gameObject;
            // Input-area children are resolved relative to InputContainer, which is why
            // InputContainer is found before them.
            m_InputContainerBG1 = m_InputContainer.transform.Find("Background/bg1").gameObject;
            m_InputContainerBG2 = m_InputContainer.transform.Find("Background/bg2").gameObject;
            m_InputContainerBG4 = m_InputContainer.transform.Find("Background/bg4").gameObject;
            m_EmoticonBtn_Down = m_InputContainer.transform.Find("StickerThemeList/Scroll View/Viewport/StickerThemeListContent/EmoticonBtn_Down").gameObject;
            m_talk_Background = m_InputContainer.transform.Find("talk_Background").gameObject;
            m_EmoticonBtn = m_InputContainer.transform.Find("EmoticonBtn").gameObject;
            m_AllEmoticonContainer = m_InputContainer.transform.Find("AllEmoticonContainer").gameObject;
            m_stickerthemelist = m_InputContainer.transform.Find("StickerThemeList").gameObject;
            m_stickercontainer = m_InputContainer.transform.Find("StickerImageContainer").gameObject;

            m_RedMoneyBtn = m_InputContainer.transform.Find("StickerThemeList/Scroll View/Viewport/StickerThemeListContent/RedMoneyBtn").gameObject;
            m_RedMoneyPage = m_InputContainer.transform.Find("RedMoneyPage").gameObject;
            m_RedMoneyChat_CountDown = m_ChatRoomLayout.transform.Find("RedMoneyChat/CountDownObj").gameObject;
            m_RedMoneyChat_Obj = m_ChatRoomLayout.transform.Find("RedMoneyChat/RedMoneyObj").gameObject;


            // Placeholder sits under talk_Background, so this lookup depends on m_talk_Background
            // being assigned above.
            m_place_holder = m_talk_Background.transform.Find("InputField/Placeholder").gameObject;
            ServerNotify_open = transform.Find("GroupsName/ServerNotify_open").gameObject;
            ServerNotify_close = transform.Find("GroupsName/ServerNotify_close").gameObject;

            // Values are taken from the scene as it stands when Init runs, and these are what
            // Set_Landscape later restores.
            m_Back_Pos_Ori = m_Back.transform.localPosition;
            m_Back_Size_Ori = m_Back.GetComponent<RectTransform>().sizeDelta;
            m_GroupsName_Pos_Ori = m_GroupsName.transform.localPosition;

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

            m_RedMoneyBtn_Pos_Ori = m_RedMoneyBtn.transform.localPosition;
            m_RedMoneyPage_Pos_Ori = m_RedMoneyPage.transform.localPosition;
            m_RedMoneyChat_Size_Ori = m_RedMoneyChat_CountDown.transform.GetComponent<RectTransform>().sizeDelta;
            m_place_holder_Size_Ori = m_place_holder.GetComponent<RectTransform>().sizeDelta;

            m_ServerNotify_Pos_Ori = ServerNotify_open.transform.localPosition;
        }
    }

    /// <summary>
    /// Only LANDSCAPE and PORTRAIT have cases; any other value leaves the layout as it is.
    /// </summary>
    public override void SetTurnType(MobileTurnType type)
    {
        switch (type)
        {
            case MobileTurnType.LANDSCAPE:
                this.Set_Landscape();
                break;
            case MobileTurnType.PORTRAIT:
                this.Set_Portrait();
                break;
        }
    }

    /// <summary>
    /// Writes back the values copied in Init, so the landscape layout is whatever the scene held at
    /// Init time rather than a fixed table.
    /// </summary>
    private void Set_Landscape()
    {
        m_Back.transform.localPosition = m_Back_Pos_Ori;
        m_Back.GetComponent<RectTransform>().sizeDelta = m_Back_Size_Ori;
        m_GroupsName.transform.localPosition = m_GroupsName_Pos_Ori;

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

        m_RedMoneyBtn.transform.localPosition = m_RedMoneyBtn_Pos_Ori;
        m_RedMoneyPage.transform.localPosition = m_RedMoneyPage_Pos_Ori;
        // Both red-money objects get the CountDownObj size captured in Init, including
        // RedMoneyObj, whose own size was never read.
        m_RedMoneyChat_CountDown.transform.GetComponent<RectTransform>().sizeDelta = m_RedMoneyChat_Size_Ori;
        m_RedMoneyChat_Obj.transform.GetComponent<RectTransform>().sizeDelta = m_RedMoneyChat_Size_Ori;
        m_place_holder.GetComponent<RectTransform>().sizeDelta = m_place_holder_Size_Ori;

        // Runs after the rects are set. The sticker theme list and container are positioned by a
        // static helper on TurnChatUI_Chat rather than by fields in this class.
        TurnChatUI_Chat.StickerSet_Landscape(m_stickerthemelist, m_stickercontainer);
        // GroupsChatRoomUI is found again on each call and must carry a ChatRoomUI component. Its
        // refresh comes last, once every rect above has its new value.
        transform.Find("GroupsChatRoomUI").GetComponent<ChatRoomUI>().RefreshforTurnUI();
    }

    /// <summary>
    /// Mirrors Set_Landscape field for field, using the _Por constants. An object added to one
    /// method needs a counterpart in the other, plus a copy in Init if it should return to its
    /// landscape value.
    /// </summary>
    private void Set_Portrait()
    {
        m_Back.transform.localPosition = m_Back_Pos_Por;
        m_Back.GetComponent<RectTransform>().sizeDelta = m_Back_Size_Por;
        m_GroupsName.transform.localPosition = m_GroupsName_Pos_Por;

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

        m_RedMoneyBtn.transform.localPosition = m_RedMoneyBtn_Pos_Por;
        m_RedMoneyPage.transform.localPosition = m_RedMoneyPage_Pos_Por;
    
        // Example: both CountDownObj and RedMoneyObj become 720 by 100.
        m_RedMoneyChat_CountDown.transform.GetComponent<RectTransform>().sizeDelta = m_RedMoneyChat_Size_Por;
        m_RedMoneyChat_Obj.transform.GetComponent<RectTransform>().sizeDelta = m_RedMoneyChat_Size_Por;
        m_place_holder.GetComponent<RectTransform>().sizeDelta = m_place_holder_Size_Por;

        // Same two closing steps as Set_Landscape, this time using the portrait sticker helper.
        TurnChatUI_Chat.StickerSet_Portrait(m_stickerthemelist, m_stickercontainer);
        transform.Find("GroupsChatRoomUI").GetComponent<ChatRoomUI>().RefreshforTurnUI();
    }

}

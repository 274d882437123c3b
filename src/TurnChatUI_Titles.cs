/*
 * Lays out the four title tabs (Channel, Chat, Friend, Service) and the chat and friend reminder
 * markers for landscape or portrait. Init finds each tab object, its Tab child and that child's
 * focus child, plus the two reminders. It records their current sizes and local positions as the
 * landscape layout. SetTurnType calls Set_Landscape to write those records back, or Set_Portrait
 * to write fixed values. In the portrait values, all four tabs share one object size, one Tab size
 * and one focus size.
 */
using UnityEngine;

public class TurnChatUI_Titles : TurnChatUI
{
    // Original - Compnonent.
    private GameObject m_ChannelObj;
    private GameObject m_ChatObj;
    private GameObject m_FriendObj;
    private GameObject m_ServiceObj;
    private GameObject m_ChannelTab;
    private GameObject m_ChatTab;
    private GameObject m_FriendTab;
    private GameObject m_ServiceTab;
    private GameObject m_ChannelTab_Focus;
    private GameObject m_ChatTab_Focus;
    private GameObject m_FriendTab_Focus;
    private GameObject m_ServiceTab_Focus;
    private GameObject m_ChatRemind;
    private GameObject m_FriendRemind;

    /// <summary>
    /// Set before the first lookup, so Init captures the originals only once and a later call
    /// cannot overwrite them with portrait values.
    /// </summary>
    private bool m_isInit = false;

    // Original Size
    private Vector2 m_ChannelObj_Size_Ori = new Vector2();
    private Vector2 m_ChatObj_Size_Ori = new Vector2();
    private Vector2 m_FriendObj_Size_Ori = new Vector2();
    private Vector2 m_ServiceObj_Size_Ori = new Vector2();
    // Portrait Size
    private Vector2 m_Obj_Size_Por = new Vector2(177, 60);

    // Original Position
    private Vector3 m_ChannelObj_Pos_Ori = new Vector3();
    private Vector3 m_ChatObj_Pos_Ori = new Vector3();
    private Vector3 m_FriendObj_Pos_Ori = new Vector3();
    private Vector3 m_ServiceObj_Pos_Ori = new Vector3();
    // Portrait Position
    private Vector3 m_ChannelObj_Pos_Por = new Vector3(-1267, 361);
    private Vector3 m_ChatObj_Pos_Por = new Vector3(-1089, 361);
    private Vector3 m_FriendObj_Pos_Por = new Vector3(-911, 361);
    private Vector3 m_ServiceObj_Pos_Por = new Vector3(-732, 361);

    // Original Size
    private Vector2 m_ChannelTab_Size_Ori = new Vector2();
    private Vector2 m_ChatTab_Size_Ori = new Vector2();
    private Vector2 m_FriendTab_Size_Ori = new Vector2();
    private Vector2 m_ServiceTab_Size_Ori = new Vector2();
    // Portrait Size
    private Vector2 m_Tab_Size_Por = new Vector3(173, 47);

    // Original Size
    private Vector2 m_ChannelTabFocus_Size_Ori = new Vector2();
    private Vector2 m_ChatTabFocus_Size_Ori = new Vector2();
    private Vector2 m_FriendTabFocus_Size_Ori = new Vector2();
    private Vector2 m_ServiceTabFocus_Size_Ori = new Vector2();
    // Portrait Size
    private Vector2 m_TabFocus_Size_Por = new Vector3(173, 51);

    // Original Position
    private Vector3 m_ChatRemind_Pos_Ori = new Vector3();
    // Portrait Position
    private Vector3 m_ChatRemind_Pos_Por = new Vector3(-1019, 343);

    // Original Position
    private Vector3 m_FriendRemind_Pos_Ori = new Vector3();
    // Portrait Position
    private Vector3 m_FriendRemind_Pos_Por = new Vector3(-842, 343);

    /// <summary>
    /// Tab and focus objects are found relative to their parents, so the parent lookups must come
    /// first. Any missing name makes Transform.Find return null, and the .gameObject access then
    /// throws NullReferenceException.
    /// </summary>
    public override void Init()
    {
        if (!m_isInit)
        {
            m_isInit = true;

            m_ChannelObj = transform.Find("Channel").gameObject;
            m_ChatObj = transform.Find("Chat").gameObject;
            m_FriendObj = transform.Find("Friend").gameObject;
            m_ServiceObj = transform.Find("Service").gameObject;
            m_ChannelTab = m_ChannelObj.transform.Find("Tab").gameObject;
            m_ChatTab = m_ChatObj.transform.Find("Tab").gameObject;
            m_FriendTab = m_FriendObj.transform.Find("Tab").gameObject;
            m_ServiceTab = m_ServiceObj.transform.Find("Tab").gameObject;
            m_ChannelTab_Focus = m_ChannelTab.transform.Find("focus").gameObject;
            m_ChatTab_Focus = m_ChatTab.transform.Find("focus").gameObject;
            m_FriendTab_Focus = m_FriendTab.transform.Find("focus").gameObject;
            m_ServiceTab_Focus = m_ServiceTab.transform.Find("focus").gameObject;
            // The reminder markers are direct children of this object, not of the Chat and Friend
            // objects. Their positions share the tabs' parent space, and they are moved separately
            // from the tabs.
            m_ChatRemind = transform.Find("ChatRemind").gameObject;
            m_FriendRemind = transform.Find("FriendRemind").gameObject;

            // Each object keeps its own landscape size and position, unlike the portrait values,
            // which are shared across tabs.
            m_ChannelObj_Size_Ori = m_ChannelObj.GetComponent<RectTransform>().sizeDelta;
            m_ChatObj_Size_Ori = m_ChatObj.GetComponent<RectTransform>().sizeDelta;
            m_FriendObj_Size_Ori = m_FriendObj.GetComponent<RectTransform>().sizeDelta;
            m_ServiceObj_Size_Ori = m_ServiceObj.GetComponent<RectTransform>().sizeDelta;
            m_ChannelObj_Pos_Ori = m_ChannelObj.transform.localPosition;
            m_ChatObj_Pos_Ori = m_ChatObj.transform.localPosition;
            m_FriendObj_Pos_Ori = m_FriendObj.transform.localPosition;
            m_ServiceObj_Pos_Ori = m_ServiceObj.transform.localPosition;
            m_ChannelTab_Size_Ori = m_ChannelTab.GetComponent<RectTransform>().sizeDelta;
            m_ChatTab_Size_Ori = m_ChatTab.GetComponent<RectTransform>().sizeDelta;
            m_FriendTab_Size_Ori = m_FriendTab.GetComponent<RectTransform>().sizeDelta;
            m_ServiceTab_Size_Ori = m_ServiceTab.GetComponent<RectTransform>().sizeDelta;
            m_ChannelTabFocus_Size_Ori = m_ChannelTab_Focus.GetComponent<RectTransform>().sizeDelta;
            m_ChatTabFocus_Size_Ori = m_ChatTab_Focus.GetComponent<RectTransform>().sizeDelta;
            m_FriendTabFocus_Size_Ori = m_FriendTab_Focus.GetComponent<RectTransform>().sizeDelta;
            m_ServiceTabFocus_Size_Ori = m_ServiceTab_Focus.GetComponent<RectTransform>().sizeDelta;
            m_ChatRemind_Pos_Ori = m_ChatRemind.transform.localPosition;
            m_FriendRemind_Pos_Ori = m_FriendRemind.transform.localPosition;
        }
    }

    /// <summary>
    /// Only LANDSCAPE and PORTRAIT change anything. Init must have run first, or the null
    /// references throw.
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
    /// Writes back every captured value in the same groups as Init: object sizes, object positions,
    /// Tab sizes, focus sizes, then reminder positions.
    /// </summary>
    private void Set_Landscape()
    {
        m_ChannelObj.GetComponent<RectTransform>().sizeDelta = m_ChannelObj_Size_Ori;
        m_ChatObj.GetComponent<RectTransform>().sizeDelta = m_ChatObj_Size_Ori;
        m_FriendObj.GetComponent<RectTransform>().sizeDelta = m_FriendObj_Size_Ori;
        m_ServiceObj.GetComponent<RectTransform>().sizeDelta = m_ServiceObj_Size_Ori;
        m_ChannelObj.transform.localPosition = m_ChannelObj_Pos_Ori;
        m_ChatObj.transform.localPosition = m_ChatObj_Pos_Ori;
        m_FriendObj.transform.localPosition = m_FriendObj_Pos_Ori;
        m_ServiceObj.transform.localPosition = m_ServiceObj_Pos_Ori;
        m_ChannelTab.GetComponent<RectTransform>().sizeDelta = m_ChannelTab_Size_Ori;
        m_ChatTab.GetComponent<RectTransform>().sizeDelta = m_ChatTab_Size_Ori;
        m_FriendTab.GetComponent<RectTransform>().sizeDelta = m_FriendTab_Size_Ori;
        m_ServiceTab.GetComponent<RectTransform>().sizeDelta = m_ServiceTab_Size_Ori;
        m_ChannelTab_Focus.GetComponent<RectTransform>().sizeDelta = m_ChannelTabFocus_Size_Ori;
        m_ChatTab_Focus.GetComponent<RectTransform>().sizeDelta = m_ChatTabFocus_Size_Ori;
        m_FriendTab_Focus.GetComponent<RectTransform>().sizeDelta = m_FriendTabFocus_Size_Ori;
        m_ServiceTab_Focus.GetComponent<RectTransform>().sizeDelta = m_ServiceTabFocus_Size_Ori;
        m_ChatRemind.transform.localPosition = m_ChatRemind_Pos_Ori;
        m_FriendRemind.transform.localPosition = m_FriendRemind_Pos_Ori;
    }

    private void Set_Portrait()
    {
        // One 177 x 60 size is applied to all four tab objects, replacing their individual
        // landscape sizes.
        m_ChannelObj.GetComponent<RectTransform>().sizeDelta = m_Obj_Size_Por;
        m_ChatObj.GetComponent<RectTransform>().sizeDelta = m_Obj_Size_Por;
        m_FriendObj.GetComponent<RectTransform>().sizeDelta = m_Obj_Size_Por;
        m_ServiceObj.GetComponent<RectTransform>().sizeDelta = m_Obj_Size_Por;
        // The x positions -1267, -1089, -911 and -732 step by 178, 178 and 179, slightly more than
        // the 177 width, all at y 361.
        m_ChannelObj.transform.localPosition = m_ChannelObj_Pos_Por;
        m_ChatObj.transform.localPosition = m_ChatObj_Pos_Por;
        m_FriendObj.transform.localPosition = m_FriendObj_Pos_Por;
        m_ServiceObj.transform.localPosition = m_ServiceObj_Pos_Por;
        // m_Tab_Size_Por was built as a Vector3 and stored in a Vector2 field, so its z is dropped
        // and 173 x 47 is written to each Tab.
        m_ChannelTab.GetComponent<RectTransform>().sizeDelta = m_Tab_Size_Por;
        m_ChatTab.GetComponent<RectTransform>().sizeDelta = m_Tab_Size_Por;
        m_FriendTab.GetComponent<RectTransform>().sizeDelta = m_Tab_Size_Por;
        m_ServiceTab.GetComponent<RectTransform>().sizeDelta = m_Tab_Size_Por;
        // The focus overlay is 173 x 51, as wide as the Tab and 4 units taller.
        m_ChannelTab_Focus.GetComponent<RectTransform>().sizeDelta = m_TabFocus_Size_Por;
        m_ChatTab_Focus.GetComponent<RectTransform>().sizeDelta = m_TabFocus_Size_Por;
        m_FriendTab_Focus.GetComponent<RectTransform>().sizeDelta = m_TabFocus_Size_Por;
        m_ServiceTab_Focus.GetComponent<RectTransform>().sizeDelta = m_TabFocus_Size_Por;
        // Each reminder is offset from its tab. The Chat tab at x -1089 puts its reminder at
        // -1019, 70 to the right. The Friend tab at -911 puts its reminder at -842, 69 to the
        // right. Both reminders are 18 lower, at y 343.
        m_ChatRemind.transform.localPosition = m_ChatRemind_Pos_Por;
        m_FriendRemind.transform.localPosition = m_FriendRemind_Pos_Por;
    }
}

/*
 * Lets the child named "Content" be dragged left by up to 177 units and snapped open or closed on
 * release. Awake hooks SlideStart and SlideEnd to press and release. While a press is active,
 * Update follows the pointer. The ScrollRect two levels up is locked vertically once the drag
 * turns clearly horizontal, and unlocked on release. Each press also resets whichever chat list
 * group is showing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SlideDetecter : MonoBehaviour {
    /// <summary>
    /// Content x is clamped to [-177, 0]; half of this, -88.5, is the snap threshold in SlideEnd.
    /// </summary>
    private const float m_LeftMaxPos = -177;
    private const float m_ReturnSpeed = 0.3f;

    /// <summary>
    /// m_InputPos is the point the last move was applied from; m_FirstPos is the press point, used
    /// to judge the drag's direction.
    /// </summary>
    private Vector2 m_InputPos = new Vector2();
    private Vector2 m_FirstPos = new Vector2();
    private bool m_CanSlide = true;
    private ChatWindow m_ChatWindow;
    private GameObject m_Content;
    private bool m_Sliding;
    private ScrollRect m_PanelScrollRect;

    private void Awake() {
        m_ChatWindow = UIManager.instance.GetUI<ChatWindow>();
        m_Content = transform.Find("Content").gameObject;
        EventTriggerListener.Get(gameObject).onDown += SlideStart;
        EventTriggerListener.Get(gameObject).onUp += SlideEnd;
    }
    private void Start() {
        m_PanelScrollRect = transform.parent.parent.GetComponent<ScrollRect>();
    }

    private void Update() {
        if (m_Sliding) {
            Vector2 InputPos = GetInputPos();

            float moveDistans = InputPos.x - m_InputPos.x;
            float SlideHorizontalMoveDis = InputPos.x - m_FirstPos.x;
            float SlideVerticalMoveDis = InputPos.y - m_FirstPos.y;
            //限制垂直域
            if (m_PanelScrollRect.vertical) {
                // Runs only while the list can still scroll vertically. More than 20 px of
                // vertical drift from the press cancels the slide and tweens back to 0. Otherwise,
                // more than 20 px horizontally turns vertical scrolling off, so this test stops
                // for the rest of the drag.
                if (Mathf.Abs(SlideVerticalMoveDis) > 20) {
                    m_Sliding = false;
                    InitPos();
                } else if (Mathf.Abs(SlideHorizontalMoveDis) > 20) {
                    m_PanelScrollRect.vertical = false;
                }
            }
            // Moves under 3 px are ignored and m_InputPos is not advanced, so slow motion adds up
            // until it passes the threshold.
            if (Mathf.Abs(moveDistans) > 3) {
                MoveHorizontal(moveDistans);
                m_InputPos = InputPos;
            }
        }
    }

    public void SetCanSlide(bool canSlide) {
        m_CanSlide = canSlide;
    }

    /// <summary>
    /// Tweens x back to 0 over 0.3 s, keeping y; it does nothing mid-drag, so it cannot fight the
    /// pointer.
    /// </summary>
    public void InitPos() {
        if (!m_Sliding) {
            m_Content.transform.DOLocalMove(new Vector3(0, m_Content.transform.localPosition.y), m_ReturnSpeed).SetEase(Ease.Linear);
        }
    }

    private void MoveHorizontal(float posX) {
        // Adds the delta and clamps it: at x = -170, a delta of -20 gives -190, which is held at
        // -177; any positive result is held at 0.
        float newPosX = m_Content.transform.localPosition.x + posX;
        if (newPosX > 0) {
            newPosX = 0;
        }
        else if (newPosX < m_LeftMaxPos) {
            newPosX = m_LeftMaxPos;
        }
        m_Content.transform.localPosition = new Vector3(newPosX, m_Content.transform.localPosition.y);
    }

    private Vector2 GetInputPos() {
        return new Vector2(Input.mousePosition.x, Input.mousePosition.y);
    }

    //滑动开始
    private void SlideStart(object obj) {
        // Tracking starts only when allowed, but the group resets below run on every press.
        if (m_CanSlide) {
            m_Sliding = true;
            m_InputPos = GetInputPos();
            m_FirstPos = GetInputPos();
        }

        // Only the first matching group is reset; the private chat branch also resets the groups
        // group's player list.
        if(m_ChatWindow.m_PlayerListGroup.isActive()) {
            m_ChatWindow.m_PlayerListGroup.InitPlayerListPos();
        }
        else if(m_ChatWindow.m_PrivateChatGroup.isActive()) {
            m_ChatWindow.m_PrivateChatGroup.InitPlayerListPos();
            m_ChatWindow.m_GroupsGroup.InitPlayerListPos();
        }
        else if (m_ChatWindow.m_GroupsGroup.m_GroupsList.activeSelf) {
            m_ChatWindow.m_GroupsGroup.InitGroupListPos();
        }
        else if (m_ChatWindow.m_FriendGroup.isShow()) {
            m_ChatWindow.m_FriendGroup.InitFriendListPos();
        }
    }

    private void SlideEnd(object obj) {
        m_Sliding = false;
        m_PanelScrollRect.vertical = true;
        float finalPosX = m_Content.transform.localPosition.x;
        // Snaps to the nearer end: x = -100 is at or past -88.5 and opens to -177, while x = -50
        // closes to 0.
        if (finalPosX <= m_LeftMaxPos / 2) {
            finalPosX = m_LeftMaxPos;
        }
        else {
            finalPosX = 0;
        }
        m_Content.transform.DOLocalMove(new Vector3(finalPosX, m_Content.transform.localPosition.y), m_ReturnSpeed).SetEase(Ease.Linear);
    }

}

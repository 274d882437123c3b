/*
 * Makes this object swipeable left or right, one flick per press. Once the pointer has gone more
 * than 40 px sideways from the press point, the content tweens to an edge, or back to 0 if it was
 * already off 0, and tracking stops. It locks vertical scrolling on either a ScrollRect three
 * levels up or, when none is there, a ScrollRectCopy two levels up, and restores it in SlideEnd.
 * SlideEnd snaps the content to the nearest rest position, and InitPos and InstantBack return it
 * to 0 from outside.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SlideDetecter2 : MonoBehaviour {
    /// <summary>
    /// Left rest position; the right one, m_RightMaxPos, is set in the inspector.
    /// </summary>
    private readonly float m_LeftMaxPos = -177;
    private readonly float m_ReturnSpeed = 0.3f;

    private Vector2 m_InputPos = new Vector2();
    private Vector2 m_FirstPos = new Vector2();
    private bool m_CanSlide = true;
    private ChatWindow m_ChatWindow;
    private DG.Tweening.Tween m_myTween;
    [SerializeField]
    private float m_RightMaxPos;
    private GameObject m_Content;
    private bool m_Sliding;
    /// <summary>
    /// True when no ScrollRect was found, so m_ScrollRectCopy is the scroller to lock and unlock.
    /// </summary>
    private bool newinf;
    private ScrollRect m_PanelScrollRect;
    private ScrollRectCopy m_ScrollRectCopy;
    /// <summary>
    /// When set, a horizontal swipe moves nothing and tracking continues.
    /// </summary>
    public bool noslide;
    private void Awake() {
        m_ChatWindow = UIManager.instance.GetUI<ChatWindow>();
        m_Content = gameObject;
        // A zero-length move to x = 0 puts the content at the closed position at once.
        m_myTween = m_Content.transform.DOLocalMoveX(0, 0);
    }
    private void Start() {
        m_PanelScrollRect = transform.parent.parent.parent.GetComponent<ScrollRect>();if (m_PanelScrollRect == null)
        {
            newinf = true;
            m_ScrollRectCopy = transform.parent.parent.GetComponent<ScrollRectCopy>();
        }
    }

    private void Update() {
        if (!m_Sliding) {
            return;
        }
        Vector2 InputPos = GetInputPos();
        float moveDistans = InputPos.x - m_InputPos.x;
        float SlideHorizontalMoveDis = InputPos.x - m_FirstPos.x;
        float SlideVerticalMoveDis = InputPos.y - m_FirstPos.y;
        // Both distances become absolute. The vertical test runs first, so a diagonal drag of over
        // 40 px each way cancels and closes instead of swiping.
        SlideHorizontalMoveDis = SlideHorizontalMoveDis > 0 ? SlideHorizontalMoveDis : SlideHorizontalMoveDis * -1;
        SlideVerticalMoveDis = SlideVerticalMoveDis > 0 ? SlideVerticalMoveDis : SlideVerticalMoveDis * -1;
        if (SlideVerticalMoveDis > 40) {
            m_Sliding = false;
            InitPos();
        }
        else if (SlideHorizontalMoveDis > 40) {
            if (!noslide)
            {
                // m_InputPos is only advanced here, so moveDistans is the signed distance from the
                // press: pressing at x 500 and reaching 450 gives -50, a leftward swipe.
                MoveHorizontal(moveDistans);
            }
            m_InputPos = InputPos;
        }
    }

    public void SetCanSlide(bool canSlide) {
        m_CanSlide = canSlide;
    }

    public void InitPos() {
        if (!m_Sliding) {
            // Builds a fresh linear tween to x = 0 and restarts it from its beginning.
            DG.Tweening.Tween returnTween = m_Content.transform.DOLocalMoveX(0, m_ReturnSpeed).SetEase(Ease.Linear);
            returnTween.Rewind(true);
            returnTween.Play();
        }
    }
    /// <summary>
    /// Returns to 0 without animation, keeping y and z.
    /// </summary>
    public void InstantBack() {
        m_Content.transform.localPosition = new Vector3(0, m_Content.transform.localPosition.y, m_Content.transform.localPosition.z);
    }
    private void MoveHorizontal(float posX) {
        if (!newinf)
        {
            m_PanelScrollRect.vertical = false;
        }
        else
        {
            m_ScrollRectCopy.vertical = false;
        }
        float newPosX = posX;
        // Any swipe while the content is off 0 closes it. From 0, the sign picks the edge, so -50
        // goes to -177. Coming from Update, posX exceeds 40 in size, so a zero delta does not
        // reach these tests.
        if (m_Content.transform.localPosition.x != 0) {
            newPosX = 0;
        } else if (m_Content.transform.localPosition.x == 0 && newPosX > 0) {
            newPosX = m_RightMaxPos;
        } else if (m_Content.transform.localPosition.x == 0 && newPosX < 0) {
            newPosX = m_LeftMaxPos;
        }
        m_myTween = m_Content.transform.DOLocalMoveX(newPosX, m_ReturnSpeed).SetEase(Ease.Linear);
        m_myTween.Rewind(true);
        m_myTween.Play();
        // Ends tracking, so each press produces at most one swipe.
        m_Sliding = false;
    }

    private Vector2 GetInputPos() {
        return new Vector2(Input.mousePosition.x, Input.mousePosition.y);
    }

    //滑动开始
    private void SlideStart(object obj) {
        if (m_CanSlide) {
            m_Sliding = true;
            m_InputPos = GetInputPos();
            m_FirstPos = GetInputPos();
        }

        if (m_ChatWindow.m_PlayerListGroup.isActive()) {
            m_ChatWindow.m_PlayerListGroup.InitPlayerListPos();
        }
        else if (m_ChatWindow.m_PrivateChatGroup.isActive()) {
            m_ChatWindow.m_PrivateChatGroup.InitChatListPos();
        }
        else if (m_ChatWindow.m_GroupsGroup.m_GroupsList.activeSelf) {
            m_ChatWindow.m_GroupsGroup.InitGroupListPos();
        }
        else if (m_ChatWindow.m_FriendGroup.isShow()) {
            m_ChatWindow.m_FriendGroup.InitFriendListPos();
        }
    }

    private void SlideEnd(object obj) {
        if (!newinf)
        {
            m_PanelScrollRect.vertical = true;
        }
        else
        {
            m_ScrollRectCopy.vertical = true;
        }
        
        float finalPosX = m_Content.transform.localPosition.x;
        // Left is tested first. For example, with m_RightMaxPos at 150, x = 100 passes 75 and
        // rests at 150, while x = 40 returns to 0.
        if (finalPosX <= m_LeftMaxPos / 2) {
            finalPosX = m_LeftMaxPos;
        }
        else if (finalPosX >= m_RightMaxPos / 2) {
            finalPosX = m_RightMaxPos;
        }
        else {
            finalPosX = 0;
        }
        m_Content.transform.DOLocalMove(new Vector3(finalPosX, m_Content.transform.localPosition.y), m_ReturnSpeed).SetEase(Ease.Linear);
    }

}

/*
 * Lays out a vertical list of items and opens an expandable context area under the selected item.
 * Opening it pushes the following items down and grows this panel by the target's growth.
 * Wait_SetFramePosition hides the context visuals and schedules SetFramePosition after 0.05
 * seconds. SetFramePosition positions every item, places Group_Context, optionally aligns the
 * scrollbar and sets the animation target. Update then grows Group_Context's height frame by frame
 * toward that target at an accelerating speed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

//! Abstract: 功能 Context 控制
//! Date    : 2014 10 03 Friday
public class PanelWithContext : MonoBehaviour
{
    public GameObject Target_GO;
    public Vector2 Initial_Size;
    public Vector2 Target_Initial_Size;

    public GameObject[] MoveFrame;
    public GameObject Group_Context;
    public GameObject m_Panel;

    public RectTransform m_rtItem;
    public Scrollbar m_Context_Scrollbar;
    public bool AutoAlignScrollbar = true;
    float Effect_Mask = 0;
    public bool Effect_ContextSmoothShow = true;
    float Effect_Mask_ToRange = 0;
    float ScollSpeed = 0f;
    public float ContextFrameSize = -37.5f; //ItemSize 33 + ContextFrameSpace 4.5 ;
    private int m_nowTargetNumber = 0;

    private void Update()
    {
        // Runs only while the height is below the target; each frame uses the speed and then
        // doubles it, capped at 10000, so starting at 10 the steps are 10, 20, 40 and so on times
        // deltaTime.
        if (Effect_Mask < Effect_Mask_ToRange)
        {
            Effect_Mask += Time.deltaTime * ScollSpeed;
            if (Effect_Mask >= Effect_Mask_ToRange)
            {
                Effect_Mask = Effect_Mask_ToRange;
            }
            Group_Context.GetComponent<RectTransform>().sizeDelta = new Vector2(Group_Context.GetComponent<RectTransform>().sizeDelta.x, Effect_Mask);
            ScollSpeed += ScollSpeed;
            if (ScollSpeed >= 10000)
            {
                ScollSpeed = 10000;
            }
        }
    }

    /// <summary>
    /// 選單長度調整
    /// </summary>
    void SetContextSize()
    {
        // With a valid selection the panel grows by the target's change from its initial size,
        // e.g. Initial 300x400 and a target grown from 300x100 to 300x250 gives 300x550; otherwise
        // it returns to Initial_Size.
        if (m_nowTargetNumber >= 0 && m_nowTargetNumber <= (MoveFrame.Length - 1))
        {
            this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(
                Initial_Size.x + Target_GO.GetComponent<RectTransform>().sizeDelta.x - Target_Initial_Size.x,
                Initial_Size.y + Target_GO.GetComponent<RectTransform>().sizeDelta.y - Target_Initial_Size.y);
        }
        else
        {
            this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(Initial_Size.x, Initial_Size.y);
        }
    }

    /// <summary>
    /// 隨選項長度調整每一個項目的新位置。
    /// </summary>
    /// <param name="p_nowTargetNumber"></param>
    void SetFramePosition(int p_nowTargetNumber)
    {
        Effect_Mask = 0;
        if (MoveFrame.Length <= 0)
        {
            return;
        }
        // Choosing the index already open, or one out of range, closes the context and stores -1,
        // so a second click on the same item toggles it shut.
        if (m_nowTargetNumber == p_nowTargetNumber ||
            p_nowTargetNumber < 0 ||
            p_nowTargetNumber > (MoveFrame.Length - 1))
        {
            Group_Context.SetActive(false);
            m_nowTargetNumber = p_nowTargetNumber = -1;
        }
        else
        {
            // The height starts at zero so Update can animate the opening.
            Group_Context.GetComponent<RectTransform>().sizeDelta = new Vector2(Group_Context.GetComponent<RectTransform>().sizeDelta.x, 0);
            Group_Context.SetActive(true);
            m_nowTargetNumber = p_nowTargetNumber;
        }
        SetContextSize();

        // The first item sits at -19, and each later item is one item height plus 1 lower.
        float Item_Y = -19.0f;
        float Nowy = 0;

        for (int i = 0; i < MoveFrame.Length; i++)
        {
            float NewPosition_Y = Item_Y + Nowy;
            if (p_nowTargetNumber >= 0 && p_nowTargetNumber <= MoveFrame.Length - 1)
            {
                if (i == p_nowTargetNumber)//是Context區域
                {
                    //現在項目位置+ContextY
                    float Context_Y = NewPosition_Y + Context_StartRange;
                    Group_Context.transform.localPosition = new Vector3(Group_Context.transform.localPosition.x, Context_Y, Group_Context.transform.localPosition.z);

                    //移動Scrollbar捲軸
                    float Scrollbat_ToY = ContextFrameSize * p_nowTargetNumber;//位置調整
                    if (AutoAlignScrollbar)
                    {
                        // Scrolls so the selected item is in view, e.g. a panel 500 high with
                        // index 4 and ContextFrameSize -37.5 gives (500 - 150) / 500 = 0.7.
                        m_Context_Scrollbar.value = ((m_Panel.GetComponent<RectTransform>().rect.height + Scrollbat_ToY) / m_Panel.GetComponent<RectTransform>().rect.height);
                    }
                    //效果調整
                    Effect_Mask_ToRange = Target_GO.GetComponent<RectTransform>().rect.height - Context_Range; //效果 Target長 - context遮罩範圍
                    // With smooth show off the height starts one unit short of the target, so
                    // Update closes the last unit within a few frames.
                    if (Effect_ContextSmoothShow == false)
                    {
                        Effect_Mask = Effect_Mask_ToRange - 1;
                    }
                    ScollSpeed = 10;// 平滑展開的速度
                    Group_Context.GetComponent<RectTransform>().sizeDelta = new Vector2(Group_Context.GetComponent<RectTransform>().sizeDelta.x, Effect_Mask);
                }
                else if (i == p_nowTargetNumber + 1)
                {
                    // The item after the target moves down by the target's height minus
                    // Context_Range, e.g. height 200 with the default -62 shifts it and every
                    // later item by 262.
                    NewPosition_Y += -Target_GO.GetComponent<RectTransform>().sizeDelta.y + Context_Range;
                    Nowy += -Target_GO.GetComponent<RectTransform>().sizeDelta.y + Context_Range;
                }
            }
            else
            {
                // With nothing selected, the scrollbar value is reset to 1 on each pass.
                m_Context_Scrollbar.value = 1;
            }
            Nowy += -(m_rtItem.rect.height + 1);//調整每一個項目之間的距離
            MoveFrame[i].transform.localPosition = new Vector3(MoveFrame[i].transform.localPosition.x, NewPosition_Y, MoveFrame[i].transform.localPosition.z);
        }
        // Restores the visuals hidden by Wait_SetFramePosition.
        Set_Context_View_Color_Alpha(1);
    }

    /// <summary>
    /// Negative by default; used both to size the opened context and to offset the items below it.
    /// </summary>
    public float Context_Range = -62f;
    public int Context_StartRange = 0;
    public Text[] m_Context_View_Text;
    public Image[] m_Context_View_Image;

    /// <summary>
    /// 設定Context檢視部分的淡入淡出效果
    /// </summary>
    /// <param name="m_Alpha"></param>
    public void Set_Context_View_Color_Alpha(float m_Alpha)
    {
        for (int i = 0; i < m_Context_View_Text.Length; i++)
        {
            m_Context_View_Text[i].color = new Color(m_Context_View_Text[i].color.r, m_Context_View_Text[i].color.g, m_Context_View_Text[i].color.b, m_Alpha);
        }
        for (int i = 0; i < m_Context_View_Image.Length; i++)
        {
            m_Context_View_Image[i].color = new Color(m_Context_View_Image[i].color.r, m_Context_View_Image[i].color.g, m_Context_View_Image[i].color.b, m_Alpha);
        }
    }

    /// <summary>
    /// Holds the index passed to the most recent Wait_SetFramePosition until the delayed call reads
    /// it.
    /// </summary>
    int waitSave_button_id;
    public void Wait_SetFramePosition(int button_id)
    {
        Set_Context_View_Color_Alpha(0);
        Group_Context.SetActive(true); //為了計算其他項目的X軸位置，因此需要把context設為TRUE
        // Cancelling a pending call debounces rapid clicks, so only the last button_id within 0.05
        // seconds is applied.
        if (IsInvoking("Start_SetFramePosition") == true)
        {
            CancelInvoke("Start_SetFramePosition");
        }
        waitSave_button_id = button_id;
        Invoke("Start_SetFramePosition", 0.05f);
    }
    void Start_SetFramePosition()
    {
        SetFramePosition(waitSave_button_id);
    }
}

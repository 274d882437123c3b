/*
 * Lets the player drag one of two farm frames vertically over the reels and snaps it to one of
 * four rows. Two mask images are kept sized to cover the area above the higher farm and below the
 * lower one. Pointer down raises the farm, shows its mask and hides the farm lines; drag moves it
 * within the row range; pointer up snaps it with a tween. The drag, pointer-down and pointer-up
 * handlers return at once while the game is playing. Each instance reads the other farm's instance
 * for positions and dimming, and now_posStage holds the chosen row.
 */
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Warship_DragFarm : MonoBehaviour
{
    //用來拖曳的農場
    public GameObject m_Farm;
    //農場的圖片
    public Image m_FarmImage;
    //每個農場上遮住其他線的黑色遮罩
    public GameObject m_LineMask;
    //農場上放下去時出現的黑色遮罩
    public GameObject m_Mask;
    //農場的GameMain
    public WarshipGameMain m_GameMain;
    //Image Material Shadow
    public Material Shadow;
    //另外一個農場
    public GameObject Other_Farm;
    //另外一個農場的圖片
    public Image Other_FarmImage;
    //另外一個農場的WARSHIP拖曳點
    public Warship_DragFarm Other_DragFarm;
    //向下拖曳會出現的上半部遮罩
    public Image UpMask;
    //向上拖曳會出現的底部遮量
    public Image DownMask;
    //兩農場重疊時會出現的遮罩
    public Image DoubleMask;
    //農場上當前的下注數量
    public Text betText;

    public GameObject Effect_Obj;

    //拖曳改變的移動速量
    public float m_Speed = 0.3f;

    //移動停止的Y位置
    private int[] pos = new int[4] { 108, 28, -52, -132 };
    //記錄Y移動的量
    private float deltaY;
    //記錄農場位置
    private int now_posStage;

    //農場高度
    private float FarmHight;
    
    /// <summary>
    /// Row 0 to 3, set as soon as a snap is chosen, before any tween finishes.
    /// </summary>
    public int getPosStage {
        get
        {
            return now_posStage;
        }
    }
    /// <summary>
    /// Reads the farm height used in the mask sizing and hides both masks each time the object is
    /// enabled.
    /// </summary>
    private void OnEnable()
    {
        FarmHight = m_FarmImage.rectTransform.sizeDelta.y;
        deltaY = m_Farm.transform.localPosition.y;

        m_LineMask.SetActive(false);
        m_Mask.SetActive(false);
    }

    public void OnMouseDrag(BaseEventData data)
    {
        if (m_GameMain.isPlaying)
        {
            return;
        }
        //因為來源是MOUSE,所以將它轉成PointerEventData
        PointerEventData pointer = (PointerEventData)data;

        // A move that would leave the range is dropped whole rather than clamped, so a fast drag
        // can stop short of the end row.
        if (m_Farm.transform.localPosition.y + pointer.delta.y >= pos[3])
        {
            if (m_Farm.transform.localPosition.y + pointer.delta.y <= pos[0])
            {
                m_Farm.transform.localPosition = new Vector3(m_Farm.transform.localPosition.x, m_Farm.transform.localPosition.y + pointer.delta.y, m_Farm.transform.localPosition.z);
            }
        }

        // The top mask height is 245 minus the top edge of the higher farm. With height 80 and the
        // higher farm at 108, it is 245 - 148 = 97.
        UpMask.rectTransform.sizeDelta = new Vector2(UpMask.rectTransform.sizeDelta.x, 245 - (m_Farm.transform.localPosition.y >= Other_Farm.transform.localPosition.y ? m_Farm.transform.localPosition.y + FarmHight / 2 : Other_Farm.transform.localPosition.y + FarmHight / 2));
        // The bottom mask height is 270 plus the bottom edge of the lower farm. With height 80 and
        // the lower farm at -132, it is 270 - 172 = 98.
        DownMask.rectTransform.sizeDelta = new Vector2(DownMask.rectTransform.sizeDelta.x, 270 + (m_Farm.transform.localPosition.y <= Other_Farm.transform.localPosition.y ? m_Farm.transform.localPosition.y - FarmHight / 2 : Other_Farm.transform.localPosition.y - FarmHight / 2));

        deltaY += pointer.delta.y;

        if (pointer.delta.y == 0)
        {
            return;
        }
    }
    /*******/
    public void OnPointerUp()
    {
        if (m_GameMain.isPlaying)
        {
            return;
        }
        //判斷位置,然後做移動
        if (m_Farm.transform.localPosition.y >= (pos[0] + pos[1]) / 2)
        {
            m_Farm.transform.DOLocalMoveY(pos[0], m_Speed).OnComplete(()=> {
                setDoubleMAsk();
            });

            // Masks are sized for the target row, not the current position, so they tween
            // alongside the farm.
            setUpDownMask(new Vector2(UpMask.rectTransform.sizeDelta.x, pos[0]));

            now_posStage = 0;
        }
        else if (m_Farm.transform.localPosition.y < (pos[0] + pos[1]) / 2)
        {
            if (m_Farm.transform.localPosition.y >= (pos[1] + pos[2]) / 2)
            {
                m_Farm.transform.DOLocalMoveY(pos[1], m_Speed).OnComplete(() => {
                    setDoubleMAsk();
                });

                setUpDownMask(new Vector2(UpMask.rectTransform.sizeDelta.x, pos[1]));

                now_posStage = 1;
            }
            else if (m_Farm.transform.localPosition.y < (pos[1] + pos[2]) / 2)
            {
                if (m_Farm.transform.localPosition.y >= (pos[2] + pos[3])/2)
                {
                    m_Farm.transform.DOLocalMoveY(pos[2], m_Speed).OnComplete(() => {
                        setDoubleMAsk();
                    });

                    setUpDownMask(new Vector2(UpMask.rectTransform.sizeDelta.x, pos[2]));

                    now_posStage = 2;
                }
                else
                {
                    m_Farm.transform.DOLocalMoveY(pos[3], m_Speed).OnComplete(() => {
                        setDoubleMAsk();
                    });
                    setUpDownMask(new Vector2(UpMask.rectTransform.sizeDelta.x, pos[3]));
                    now_posStage = 3;
                }
            }
        }

        // The drop mask hides once a row is chosen, while the tween may still be running.
        m_Mask.SetActive(false);
    }

    private void setDoubleMAsk()
    {
    }

    /// <summary>
    /// 最後會有停止的動畫
    /// </summary>
    private void setUpDownMask(Vector2 sizeData , bool isDoTween = true)
    {
        // Uses the same formulas as the drag, with sizeData.y as this farm's y; sizeData.x is
        // ignored. With isDoTween false, the sizes are set at once.
        Vector2 UpMaskSize = new Vector2(UpMask.rectTransform.sizeDelta.x, 245 - (sizeData.y >= Other_Farm.transform.localPosition.y ? sizeData.y + FarmHight / 2 : Other_Farm.transform.localPosition.y + FarmHight / 2));
        Vector2 DownMaskSize = new Vector2(DownMask.rectTransform.sizeDelta.x, 270 + (sizeData.y <= Other_Farm.transform.localPosition.y ? sizeData.y - FarmHight / 2 : Other_Farm.transform.localPosition.y - FarmHight / 2));
        if (isDoTween)
        {
            UpMask.rectTransform.DOSizeDelta(UpMaskSize, m_Speed);
            DownMask.rectTransform.DOSizeDelta(DownMaskSize, m_Speed);
        }
        else
        {
            UpMask.rectTransform.sizeDelta = UpMaskSize;
            DownMask.rectTransform.sizeDelta = DownMaskSize;
        }

    }
    /*******/
    public void OnPinterClickDown()
    {
        if (m_GameMain.isPlaying)
        {
            return;
        }

        m_Mask.SetActive(true);
        m_GameMain.ShowFarmsAllLine(false);
        // Stops a running snap tween so it won't pull the farm back during the new drag;
        // SetAsLastSibling draws this farm above its siblings.
        m_Farm.transform.DOKill();
        m_Farm.gameObject.transform.SetAsLastSibling();
    }

    public void SetLastFarmPos(int num)
    {
        // num must be 0 to 3 because it indexes pos. Farm and masks are placed at once, without a
        // tween.
        m_Farm.transform.localPosition = new Vector3(m_Farm.transform.localPosition.x, pos[num], m_Farm.transform.localPosition.z);
        now_posStage = num;
        setUpDownMask(new Vector2(UpMask.rectTransform.sizeDelta.x, pos[num]));
        setDoubleMAsk();
    }

    public void ShowLineMask(bool isShow)
    {
        m_LineMask.SetActive(isShow);
    }

    public void SetFarmHighLight(bool isHighLight , bool isOtherDownLight = false , bool isOtherHightLight = false )
    {
        // Moves the effect and then the farm to last sibling, so the farm ends above the effect
        // when both share a parent.
        if (isHighLight)
        {
            betText.color = new Color(1f, 1f, 1f);
            Effect_Obj.transform.SetAsLastSibling();
            m_Farm.gameObject.transform.SetAsLastSibling();
            m_FarmImage.material = UtilityConfig.GetGameSetting().HightLightMat;
        }
        else
        {
            m_FarmImage.material = null;
        }

        // The other farm is dimmed or restored first. isOtherHightLight then undims it and gives
        // it the highlight material, overriding isOtherDownLight.
        Other_DragFarm.setDownLight(isOtherDownLight);
        if (isOtherHightLight)
        {
            Other_DragFarm.setDownLight(false);
            Other_FarmImage.material = UtilityConfig.GetGameSetting().HightLightMat;
        }
    }

    public void SetBetCount(int betcount)
    {
        // Shows twice the bet count, or nothing for zero: a count of 5 shows "10".
        this.betText.text = betcount == 0 ? string.Empty:(betcount*2).ToString();
    }
    /// <summary>
    /// Shadow
    /// </summary>
    public void setDownLight(bool isDownLight)
    {
       
        // Dims with the Shadow material and grey text; false restores the default material and
        // white text.
        if (isDownLight)
        {
            m_FarmImage.material = Shadow;
            betText.color = new Color(0.3f, 0.3f, 0.3f);
        }
            
        else
        {
            m_FarmImage.material = null;
            betText.color = new Color(1f, 1f, 1f);
        }
    }
    /// <summary>
    /// 抓起來在放開的點[由MouseUp觸發]
    /// </summary>
    public void SpinSetOnPointerUp()
    {
        // Same row thresholds as OnPointerUp, but the farm jumps at once, the masks are set
        // without a tween, and this runs even while playing.
        if (m_Farm.transform.localPosition.y >= (pos[0] + pos[1]) / 2)
        {
            m_Farm.transform.localPosition = new Vector3(m_Farm.transform.localPosition.x,pos[0], m_Farm.transform.localPosition.z);

            setUpDownMask(new Vector2(UpMask.rectTransform.sizeDelta.x, pos[0]), false);

            now_posStage = 0;
        }
        else if (m_Farm.transform.localPosition.y < (pos[0] + pos[1]) / 2)
        {
            if (m_Farm.transform.localPosition.y >= (pos[1] + pos[2]) / 2)
            {
                m_Farm.transform.localPosition = new Vector3(m_Farm.transform.localPosition.x, pos[1], m_Farm.transform.localPosition.z);
                
                setUpDownMask(new Vector2(UpMask.rectTransform.sizeDelta.x, pos[1]), false);

                now_posStage = 1;
            }
            else if (m_Farm.transform.localPosition.y < (pos[1] + pos[2]) / 2)
            {
                if (m_Farm.transform.localPosition.y >= (pos[2] + pos[3]) / 2)
                {
                    m_Farm.transform.localPosition = new Vector3(m_Farm.transform.localPosition.x , pos[2], m_Farm.transform.localPosition.z);
                    
                    setUpDownMask(new Vector2(UpMask.rectTransform.sizeDelta.x, pos[2]), false);

                    now_posStage = 2;
                }
                else
                {
                    m_Farm.transform.localPosition = new Vector3(m_Farm.transform.localPosition.x , pos[3], m_Farm.transform.localPosition.z );

                    setUpDownMask(new Vector2(UpMask.rectTransform.sizeDelta.x, pos[3]), false);
                    
                    now_posStage = 3;
                }
            }
        }

        m_Mask.SetActive(false);
    }
}

/*
 * Draws one tile as a background image plus a face image picked from tileSprite by index, and
 * handles its hover lift and click area. tileSprite holds faces at tileID and backgrounds at
 * 39–42; 41 and 42 are used when the tile lies down. TileID, IsLieDown and IsBaoTile each redraw
 * through Show and keep the current face-up state, while SetType paints a fixed layout without
 * that state. CurState controls dimming, the hover lift and whether buttonObj receives pointer
 * events. transPos is the resting position that each hover tween uses.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class TileData : MonoBehaviour
{
    /// <summary> 
    /// 牌自身的状态 
    /// </summary>
    public enum TileState
    {
        NORMAL,
        NOACTIVE,
        CLICKABLE,
        FORCEHOVER,
    }

    /// <summary> 
    /// 牌ID 
    /// </summary>
    public int index;
    public Sprite[] tileSprite;

    //private
    private int frontID = 39;
    private int backID = 40;
    /// <summary>
    /// -1 means no face is assigned: Show and SetType then leave frontImage's previous sprite in
    /// place.
    /// </summary>
    private int tileID = -1;
    private bool isOnHover;
    private float frontSpriteOffset;
    private bool isShow = true;

    public Image backImage;
    public Image frontImage;
    public GameObject doraImage;
    public Image glowImage;
    public Image buttonImage;
    public GameObject buttonObj;
    /// <summary>
    /// Resting anchored position used as the baseline by Hover and UnHover; Awake, SetLocalPos and
    /// MoveTo update it.
    /// </summary>
    public Vector2 transPos = Vector2.zero;
    public int tileWidth = 93;
    public float tileHeight_Small = 46.7f;
    public int tileHeight_Big = 101;
    private RectTransform frontImageTrans;
    private TileState curState;
    private bool isLieDown;
    private bool isBaoTile;


    /// <summary>
    /// 牌状态
    /// </summary>
    public TileState CurState
    {
        get { return curState; }
        set
        {
            //超浮此卡
            if (value == TileState.NOACTIVE)
            {
                backImage.color = new Color(1, 1, 1, 0.33f);
                frontImage.color = new Color(1, 1, 1, 0.33f);
            }
            else
            {
                backImage.color = new Color(1, 1, 1, 1);
                frontImage.color = new Color(1, 1, 1, 1);
            }

            if (value == TileState.FORCEHOVER)
            {
                Hover();
            }
            else if (isOnHover)
            {
                UnHover();
            }

            //点击区域
            if (value == TileState.CLICKABLE || value == TileState.FORCEHOVER)
            {
                buttonObj.SetActive(true);
            }
            else
            {
                buttonObj.SetActive(false);
            }
            curState = value;
        }
    }
    public int TileID
    {
        get { return tileID; }
        set
        {
            tileID = value;
            Show(IsShow);
        }
    }
    public bool IsLieDown
    {
        get { return isLieDown; }
        set
        {
            isLieDown = value;
            frontID = value ? 41 : 39;
            backID = value ? 42 : 40;
            Show(IsShow);
        }
    }
    public bool IsBaoTile
    {
        get { return isBaoTile; }
        set
        {
            isBaoTile = value;
            Show(IsShow);
        }
    }
    /// <summary>
    /// Setting IsShow only stores the flag; call Show to redraw.
    /// </summary>
    public bool IsShow
    {
        get
        {
            return isShow;
        }
        set
        {
            isShow = value;
        }
    }

    void Awake()
    {
        // Records the prefab's placed position as the first hover baseline.
        transPos = GetComponent<RectTransform>().anchoredPosition;
        frontImageTrans = frontImage.gameObject.GetComponent<RectTransform>();

        // 攔截點擊按鈕時間
        EventTriggerListener.Get(buttonObj).onEnter += OnHoverEnter;
        EventTriggerListener.Get(buttonObj).onExit += OnHoverExit;
    }

    /// <summary>
    /// 设置图片
    /// </summary>
    /// <param name="tType"></param>
    public void SetType(TileType tType)
    {
        switch (tType)
        {
            case TileType.FRONT:
                frontImage.enabled = true;
                if (tileID != -1)
                {
                    frontImage.sprite = tileSprite[tileID];
                }
                // FRONT and BACK always use the upright backgrounds 39 and 40, even when IsLieDown
                // is set.
                backImage.sprite = tileSprite[39];
                if (doraImage != null)
                {
                    doraImage.SetActive(IsBaoTile);
                }
                break;
            case TileType.BACK:
                frontImage.enabled = true;
                if (tileID != -1)
                {
                    frontImage.sprite = tileSprite[tileID];
                }
                backImage.sprite = tileSprite[40];
                if (doraImage != null)
                {
                    doraImage.SetActive(false);
                }
                break;
            // The lying layouts hide the face completely; LIEUP leaves doraImage as it was.
            case TileType.LIEUP:
                frontImage.enabled = false;
                backImage.sprite = tileSprite[41];
                break;
            case TileType.LIEDOWN:
                frontImage.enabled = false;
                backImage.sprite = tileSprite[42];
                if (doraImage != null)
                {
                    doraImage.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// 显示正反
    /// </summary>
    /// <param name="enable"></param>
    public void Show(bool enable)
    {
        isShow = enable;
        if (enable)
        {
            backImage.sprite = tileSprite[frontID];
            frontImage.enabled = true;
            if (tileID != -1)
            {
                frontImage.sprite = tileSprite[tileID];
            }
            Vector2 anchoredPosition = frontImageTrans.anchoredPosition;
            // A lying tile's face is moved to y = 42; an upright face goes back to y = 0.
            anchoredPosition.y = IsLieDown ? 42 : 0f; //横牌有所偏移               
            frontImageTrans.anchoredPosition = anchoredPosition;
        }
        else
        {
            backImage.sprite = tileSprite[backID];
            frontImage.enabled = false;
        }
        if (doraImage != null)
        {
            // doraImage shows only on upright, face-up tiles whose IsBaoTile is set.
            if (!IsLieDown && IsShow)
            {
                doraImage.SetActive(IsBaoTile);
            }
            else
            {
                doraImage.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 更改颜色
    /// </summary>
    /// <param name="r"></param>
    /// <param name="g"></param>
    /// <param name="b"></param>
    public void SetColor(float r, float g, float b)
    {
        backImage.color = new Color(r, g, b);
    }

    /// <summary>
    /// 获取当前的颜色
    /// </summary>
    /// <returns></returns>
    public Color GetColor()
    {
        return backImage.color;
    }

    /// <summary>
    /// 设置位置
    /// </summary>
    /// <param name="posX"></param>
    /// <param name="posY"></param>
    public void SetLocalPos(float posX, float posY)
    {
        RectTransform rc = GetComponent<RectTransform>();
        Vector2 vec = rc.anchoredPosition;
        vec.x = posX;
        vec.y = posY;
        rc.anchoredPosition = vec;
        // Also resets scale to 1, undoing any scaling applied elsewhere.
        rc.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        transPos.x = posX;
        transPos.y = posY;
    }

    /// <summary>
    /// 显示光晕
    /// </summary>
    /// <param name="hasGlow"></param>
    public void ShowGlow(bool hasGlow)
    {
        glowImage.enabled = hasGlow;
    }

    /// <summary>
    /// 检查是否为宝牌
    /// </summary>
    /// <param name="tileIDs"></param>
    public void CheckBaoPai(List<int> tileIDs)
    {
        // A null list is only logged, and IsBaoTile keeps its previous value.
        if (tileIDs == null)
        {
            DebugLog.Instance.AddLog("tileIDs == null");
        }
        else
        {
            IsBaoTile = tileIDs.Contains(TileID);
        }
    }

    public void OnHoverEnter(GameObject go)
    {
        OnMouseHover();
    }
    public void OnHoverExit(GameObject go)
    {
        OnMouseExit();
    }

    /// <summary>
    /// 鼠标移动
    /// </summary>
    public void OnMouseHover()
    {
        if (curState != TileState.CLICKABLE) { return; }
    }
    /// <summary>
    /// 鼠标移出
    /// </summary>
    public void OnMouseExit()
    {
        // Only CLICKABLE tiles drop on exit; FORCEHOVER tiles stay raised until their state
        // changes.
        if (curState != TileState.CLICKABLE) { return; }
        UnHover();
    }

    /// <summary>
    /// 产生岭上牌动画
    /// </summary>
    /// <param name="fromX"></param>
    /// <param name="fromY"></param>
    /// <param name="targetX"></param>
    /// <param name="targetY"></param>
    /// <param name="time"></param>
    public void MoveTo(float fromX, float fromY, float targetX, float targetY, float time)
    {
        RectTransform rc = GetComponent<RectTransform>();
        Vector2 vec = rc.anchoredPosition;
        vec.x = fromX;
        vec.y = fromY;
        // Jumps to the start point, then tweens only Y with a bounce; X stays at fromX while
        // transPos records the target as the new hover baseline.
        rc.anchoredPosition = vec;
        transPos.x = targetX;
        transPos.y = targetY;
        Tween t = transform.DOLocalMoveY(targetY, time);
        t.SetEase(Ease.OutBounce);
    }

    /// <summary>
    /// 上
    /// </summary>
    private void Hover()
    {
        // Lifts the tile 10 units above the baseline over 0.1 s; because the target is absolute,
        // repeated calls still end at baseline + 10.
        Tween t = transform.DOLocalMoveY(transPos.y + 10, 0.1f);
        t.SetEase(Ease.OutCubic);
        isOnHover = true;
    }
    /// <summary>
    /// 下
    /// </summary>
    private void UnHover()
    {
        Tween t = transform.DOLocalMoveY(transPos.y, 0.1f);
        t.SetEase(Ease.InCubic);
        isOnHover = false;
    }
}

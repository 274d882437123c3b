/*
 * Recycles a fixed pool of item copies inside a ScrollRect, so a list of itemTotal entries can
 * scroll while only createItemCount objects exist. Init records the template, pool size and total,
 * and sizes the content. CreateItems then lays out the pool. After that, each Update compares the
 * content offset with _diffPosition, moves whichever item has scrolled off one end to the other
 * end, and asks its IInfiniteItem to show the new data index. When paging is on, Update also eases
 * the content to the nearest item boundary once no drag is active.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(ScrollRect))]
public class InfiniteScroll : UIBehaviour, IBeginDragHandler, IEndDragHandler
{
    [HideInInspector]
    public float fixDirection = 10f;
    /// <summary>
    /// -1 marks the item length as not read yet; itemSize fills it once from itemBase.
    /// </summary>
    private float _itemSize = -1f;
    public ScrollRect scrollRect;
    [SerializeField]
    private RectTransform itemBase;
    [SerializeField, Range(0, 30)]
    private int createItemCount = 3;
    [SerializeField]
    private bool initOnStart;
    private bool _isInited;
    [SerializeField, Range(0, 1000)]
    private int itemTotal = 5;

    //------------------------ここは公開しています -------------------------//
    [NonSerialized]
    public List<RectTransform> itemList = new List<RectTransform>();

    [HideInInspector]
    public bool isDraging;

    [HideInInspector]
    public bool isScrollFixing;

    /// <summary>
    /// Kept in creation order and never rotated, unlike itemList, which Update reorders to follow
    /// the on-screen order.
    /// </summary>
    public List<IInfiniteItem> infiniteItems = new List<IInfiniteItem>();

    /// <summary>
    /// Net count of forward recycles. It changes in step with _firstItemIndex and decides both
    /// where a recycled item is placed and which data index it gets.
    /// </summary>
    private int _currentItemCount;

    private int _firstItemIndex;

    private RectTransform _firstItem;

    private RectTransform _centerItem;

    private RectTransform _lastItem;

    /// <summary>
    /// Scroll offset already absorbed by recycling, always a multiple of itemSize. Update recycles
    /// whenever contentAnchoredPosition drifts a full item away from it.
    /// </summary>
    private float _diffPosition;

    public Direction direction;

    public ScrollPivot scrollPivot;

    [SerializeField]
    private bool isScrollPage;

    [HideInInspector]
    public float itemSpacing;

    private RectTransform _content
    {
        get { return scrollRect.content; }
    }

    private Scrollbar _scrollBar
    {
        get
        {
            if (vertical)
            {
                return scrollRect.verticalScrollbar;
            }
            return scrollRect.horizontalScrollbar;
        }
    }

    private bool vertical
    {
        get { return (direction == Direction.Vertical); }
    }

    /// <summary>
    /// Scrolling forward makes this value negative on both axes, which matches items laid out at
    /// itemSize * index. Writing it also zeroes the cross axis.
    /// </summary>
    private float contentAnchoredPosition
    {
        get
        {
            // 縦の場合はYを-1かける、横の場合はXをそのままにする
            return vertical ? -_content.anchoredPosition.y : _content.anchoredPosition.x;
        }
        set
        {
            _content.anchoredPosition = vertical ? new Vector2(0, -value) : new Vector2(value, 0);
        }
    }

    /// アイテム1個分のサイズ
    public float itemSize
    {
        get
        {
            // Cached on the first read with itemBase set and not refreshed afterwards, so after
            // that only itemSpacing can change the result.
            if (itemBase != null && _itemSize == -1f)
                _itemSize = vertical ? itemBase.sizeDelta.y : itemBase.sizeDelta.x;

            return _itemSize + itemSpacing;
        }
    }

    private float scrollRectSize
    {
        get
        {
            // アタッチしたScrollRectのサイズを取得（※縦の場合はy座標のみ）
            return vertical
                ? (scrollRect.transform as RectTransform).sizeDelta.y
                : (scrollRect.transform as RectTransform).sizeDelta.x;
        }
    }

    /// アイテムの出現割合 ※スクロール領域に対してアイテムを何個並べるか
    /// アタッチしているScrollRectからどれくらいアイテムを表示できるか
    public int rectLengthRatioItemCount
    {
        // Visible slot count, rounded up: a 500 viewport with itemSize 120 gives ceil(4.17) = 5.
        get { return (int) Mathf.Ceil(scrollRectSize / itemSize); }
    }

    public event Action OnCalculationDone;

    public bool isInited
    {
        get { return _isInited; }
    }

    //=============インデックス系=============//
    /// 何番目のアイテムから表示するのか設定できる
    public int firstItemIndex
    {
        get { return _firstItemIndex; }
        // Only moves the content; for example, 3 with itemSize 100 sets -300. _firstItemIndex
        // catches up in the next Update through the recycling loops.
        set { contentAnchoredPosition = value * -itemSize; }
    }

    /// 中心のアイテムのインデックス
    private int centerItemIndex
    {
        // With 5 visible slots and a first index of 2, the center is 2 + 5 / 2 = 4 (integer
        // division).
        get { return _firstItemIndex + rectLengthRatioItemCount / 2; }
    }

    /// 最後のアイテムのインデックス
    private int _lastItemIndex
    {
        get { return _firstItemIndex + (rectLengthRatioItemCount - 1); }
    }

    public int lastItemIndex
    {
        get { return _lastItemIndex; }
    }

    //=============アイテム参照系=============//
    /// 先頭のアイテム
    public RectTransform firstItem
    {
        get { return _firstItem; }
    }

    /// 中心のアイテム
    public RectTransform centerItem
    {
        get { return _centerItem; }
    }

    /// 最後のアイテム
    public RectTransform lastItem
    {
        get { return _lastItem; }
    }

    private void Awake()
    {
        if (scrollRect == null)
            scrollRect = GetComponent<ScrollRect>();
    }

    private void Start()
    {
        if (initOnStart)
        {
            // Init has to come first, because CreateItems activates items against itemTotal and
            // places them using itemSize from the template.
            Init(itemBase, createItemCount, itemTotal);
            CreateItems();
        }
    }

    // 初期化を行う
    public void Init(RectTransform itemBase, int createItemCount, int itemTotal)
    {
        this.itemBase = itemBase;
        this.createItemCount = createItemCount;
        this.itemTotal = itemTotal;
        // Setting this unblocks Update; no items are created here.
        _isInited = true;
        ContentResize();
    }

    //itemTotalを再設定して、スクロールを更新する
    public void UpdateItemTotal(int itemTotal)
    {
        // Ignored before Init or after ClearItems. Only the content length and the total change;
        // pooled items keep their active state until they are recycled or reset.
        if (!isInited)
        {
            return;
        }
        this.itemTotal = itemTotal;
        ContentResize();
    }

    /// 指定の数を生成し、アイテムリストに追加する
    public void CreateItems()
    {
        for (var index = 0; index < createItemCount; index++)
        {
            var item = Instantiate(itemBase);
            // Only the first instance becomes _firstItem, and only when no earlier reference
            // exists.
            _firstItem = _firstItem ?? item;
            // The center and last checks use the current _firstItemIndex, so they match only when
            // that index falls inside the pool.
            if (index == centerItemIndex)
            {
                _centerItem = item;
            }
            if (index == _lastItemIndex)
            {
                _lastItem = item;
            }
            item.SetParent(_content, false);
            item.name = index.ToString();
            // アイテムの位置を決める （縦の場合は*-1を取る）
            item.anchoredPosition = vertical ? new Vector2(0, -itemSize * index) : new Vector2(itemSize * index, 0);
            itemList.Add(item);
            // Pool slots beyond itemTotal stay hidden and get no data; for example, a total of 2
            // with a pool of 5 leaves three inactive.
            item.gameObject.SetActive(index < itemTotal);
            {
                var interItem = item.GetComponent<IInfiniteItem>();
                if (interItem != null)
                {
                    interItem.itemIndex = index;
                    if (index < itemTotal)
                        interItem.CreateData(index);
                    infiniteItems.Add(interItem);
                }
            }
        }
    }

    //itemListをクリアする
    public void ClearItems()
    {
        foreach (var item in itemList)
        {
            Destroy(item.gameObject);
        }
        // Returns to the pre-Init state, so Init and CreateItems must be called again before
        // Update resumes recycling.
        contentAnchoredPosition = 0;
        _firstItemIndex = 0;
        _currentItemCount = 0;
        _diffPosition = 0;
        _isInited = false;
        itemList.Clear();
        infiniteItems.Clear();
    }

    //データを更新する
    public void ReloadAllItemData()
    {
        for (var i = 0; i < infiniteItems.Count; i++)
        {
            infiniteItems[i].UpdateData(infiniteItems[i].itemIndex);
        }
        if (OnReload != null)
        {
            OnReload();
        }
    }

    //アイテムのオンオフをすべて書き換える
    public void ResetAllItemOnOff()
    {
        if (itemList.Count == 0)
        {
            return;
        }
        {
            // Uses the index of the item currently first in on-screen order as the base. Every
            // pooled item needs an IInfiniteItem here.
            var item = itemList[0].gameObject;
            var interItem = item.GetComponent<IInfiniteItem>();
            var firstIndex = interItem.itemIndex;
            for (var i = 0; i < itemList.Count; i++)
            {
                var nextitem = itemList[i].gameObject;
                var nextInterItem = nextitem.GetComponent<IInfiniteItem>();
                var index = firstIndex + i;
                // 一番上のアイテムの位置を基準に判定
                if (index < 0 || index >= itemTotal)
                {
                    nextitem.SetActive(false);
                }
                else
                {
                    nextitem.SetActive(true);
                }
                // Data is refreshed even for items just hidden, including indices outside the
                // total.
                nextInterItem.UpdateData(index);
            }
        }
    }

    //インデックスを振り直して、全てのデータを更新する
    public void ResetAllItemData()
    {
        for (var i = 0; i < infiniteItems.Count; i++)
        {
            // Assigns 0..n-1 by creation order, not by the current position in itemList.
            infiniteItems[i].itemIndex = i;
            infiniteItems[i].UpdateData(infiniteItems[i].itemIndex);
        }
    }

    public Action OnReload;

	/// インフェニットスクロールの更新処理
	/// 位置情報とアイテムを仕分けする
	void Update()
    {
        if (!isInited)
        {
            return;
        }
        // 上
		//スクロール中の位置を代入してる
        while (contentAnchoredPosition - _diffPosition <= -itemSize)
        {
			//現在のアイテムの位置、アイテムサイズ分減らしてる
            _diffPosition -= itemSize;
			//最初のアイテムのインデックスを上げてる
            _firstItemIndex++;
            // The references are refreshed only while the first index is in range; past either end
            // they keep their last values.
            if (_firstItemIndex < itemTotal && _firstItemIndex >= 0)
            {
				//first,center,lastになる子供を取っている
                _firstItem = _content.GetChild(_firstItemIndex % createItemCount) as RectTransform;
                _centerItem = _content.GetChild(centerItemIndex % createItemCount) as RectTransform;
                _lastItem = _content.GetChild(_lastItemIndex % createItemCount) as RectTransform;
            }
			//先頭のitemを消し、リストの最後にいれている
            var firstItem = itemList[0];
            itemList.RemoveAt(0);
            itemList.Add(firstItem);
            var pos = itemSize * createItemCount + itemSize * _currentItemCount;
			//位置だけを入れ替えてる
            firstItem.anchoredPosition = vertical ? new Vector2(0, -pos) : new Vector2(pos, 0);
			//先頭だったオブジェクトを更新してる
            UpdateItem(_currentItemCount + createItemCount, firstItem.gameObject);
            _currentItemCount++;
        }
        // 下
        while (contentAnchoredPosition - _diffPosition > 0)
        {
            _diffPosition += itemSize;
            _firstItemIndex--;
            if (_firstItemIndex < itemTotal && _firstItemIndex >= 0)
            {
                _firstItem = _content.GetChild(_firstItemIndex % createItemCount) as RectTransform;
                _centerItem = _content.GetChild(centerItemIndex % createItemCount) as RectTransform;
                _lastItem = _content.GetChild(_lastItemIndex % createItemCount) as RectTransform;
            }
            var lastItem = itemList[createItemCount - 1];
            // リストの最後尾にあるアイテムを先頭に持ってくる
            itemList.RemoveAt(createItemCount - 1);
            itemList.Insert(0, lastItem);
            _currentItemCount--;
            var pos = itemSize * _currentItemCount;
            lastItem.anchoredPosition = vertical ? new Vector2(0, -pos) : new Vector2(pos, 0);
            UpdateItem(_currentItemCount, lastItem.gameObject);
        }
        // Updateの末尾で完了を知らせる
        if (OnCalculationDone != null)
        {
            // One-shot: handlers run after the first inited Update that sees them and are then
            // removed, so a caller must subscribe again for each notice.
            OnCalculationDone();
            OnCalculationDone = null;
        }
		//スクロール終わった時に止める
        // アイテムとアイテムの中途半端な位置で止まらないように
        {
            // C# % keeps the sign of the dividend, so forward offsets give a negative remainder:
            // -270 with itemSize 100 yields -70. Being within 1 unit of a boundary counts as
            // settled.
            var modTimer = Mathf.Ceil(contentAnchoredPosition) % itemSize;
            isScrollFixing = Mathf.Abs(modTimer) > 1;
            // Snapping is skipped while dragging, when paging is off, when the first index is
            // negative, and once the last visible index reaches the final item.
            if (isDraging || !isScrollPage ||
                _firstItemIndex < 0 ||
                _lastItemIndex >= itemTotal - 1 ||
                !isScrollFixing)
            {
                return;
            }

            // Past half an item, the target is the far boundary. At -270, aaa is -100 and the step
            // is (-100 + 70) scaled, which pulls toward -300. Otherwise, at -230 the step adds 30
            // scaled, which pulls toward -200.
            if (Mathf.Abs(modTimer) > itemSize / 2)
            {
                // アイテム1個分を超えているかどうかで、勢いとかを加味した今の位置から
                // 真ん中となる位置を割り出す
                var aaa = itemSize * (contentAnchoredPosition > 0 ? 1 : -1);
                contentAnchoredPosition += (aaa - modTimer) * Time.deltaTime * fixDirection;
            }
            else
            {
                contentAnchoredPosition -= modTimer * Time.deltaTime * fixDirection;
            }
        }
    }

    /// アイテムの名前・位置を変え、登録したアイテムと同じ配置になるようにする
    private void UpdateItem(int index, GameObject whichItem)
    {
        // Out-of-range indices hide the item without touching its data.
        if (index < 0 || index >= itemTotal)
            whichItem.SetActive(false);
        else
        {
            whichItem.SetActive(true);
            var interItem = whichItem.GetComponent<IInfiniteItem>();
            if (interItem != null)
            {
                interItem.itemIndex = index;
                interItem.UpdateData(index);
                // OnReload fires once for each recycled item that has an IInfiniteItem.
                if (OnReload != null)
                {
                    OnReload();
                }
            }
        }
    }

    /// 指定のオブジェクトの現在位置を取得する
    private float GetAnchoredPosition(RectTransform obj)
    {
        return vertical ? -obj.anchoredPosition.y : obj.anchoredPosition.x;
    }

    //今のアイテムがScrollRectの中にいるかどうかを返す
    private bool IsInRectItem(RectTransform obj)
    {
        // Compares only the item's offset within the content against 0..scrollRectSize; the
        // content's own scroll offset is not read.
        return GetAnchoredPosition(obj) <= scrollRectSize && GetAnchoredPosition(obj) >= 0;
    }

    //スクロールバーのサイズを決める
    private void ContentResize()
    {
        var size = _content.sizeDelta;
        //縦横切り替えられるから、この判定をしています。
        if (vertical)
        {
            // No spacing follows the last item: itemSize 110 (spacing 10 included) and 5 items
            // give 540.
            size.y = itemSize * itemTotal - itemSpacing;
        }
        else
        {
            size.x = itemSize * itemTotal - itemSpacing;
        }
        _content.sizeDelta = size;
    }

    //ドラッグ開始時処理
    public void OnBeginDrag(PointerEventData data)
    {
        // Forwards the event to the ScrollRect and marks dragging, so Update holds off snapping.
        scrollRect.OnBeginDrag(data);
        isDraging = true;
    }
    //ドラッグ終了時処理
    public void OnEndDrag(PointerEventData data)
    {
        scrollRect.OnEndDrag(data);
        isDraging = false;
        // Sends SEND to the ScrollRect object and all its children; no receiver is required.
        scrollRect.BroadcastMessage("SEND", SendMessageOptions.DontRequireReceiver);
    }

    public enum Direction
    {
        Vertical,
        Horizontal
    };

    public enum ScrollPivot
    {
        Top,
        Center
    };
};

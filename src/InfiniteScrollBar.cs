/*
 * Relays drag start and end from a Scrollbar to that Scrollbar and to the linked InfiniteScroll,
 * keeping isDraging true so the list does not snap while the bar is held.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InfiniteScrollBar : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
	//ドラッグハンドラ
	public void OnBeginDrag(PointerEventData data)
	{
        scrollBar.OnBeginDrag(data);
        sourceInfiniteScroll.isDraging = true;
    }

    public void OnEndDrag(PointerEventData data)
    {
        // InfiniteScroll.OnEndDrag clears the flag again and also forwards the event to its
        // ScrollRect.
        sourceInfiniteScroll.isDraging = false;
		sourceInfiniteScroll.OnEndDrag(data);
    }

    [SerializeField]
    private Scrollbar scrollBar;
    
    [SerializeField]
    private InfiniteScroll sourceInfiniteScroll;
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 資訊內容管理器。
/// </summary>
public class Frame_News : MonoBehaviour
{
    /// <summary>
    /// 日期。
    /// </summary>
    public Text Text_Date;

    /// <summary>
    /// 標題。
    /// </summary>
    public Text Text_Title;

    /// <summary>
    /// 資訊資料。
    /// </summary>
    public BulletinTitleInfo Info;

    public ScrollRect Context_ScrollRect;
    /// <summary>
    /// Needs a ScrollRectDragChild on the same object; without one, this throws on start.
    /// </summary>
    void Start()
    {
        var _scroll = gameObject.GetComponent<ScrollRectDragChild>();
        _scroll.DragChildSet(Context_ScrollRect);
    }
}

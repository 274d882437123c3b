using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A scroll list that holds any number of rows but builds only the ones the player gets to. Each
/// entry (CloneData) keeps the prototype of its row and the callback that fills a built row. The
/// built rows are always one unbroken run of entries, firstindex to lastindex, made from their
/// prototypes under scrollRect.content in list order. Each frame the run grows by a row where the
/// view has reached the content's end or top; with borndown it grows toward the end by
/// borndowneachframe rows a frame. ClearUnactive drops the built rows that lie out of view.
/// </summary>
public class Infinity : MonoBehaviour
{
    public class CloneData
    {
        public RectTransform prototype;

        public Action<RectTransform> set;

        /// <summary>
        /// The built row, or null while the entry is not built.
        /// </summary>
        public RectTransform rect;

        public CloneData(RectTransform prototype, Action<RectTransform> set)
        {
            this.prototype = prototype;
            this.set = set;
        }
    }

    public ScrollRect scrollRect;

    public List<CloneData> list = new List<CloneData>();

    /// <summary>
    /// The first and the last built entry; with no row built, lastindex is firstindex - 1.
    /// </summary>
    public int firstindex;

    public int lastindex = -1;

    /// <summary>
    /// While set, rows are built toward the end, borndowneachframe a frame, whatever the view shows.
    /// </summary>
    public bool borndown;

    public int borndowneachframe = 1;

    /// <summary>
    /// While set, an entry added at the top is built at once when the built run reaches the top:
    /// a page of older rows is being put above the rows shown.
    /// </summary>
    public bool topbuilding;

    public int listcount
    {
        get { return list.Count; }
    }

    /// <summary>
    /// Adds an entry at the end, or at the top with attop. An entry at the end is built at once with
    /// build when the built run reaches the end; otherwise it waits until the run grows to it.
    /// </summary>
    public CloneData Add(RectTransform prototype, Action<RectTransform> set, bool attop = false, bool build = true)
    {
        CloneData data = new CloneData(prototype, set);
        if (attop)
        {
            list.Insert(0, data);
            firstindex++;
            lastindex++;
            if (topbuilding && firstindex == 1)
            {
                BuildTop();
            }
        }
        else
        {
            list.Add(data);
            if (build && lastindex == list.Count - 2)
            {
                BuildEnd();
            }
        }

        return data;
    }

    /// <summary>
    /// Puts an entry at index. Inside the built run, or at either end of it, it is built at once.
    /// </summary>
    public CloneData Insert(RectTransform prototype, Action<RectTransform> set, int index)
    {
        CloneData data = new CloneData(prototype, set);
        list.Insert(index, data);
        if (index < firstindex || (index == firstindex && lastindex < firstindex))
        {
            firstindex++;
            lastindex++;
        }
        else if (index <= lastindex + 1 && lastindex >= firstindex)
        {
            lastindex++;
            Build(index, index < lastindex
                ? list[index + 1].rect.GetSiblingIndex()
                : list[index - 1].rect.GetSiblingIndex() + 1);
        }

        return data;
    }

    public void Remove(int index)
    {
        CloneData data = list[index];
        Unbuild(data);
        list.RemoveAt(index);
        if (index < firstindex)
        {
            firstindex--;
            lastindex--;
        }
        else if (index <= lastindex)
        {
            lastindex--;
        }
    }

    /// <summary>
    /// Moves an entry to the top of the list; its row stays built when the built run starts at the
    /// top.
    /// </summary>
    public void SetAsFirst(CloneData data)
    {
        int index = list.IndexOf(data);
        bool built = data.rect != null;
        list.RemoveAt(index);
        if (index < firstindex)
        {
            firstindex--;
            lastindex--;
        }
        else if (index <= lastindex)
        {
            lastindex--;
        }

        list.Insert(0, data);
        if (firstindex == 0 && built)
        {
            data.rect.SetSiblingIndex(lastindex >= 0 ? list[1].rect.GetSiblingIndex() : 0);
            lastindex++;
        }
        else
        {
            Unbuild(data);
            firstindex++;
            lastindex++;
            if (firstindex == 1 && lastindex >= firstindex)
            {
                BuildTop();
            }
        }
    }

    public void Clear()
    {
        foreach (CloneData data in list)
        {
            Unbuild(data);
        }

        list.Clear();
        firstindex = 0;
        lastindex = -1;
    }

    /// <summary>
    /// Drops the built rows at either end of the run that lie wholly outside the view; they are
    /// built again when the view comes back to them.
    /// </summary>
    public void ClearUnactive()
    {
        float viewBottom, viewTop;
        Span(View, out viewBottom, out viewTop);
        while (firstindex <= lastindex && IsOutOfView(list[firstindex].rect, viewBottom, viewTop))
        {
            Unbuild(list[firstindex]);
            firstindex++;
        }

        while (lastindex >= firstindex && IsOutOfView(list[lastindex].rect, viewBottom, viewTop))
        {
            Unbuild(list[lastindex]);
            lastindex--;
        }
    }

    private void Update()
    {
        if (borndown)
        {
            for (int i = 0; i < borndowneachframe && lastindex < list.Count - 1; i++)
            {
                BuildEnd();
            }

            return;
        }

        float viewBottom, viewTop, contentBottom, contentTop;
        Span(View, out viewBottom, out viewTop);
        Span(scrollRect.content, out contentBottom, out contentTop);
        if (lastindex < list.Count - 1 && contentBottom >= viewBottom)
        {
            BuildEnd();
        }

        if (firstindex > 0 && contentTop <= viewTop)
        {
            BuildTop();
        }
    }

    private RectTransform View
    {
        get { return scrollRect.viewport != null ? scrollRect.viewport : (RectTransform)scrollRect.transform; }
    }

    private void BuildEnd()
    {
        lastindex++;
        if (lastindex == firstindex)
        {
            Build(lastindex, scrollRect.content.childCount);
        }
        else
        {
            Build(lastindex, list[lastindex - 1].rect.GetSiblingIndex() + 1);
        }
    }

    private void BuildTop()
    {
        firstindex--;
        if (firstindex == lastindex)
        {
            Build(firstindex, scrollRect.content.childCount);
        }
        else
        {
            Build(firstindex, list[firstindex + 1].rect.GetSiblingIndex());
        }
    }

    private void Build(int index, int siblingIndex)
    {
        CloneData data = list[index];
        RectTransform rect = Instantiate(data.prototype, scrollRect.content, false);
        rect.SetSiblingIndex(siblingIndex);
        rect.gameObject.SetActive(true);
        data.rect = rect;
        data.set(rect);
    }

    private static void Unbuild(CloneData data)
    {
        if (data.rect == null)
        {
            return;
        }

        // Taken out of the content at once, since the engine destroys it only at the end of the frame.
        data.rect.SetParent(null);
        Destroy(data.rect.gameObject);
        data.rect = null;
    }

    /// <summary>
    /// The vertical extent of a rect in world space.
    /// </summary>
    private static void Span(RectTransform rect, out float bottom, out float top)
    {
        float half = rect.rect.height / 2f * rect.lossyScale.y;
        bottom = rect.position.y - half;
        top = rect.position.y + half;
    }

    private static bool IsOutOfView(RectTransform rect, float viewBottom, float viewTop)
    {
        float bottom, top;
        Span(rect, out bottom, out top);
        return top < viewBottom || bottom > viewTop;
    }
}

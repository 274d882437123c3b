/*
 * Draws pay lines over a grid of symbol images. A line is a list of flat cell indices that orderX
 * and orderY turn into the two indices of slotMachine.SymbolAnims. Each cell's position is read in
 * this object's space, and cells in column 0 and column 4 also get a point out at this rect's
 * side. AddLine draws one styled line, while AddAllLine groups lines that share an end cell and
 * spreads each group apart vertically.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;

public class Warship_line : LinesController
{
    public WarshipSlotMachine slotMachine;
    public GameObject symbolMask;

    /// <summary>
    /// First SymbolAnims index for flat indices 0 to 29, with six indices per value: index 13 gives
    /// 2.
    /// </summary>
    private int[] orderX = new int[] {
		0,0,0,0,0,0,
		1,1,1,1,1,1,
		2,2,2,2,2,2,
		3,3,3,3,3,3,
		4,4,4,4,4,4
	};

    /// <summary>
    /// Second SymbolAnims index, cycling 0 to 5: index 13 gives 1, so cell 13 is SymbolAnims[2][1].
    /// </summary>
    private int[] orderY = new int[] {
		0,1,2,3,4,5,
		0,1,2,3,4,5,
		0,1,2,3,4,5,
		0,1,2,3,4,5,
		0,1,2,3,4,5
	};

    /// <summary>
    /// Switches every slot's GridLayoutGroup on or off. Callers turn them off while they briefly
    /// take images out of their grids and back on afterwards, so the grids hold still while an
    /// image is out.
    /// </summary>
    private void SetSlotsGroupEnable(bool enable)
    {
        var array = from g in slotMachine.slotMachine.slots select g.gridLayoutGroup;
        foreach (GridLayoutGroup g in array)
        {
            g.enabled = enable;
        }
    }

    /// <summary>
    /// Builds one line through the cells in list order and returns it after styling. With
    /// isreverse, for lists running toward column 0, a column-4 cell gets its edge point before it
    /// and a column-0 cell after it, keeping the points in drawing order.
    /// </summary>
    public UIMeshLine AddLine(List<int> symbolsIndex, int length, bool isreverse = false)
    {
        SetSlotsGroupEnable(false);
        Line line = new Line();
        List<LinePoint> pts = new List<LinePoint>();

        #region test
        foreach (var index in symbolsIndex)
        {
            Image image = slotMachine.SymbolAnims[orderX[index]][orderY[index]];
            Transform parent = image.transform.parent;
            int num = image.transform.GetSiblingIndex();
            // Because the world position is kept, anchoredPosition is read in this rect's space;
            // the parent and sibling index are put back afterwards.
            image.transform.SetParent(transform);
            if (isreverse)
            {
                if (orderX[index] == 4)
                {
                    pts.Add(new LinePoint(new Vector2(GetComponent<RectTransform>().sizeDelta.x / 2f, image.rectTransform.anchoredPosition.y)));
                }
                pts.Add(new LinePoint(image.rectTransform.anchoredPosition));
                if (orderX[index] == 0)
                {
                    pts.Add(new LinePoint(new Vector2(GetComponent<RectTransform>().sizeDelta.x / -2f, image.rectTransform.anchoredPosition.y)));
                }
            }
            else
            {
                if (orderX[index] == 0)
                {
                    pts.Add(new LinePoint(new Vector2(GetComponent<RectTransform>().sizeDelta.x / -2f, image.rectTransform.anchoredPosition.y)));
                }
                pts.Add(new LinePoint(image.rectTransform.anchoredPosition));
                if (orderX[index] == 4)
                {
                    pts.Add(new LinePoint(new Vector2(GetComponent<RectTransform>().sizeDelta.x / 2f, image.rectTransform.anchoredPosition.y)));
                }
            }
            image.transform.SetParent(parent);
            image.transform.SetSiblingIndex(num);
        }
        SetSlotsGroupEnable(true);
        line.points = pts.ToArray();
        var test = AddLine(line);
        test.m_width = 5f;
        test.fillLineJoint = true;
        test.fillDivideAngle = 1f;
        test.fillRatio = .5f;
        test.transform.SetAsLastSibling();

        return test;
        #endregion
    }

    /// <summary>
    /// Lines at positions below num are keyed by their first cell, and the rest by their last cell;
    /// lines with the same key form one group for addAllLine. With num 1, [0,6,12] at position 0 is
    /// keyed 0, and [17,11,5] at position 1 is keyed 5.
    /// </summary>
    public void AddAllLine(List<List<int>> allLineSymbolsIndex, int num)
    {
        Dictionary<int, List<List<int>>> d = new Dictionary<int, List<List<int>>>();
        for (int i = 0; i < allLineSymbolsIndex.Count; i++)
        {
            if (i >= num)
            {
                if (d.ContainsKey(allLineSymbolsIndex[i][allLineSymbolsIndex[i].Count - 1]))
                {
                    d[allLineSymbolsIndex[i][allLineSymbolsIndex[i].Count - 1]].Add(allLineSymbolsIndex[i]);
                }
                else
                {
                    List<List<int>> newl = new List<List<int>>();
                    newl.Add(allLineSymbolsIndex[i]);
                    d.Add(allLineSymbolsIndex[i][allLineSymbolsIndex[i].Count - 1], newl);
                }
            }
            else
            {
                if (d.ContainsKey(allLineSymbolsIndex[i][0]))
                {
                    d[allLineSymbolsIndex[i][0]].Add(allLineSymbolsIndex[i]);
                }
                else
                {
                    List<List<int>> newl = new List<List<int>>();
                    newl.Add(allLineSymbolsIndex[i]);
                    d.Add(allLineSymbolsIndex[i][0], newl);
                }
            }
        }

        foreach (List<List<int>> ls in d.Values)
        {
            addAllLine(ls);
        }
    }

    /// <summary>
    /// Draws each line of a group, giving all of its points one vertical offset set by the line's
    /// place in the group, so overlapping lines appear side by side.
    /// </summary>
    private void addAllLine(List<List<int>> listSymbolsIndex)
    {
        #region test
        for (int l = 0; l < listSymbolsIndex.Count; l++)
        {
            SetSlotsGroupEnable(false);
            Line line = new Line();
            List<LinePoint> pts = new List<LinePoint>();
            foreach (var index in listSymbolsIndex[l])
            {
                Image image = slotMachine.SymbolAnims[orderX[index]][orderY[index]];
                Transform parent = image.transform.parent;
                int num = image.transform.GetSiblingIndex();
                image.transform.SetParent(transform);
                float FirstYpos = 80.0f;
                float space = FirstYpos / (listSymbolsIndex.Count + 1);
                float start = image.rectTransform.anchoredPosition.y - FirstYpos / 2;
                float pos = start + space * (l + 1);
                // Direction comes from the first two indices, so every line needs at least two. A
                // line whose first index is larger is treated as reversed, as in AddLine.
                bool isReverse = listSymbolsIndex[l][0] > listSymbolsIndex[l][1] ? true : false;

                if (isReverse)
                {
                    if (orderX[index] == 4)
                    {
                        pts.Add(new LinePoint(new Vector2(GetComponent<RectTransform>().sizeDelta.x / 2f, pos)));
                    }
                    pts.Add(new LinePoint(new Vector2(image.rectTransform.anchoredPosition.x, pos)));
                    if (orderX[index] == 0)
                    {
                        pts.Add(new LinePoint(new Vector2(GetComponent<RectTransform>().sizeDelta.x / -2f, pos)));
                    }
                }
                else
                {
                    if (orderX[index] == 0)
                    {
                        pts.Add(new LinePoint(new Vector2(GetComponent<RectTransform>().sizeDelta.x / -2f, pos)));
                    }
                    pts.Add(new LinePoint(new Vector2(image.rectTransform.anchoredPosition.x, pos)));
                    if (orderX[index] == 4)
                    {
                        pts.Add(new LinePoint(new Vector2(GetComponent<RectTransform>().sizeDelta.x / 2f, pos)));
                    }
                }
                image.transform.SetParent(parent);
                image.transform.SetSiblingIndex(num);
            }
            SetSlotsGroupEnable(true);
            line.points = pts.ToArray();
            var test = AddLine(line);
            test.transform.SetAsLastSibling();
        }
        #endregion
    }
}

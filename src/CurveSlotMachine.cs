using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A slot machine whose reels move along curves: each reel is a column of symbol cells laid out
/// by a grid, and a spin moves it in steps. A step's curve gives, over the curve's time, how many
/// cells the column has moved down (1 for a step that brings one new symbol in; 0 at the end of a
/// bounce). Each time the column passes a whole cell, the cell that left at the bottom comes back
/// in at the top, and the reel's effect sets its symbol (isDown true; false for a cell that comes
/// back in at the bottom when the column moves up).
/// </summary>
public class CurveSlotMachine : MonoBehaviour
{
    /// <summary>
    /// One reel: the column that holds its cells, and the grid that lays them out.
    /// </summary>
    [Serializable]
    public class Slot
    {
        public RectTransform rectTransform;
        public GridLayoutGroup gridLayoutGroup;
    }

    public Slot[] slots;

    public int SlotCount
    {
        get { return slots.Length; }
    }

    /// <summary>
    /// One coroutine for each reel, for the caller to start. Reel i takes the curve of each step
    /// from getCurves[i] until it gives null, and then stops in place; onEnd runs when the last
    /// reel has stopped.
    /// </summary>
    public IEnumerator[] Spin(Func<AnimationCurve>[] getCurves, Action<bool, Transform>[] effects, Action onEnd)
    {
        IEnumerator[] spins = new IEnumerator[slots.Length];
        int running = slots.Length;
        Action onSlotEnd = () =>
        {
            running--;
            if (running == 0 && onEnd != null)
                onEnd();
        };
        for (int i = 0; i < slots.Length; i++)
        {
            spins[i] = SpinSlot(slots[i], getCurves[i], effects[i], onSlotEnd);
        }
        return spins;
    }

    private IEnumerator SpinSlot(Slot slot, Func<AnimationCurve> getCurve, Action<bool, Transform> effect, Action onSlotEnd)
    {
        RectTransform column = slot.rectTransform;
        Vector2 home = column.anchoredPosition;
        float cell = slot.gridLayoutGroup.cellSize.y + slot.gridLayoutGroup.spacing.y;

        AnimationCurve curve;
        while ((curve = getCurve()) != null)
        {
            Keyframe[] keys = curve.keys;
            float duration = keys.Length > 0 ? keys[keys.Length - 1].time : 0f;
            float time = 0f;
            int shifted = 0;
            while (true)
            {
                float moved = curve.Evaluate(Mathf.Min(time, duration));
                // Whole cells count toward zero, so a small move up or down before or after a
                // step (a wind-up, a bounce) brings no new symbol in.
                int whole = (int)moved;
                for (; shifted < whole; shifted++)
                {
                    Transform bottom = column.GetChild(column.childCount - 1);
                    bottom.SetAsFirstSibling();
                    effect(true, bottom);
                }
                for (; shifted > whole; shifted--)
                {
                    Transform top = column.GetChild(0);
                    top.SetAsLastSibling();
                    effect(false, top);
                }
                column.anchoredPosition = new Vector2(home.x, home.y - (moved - shifted) * cell);

                yield return null;
                if (time >= duration)
                    break;
                time += Time.deltaTime;
            }
        }
        column.anchoredPosition = home;
        onSlotEnd();
    }
}

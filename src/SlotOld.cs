/*
 * Spins one reel of StateSpriteSheet cells laid out by a GridLayoutGroup. Each step shifts every
 * symbol one cell down, puts a queued answer or a random symbol in cell 0, lifts the grid one cell
 * via padding and tweens it back to zero. Steps chain until SpinStop fills the answer queue and
 * its last entry has been placed; a non-null queue is what marks the reel as spinning.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.Serialization;

public class SlotOld : MonoBehaviour
{
    public enum Mode
    {
        Mask,
        Fill,
    }

    public Mode mode;

    /// <summary>
    /// 圖片集
    /// </summary>
    public StateSpriteSheet[] stateSpriteSheets;
    UnityEngine.UI.Image[] images;

    public int[] randomItem;

    Queue<int> m_queueAnswer;

    public bool isSpining => m_queueAnswer != null;

    public GridLayoutGroup gridLayoutGroup;

    public Action<int, Func<int>, Action<int>, Action> onSpinShow;

    private void Awake()
    {
        stateSpriteSheets = GetComponentsInChildren<StateSpriteSheet>();
        images = stateSpriteSheets.Select(sss => sss.GetComponent<UnityEngine.UI.Image>()).ToArray();

        onSpinShow = (count, getter, setter, onEnd) =>
        {
            // count 0 is the first step (0.3s InBack), a negative count the last (0.3s OutBack),
            // and any other step is a 0.1s Linear move.
            if (count == 0)
            {
                MakeDOTweenSpinShow(Ease.InBack, 0.3f, overshoot: 1.70158f)(getter, setter, onEnd);
            }
            else if (count < 0)
            {
                MakeDOTweenSpinShow(Ease.OutBack, 0.3f, overshoot: 1.70158f)(getter, setter, onEnd);
            }
            else
            {
                MakeDOTweenSpinShow(Ease.Linear, 0.1f, overshoot: 1.70158f)(getter, setter, onEnd);
            }
        };
    }

    public static System.Action<Func<int>, Action<int>, Action> MakeDOTweenSpinShow(Ease ease, float time, System.Action callBack = null, float overshoot = 1.70158f)
    {
        return (getSlotY, setSlotY, onEnd) =>
        {
            DOTween.To(getSlotY.Invoke, setSlotY.Invoke, 0, time).OnComplete(() =>
            {
                onEnd();
                if (callBack != null) callBack();
            }).SetEase(ease, overshoot);
        };
    }

    public void Set(int[] showIndexs)
    {
        for (int i = 0; i < showIndexs.Length; i++)
        {
            stateSpriteSheets[i].gears.Index = showIndexs[i];
        }
    }

    public void SpinStart(Action onStop = null)
    {
        if (isSpining)
        {
            return;
        }

        m_queueAnswer = new Queue<int>();
        SpinLoop(onStop, 0);
    }

    public void SpinStop(int[] answers)
    {
        if (!isSpining)
        {
            return;
        }

        // Reversed so the last answer enters first and is pushed furthest: answers {a,b,c} enter
        // as c, b, a, leaving cells 0..2 showing a, b, c. An empty array leaves the reel drawing
        // random symbols.
        List<int> array = new List<int>(answers);
        array.Reverse();
        m_queueAnswer = new Queue<int>(array);
    }

    void SpinLoop(Action onStop, int count)
    {
        // One answer left means this step places the final symbol, then clears the queue and
        // reports the stop.
        if (m_queueAnswer.Count == 1)
        {
            SpinShow(-count, () =>
            {
                m_queueAnswer = null;
                if (onStop != null)
                    onStop();
            });
        }
        else
        {
            SpinShow(count, () => { SpinLoop(onStop, count); });
        }
        // The continuation above captures count, and this increment runs before the tween ends, so
        // the next step receives count + 1.
        ++count;
    }

    void SpinShow(int count, System.Action onStop)
    {
        for (int i = stateSpriteSheets.Length - 1; i > 0; i--)
        {
            stateSpriteSheets[i].gears.Index = stateSpriteSheets[i - 1].gears.Index;
        }
        if (m_queueAnswer.Count > 0)
        {
            int answer = m_queueAnswer.Dequeue();
            Set(new int[] { answer });
        }
        else
        {
            if (randomItem == null || randomItem.Length == 0)
            {
                Set(new int[] { UnityEngine.Random.Range(0, stateSpriteSheets[0].gears.List.Count) });
            }
            else
            {
                int index = UnityEngine.Random.Range(0, randomItem.Length);
                int ran = randomItem[index];
                Set(new int[] { ran });
            }
        }
        SlotMoveY((int)(-gridLayoutGroup.cellSize.y - gridLayoutGroup.spacing.y));
        onSpinShow(count, () => gridLayoutGroup.padding.top, SlotMoveY, onStop);
    }

    void SlotMoveY(int y)
    {
        if (mode == Mode.Fill)
        {
            // amount runs from 1 at the lifted start to 0 at rest: with cell height 80 and spacing
            // 10, y = -45 gives 0.5, half filling both end cells.
            float amount = y / (-gridLayoutGroup.cellSize.y - gridLayoutGroup.spacing.y);
            images[0].fillAmount = 1f - amount;
            images[images.Length - 1].fillAmount = amount;
        }

        gridLayoutGroup.padding.top = y;

        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }
}

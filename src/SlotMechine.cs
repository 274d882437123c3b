/*
 * Drives a row of SlotOld reels. TrySpinStart and TrySpinStop walk the reels through one shared
 * SpinTempo schedule, starting each reel or handing it its answer column, and refuse when the
 * spinning flag disagrees. When the last running reel halts, the flag clears and the completion
 * callbacks fire. SlotPlay and SlotPlay2 start or stop each cell's symbol animation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

public class SlotMechine : MonoBehaviour
{
    SlotOld[] m_slots;

    [XmlAttribute("test")]
    public string test = string.Empty;

    public List<SlotOld> listSlot
    {
        get
        {
            // Filled on first access, which SpinTempo's constructor makes in Awake; the spin
            // callbacks rely on m_slots being set. Each access returns a new list copy.
            if (m_slots == null)
                m_slots = GetComponentsInChildren<SlotOld>();
            return new List<SlotOld>(m_slots);
        }
    }

    public Action<Action<int>> onSpinShowStart;
    public Action<Action<int>> onSpinShowStop;

    public bool isSpining { get; private set; }

    public void Awake()
    {
        // One SpinTempo, rate 0.5, serves both start and stop, so reels stop in the same order
        // they start.
        onSpinShowStart = onSpinShowStop = new SpinTempo(this, 0.5f).Tempo;
    }

    public void SlotInit(int[][] answer)
    {
        for (int i = 0; i < listSlot.Count; i++)
        {
            listSlot[i].Set(answer[i]);
        }
    }

    public bool TrySpinStart(Action callBack = null)
    {
        if (isSpining)
            return false;
        isSpining = true;

        foreach (var slot in listSlot)
        {
            foreach (var item in slot.stateSpriteSheets)
            {
                if (item.gears.Gear)
                {
                    item.gears.Gear.Play(false);
                }
            }
        }

        int spiningCount = 0;
        // callBack and the onEnd stored by TrySpinStop both run only when the count of spinning
        // reels drops back to zero.
        onSpinShowStart(index =>
        {
            m_slots[index].SpinStart(() =>
            {
                if (--spiningCount == 0)
                {
                    isSpining = false;
                    if (callBack != null)
                        callBack();
                    if (onEnd != null)
                        onEnd();
                }
            });
            if (++spiningCount == m_slots.Length)
            {

            }
        });

        return true;
    }

    Action onEnd;

    public bool TrySpinStop(int[][] answers, Action callBack = null)
    {
        if (!isSpining)
            return false;

        onEnd = callBack;

        onSpinShowStop(index =>
        {
            m_slots[index].SpinStop(answers[index]);
        });

        return true;
    }

    /// <summary>
    /// 播放表演
    /// </summary>
    public void SlotPlay(bool[][] play, bool showFirstSymbol = true)
    {
        for (int i = 0; i < play.Length; i++)
        {
            for (int j = 0; j < play[i].Length; j++)
            {
                listSlot[i].stateSpriteSheets[j].gears.Gear.Play(play[i][j]);
                if (showFirstSymbol)
                {
                    listSlot[i].stateSpriteSheets[j].gears.Gear.gears.Index = 0;
                }
            }
        }
    }

    public void SlotPlay2(int[] answer)
    {
        for (int i = 0; i < listSlot.Count; i++)
        {
            for (int j = 0; j < listSlot[i].stateSpriteSheets.Length - 1; j++)
            {
                listSlot[i].stateSpriteSheets[j].gears.Gear.gears.Index = 0;
                // Positions are numbered row by row: with 5 reels, position 7 is cell 1 of reel 2.
                // The last cell of each reel is skipped.
                listSlot[i].stateSpriteSheets[j].gears.Gear.Play(new List<int>(answer).Contains(j * listSlot.Count + i));
            }
        }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Warship game: five reels of six symbols under two farms, each farm covering three rows that
/// the player drags it to. A spin sends the bet and the farm rows; the reels stop on the server's
/// symbols, then the winning lines are drawn and the score is collected through the slot menu.
/// </summary>
public class WarshipGameMain : MonoBehaviour
{
    public SlotMenu slotMenu;
    public WarshipSlotMachine slotMachine;
    public Warship_line lines;

    /// <summary>
    /// The two farms, left (first) and right.
    /// </summary>
    public Warship_DragFarm[] farms;

    private bool m_isPlaying = false;
    private int m_machineId;
    private int m_unfull;
    private List<int> m_symbols = new List<int>();
    private List<List<int>> m_winLines = new List<List<int>>();
    private int m_leftLineCount;
    private Action m_allStop;

    /// <summary>
    /// True while the reels turn and until the round's score is collected.
    /// </summary>
    public bool isPlaying
    {
        get { return m_isPlaying; }
    }

    private void Awake()
    {
        slotMenu.onSpin.AddListener(menu => Spin());
        slotMenu.onAllstop = AllStop;
        slotMenu.onBetChange.AddListener(delegate (int bet, int betMoney)
        {
            foreach (Warship_DragFarm farm in farms)
            {
                farm.SetBetCount(bet);
            }
        });
    }

    /// <summary>
    /// The row (0 to 3) that each farm covers, left farm first.
    /// </summary>
    public int[] getFarmIDx()
    {
        int[] idx = new int[farms.Length];
        for (int i = 0; i < farms.Length; i++)
        {
            idx[i] = farms[i].getPosStage;
        }
        return idx;
    }

    /// <summary>
    /// Puts the farms on the rows of the last bet; a seat never bet on keeps them where they are.
    /// </summary>
    public void setFarmsPos(List<int> lastBetFrames)
    {
        if (lastBetFrames == null)
        {
            return;
        }
        for (int i = 0; i < farms.Length && i < lastBetFrames.Count; i++)
        {
            farms[i].SetLastFarmPos(lastBetFrames[i]);
        }
    }

    public void SetSeatData(int machineId, int unfull, Stack<int>[] symbol)
    {
        m_machineId = machineId;
        m_unfull = unfull;
        m_symbols = new List<int>();
        foreach (Stack<int> reel in symbol)
        {
            int[] popOrder = reel.ToArray();
            Array.Reverse(popOrder);
            m_symbols.AddRange(popOrder);
        }
        slotMenu.SetMachineNum(machineId);
    }

    /// <summary>
    /// Shows the seat's symbols: the reels turn once and stop on them at once.
    /// </summary>
    public void EnterGame()
    {
        m_winLines = new List<List<int>>();
        m_isPlaying = true;
        Action<Stack<int>[]> setResult;
        Action allStop;
        slotMachine.Spin(() =>
        {
            m_isPlaying = false;
            slotMenu.Idle();
        }, out setResult, out allStop);
        setResult(ToReels(m_symbols));
        allStop();
    }

    /// <summary>
    /// Draws (or clears) the lines of the last win and the farms' line masks.
    /// </summary>
    public void ShowFarmsAllLine(bool isShow)
    {
        ClearLines();
        foreach (Warship_DragFarm farm in farms)
        {
            farm.ShowLineMask(isShow && m_winLines.Count > 0);
        }
        if (isShow && m_winLines.Count > 0)
        {
            lines.AddAllLine(m_winLines, m_leftLineCount);
        }
    }

    public void StopShowAllLine()
    {
        ShowFarmsAllLine(false);
    }

    /// <summary>
    /// Starts a spin with the menu's bet on both farms.
    /// </summary>
    public void Spin()
    {
        if (m_isPlaying)
        {
            return;
        }
        // Coins that do not cover the bet: the menu has asked for a deposit, and nothing is sent.
        if (!slotMenu.CheckMoney())
        {
            slotMenu.Idle();
            return;
        }
        StopShowAllLine();
        m_isPlaying = true;
        // The auto-play count is what is left after this spin; the menu stops auto play at 0.
        if (slotMenu.isAutoPlay && slotMenu.AutoCount != int.MaxValue)
        {
            slotMenu.AutoCount--;
        }
        Action<Stack<int>[]> setResult;
        SWARSHIPSpinResponse result = null;
        slotMachine.Spin(() => StartCoroutine(RoundEnd(result)), out setResult, out m_allStop);

        CWARSHIPSpinRequest request = new CWARSHIPSpinRequest();
        request.setSeatid(User.instance.seatData.CurrentSeatData.getSeatId());
        request.setHalltype(User.instance.GameType);
        request.setBetcount(slotMenu.SlotBet.Bet);
        request.setFarms(new List<int>(getFarmIDx()));
        MessageHandler.instance.send(MessageTypeID.C_WARSHIP_SPIN, MessageTypeID.S_WARSHIP_SPIN, request, delegate (object obj)
        {
            result = obj as SWARSHIPSpinResponse;
            if (result == null || !MessageErrorCodeManager.instance.CheckReturnSucess(result.getErrorCode().ToString(), MessageBoxPos.Msg))
            {
                result = null;
                m_allStop();
                setResult(ToReels(m_symbols));
                return;
            }
            m_symbols = result.getSymbol();
            setResult(ToReels(m_symbols));
            if (slotMenu.isAutoAllstop)
            {
                m_allStop();
            }
            slotMenu.ShowAllstopBtn();
        }, null, false, ModuleIDType.DYNAMIC, string.Empty, TimeoutState.TIMEOUT_NONE);
    }

    private void AllStop()
    {
        if (m_allStop != null)
        {
            m_allStop();
        }
    }

    /// <summary>
    /// After the reels stop: the winning lines and score, the collect (which adds the round to the
    /// record), then the next auto spin or the idle menu.
    /// </summary>
    private IEnumerator RoundEnd(SWARSHIPSpinResponse result)
    {
        m_allStop = null;
        if (result != null)
        {
            m_unfull = result.getUnfull();
            m_winLines = result.getWinLines() ?? new List<List<int>>();
            m_leftLineCount = result.getLeftLineCount();
            ShowFarmsAllLine(true);
            MagicRecord.SetOneData(result, ref slotMenu.mOneRecordData);
            slotMenu.Score = result.getScore();
            yield return slotMenu.WaitScore();
        }
        m_isPlaying = false;
        if (result != null && slotMenu.CheckAutoPlay())
        {
            Spin();
        }
        else
        {
            slotMenu.Idle();
        }
    }

    private void ClearLines()
    {
        for (int i = lines.transform.childCount - 1; i >= 0; i--)
        {
            Transform child = lines.transform.GetChild(i);
            if (child.GetComponent<UIMeshLine>() != null)
            {
                Destroy(child.gameObject);
            }
        }
    }

    /// <summary>
    /// The 30 symbols, 6 a reel, as one stack a reel, so that each reel pops its last symbol first.
    /// </summary>
    public static Stack<int>[] ToReels(List<int> symbol)
    {
        Stack<int>[] reels = new Stack<int>[5];
        for (int i = 0; i < reels.Length; i++)
        {
            reels[i] = new Stack<int>(symbol.GetRange(i * 6, 6));
        }
        return reels;
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Magic game: five reels of seven symbols, of which the screen's 18 show (Response.order).
/// The slot menu's spin (its onSpin, which the screen's prefab wires to Spin) sends the bet through
/// MagicGameNetwork; the reels stop on the reply's screen, then the won score is collected through
/// the slot menu.
/// </summary>
public class MagicGameMain : MonoBehaviour
{
    /// <summary>
    /// The spins of spinAnimator: the reels turn until the reply comes, then stop on its screen.
    /// </summary>
    private const int SPIN_TURN = 0;
    private const int SPIN_STOP = 1;

    public SlotMenu slotMenu;
    public SpinAnimator spinAnimator;
    public MagicGameNetwork network;

    /// <summary>
    /// True while the reels turn and until the round's score is collected.
    /// </summary>
    private bool m_isPlaying = false;

    /// <summary>
    /// Lays the seat's screen (18 symbols, as a spin reply has them) out on the reels.
    /// </summary>
    public void EnterGame(List<int> symbols)
    {
        SMAGICSpinResponse seat = new SMAGICSpinResponse();
        seat.setErrorCode((int)MessageErrorCode.SUCCESS);
        seat.setScreensymbol(symbols);
        int[][] reels = new Response(seat).screen;
        // A reel's cells go from the top, its rows from the bottom.
        foreach (int[] reel in reels)
        {
            Array.Reverse(reel);
        }
        spinAnimator.SlotMachine.SetSymbol(reels);
        m_isPlaying = false;
    }

    /// <summary>
    /// Starts a spin with the menu's bet; without a bet, or with coins that do not cover it (the
    /// menu has asked for a deposit then), nothing is sent.
    /// </summary>
    public void Spin()
    {
        if (m_isPlaying)
        {
            return;
        }
        if (slotMenu.SlotBet.Bet <= 0 || !slotMenu.CheckMoney(slotMenu.SlotBet.BetMoney))
        {
            slotMenu.Idle();
            return;
        }
        m_isPlaying = true;
        // The auto-play count is what is left after this spin; the menu stops auto play at 0.
        if (slotMenu.isAutoPlay && slotMenu.AutoCount != int.MaxValue)
        {
            slotMenu.AutoCount--;
        }
        spinAnimator.index = SPIN_TURN;
        network.SendSpin(Stop, slotMenu.SlotBet.Bet, slotMenu.GetAutoPlayData<MAGICOption>());
    }

    /// <summary>
    /// The reels stop on the reply's screen, then the round ends.
    /// </summary>
    private void Stop(Response response)
    {
        spinAnimator.result = response.screenResult;
        spinAnimator.OnEnd.RemoveAllListeners();
        spinAnimator.OnEnd.AddListener(delegate
        {
            spinAnimator.OnEnd.RemoveAllListeners();
            StartCoroutine(RoundEnd(response));
        });
        spinAnimator.index = SPIN_STOP;
    }

    /// <summary>
    /// The round's score shows on the menu and is collected, then the next auto spin or the idle
    /// menu.
    /// </summary>
    private IEnumerator RoundEnd(Response response)
    {
        slotMenu.Score = int.Parse(response.spinResponse.getScore());
        yield return slotMenu.WaitScore();
        m_isPlaying = false;
        if (slotMenu.CheckAutoPlay())
        {
            Spin();
        }
        else
        {
            slotMenu.Idle();
        }
    }
}

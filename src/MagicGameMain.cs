using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Magic game: five reels of seven symbols, of which the screen's 18 show (Response.order).
/// The slot menu's spin (its onSpin, which the screen's prefab wires to Spin) sends the bet through
/// MagicGameNetwork; the reels stop on the reply's screen, its won lines are drawn and its bonus
/// game played (A: the wild cubes move onto the cells they turn wild, on the bonus screen, whose
/// lines are drawn; B: a crystal picked; C: three crystals and a final one picked; D: MagicBonusD's
/// boxes), each ending on its total, which stays until the next button (MagicEvent's) unless auto
/// play goes on; then the won score is collected through the slot menu. Under auto play the picks
/// are made for the player, unless it stops at bonus games.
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
    public LinesController lines;
    /// <summary>
    /// The two wild cubes (wildTransform 0 and 1), then the 18 cells that they move to.
    /// </summary>
    public MagicWildAll wildAll;
    public MagicBonusTotalScore bonusTotal;
    public Magic_CrystalControl crystal;
    /// <summary>
    /// The five crystals, in the order of Magic_CrystalControl's.
    /// </summary>
    public Button[] crystals;
    /// <summary>
    /// Bonus D's boxes, copied for each bonus D (a play takes the opened boxes from its list).
    /// </summary>
    public MagicBonusD bonusD;

    private int m_pick = -1;
    private bool m_next;

    /// <summary>
    /// True while the reels turn and until the round's score is collected.
    /// </summary>
    private bool m_isPlaying = false;

    private void Awake()
    {
        for (int i = 0; i < crystals.Length; i++)
        {
            int p = i;
            crystals[i].onClick.AddListener(() => m_pick = p);
        }
    }

    /// <summary>
    /// The next button: a bonus game's total goes.
    /// </summary>
    public void Next()
    {
        m_next = true;
    }

    /// <summary>
    /// Lays the seat's screen (18 symbols, as a spin reply has them) out on the reels.
    /// </summary>
    public void EnterGame(List<int> symbols)
    {
        SMAGICSpinResponse seat = new SMAGICSpinResponse();
        seat.setErrorCode((int)MessageErrorCode.SUCCESS);
        seat.setScreensymbol(symbols);
        SetScreen(new Response(seat).screen);
        m_isPlaying = false;
    }

    private void SetScreen(int[][] screen)
    {
        int[][] reels = Array.ConvertAll(screen, reel => (int[])reel.Clone());
        // A reel's cells go from the top, its rows from the bottom.
        foreach (int[] reel in reels)
        {
            Array.Reverse(reel);
        }
        spinAnimator.SlotMachine.SetSymbol(reels);
    }

    /// <summary>
    /// The cell of the screen (0 to 17) on the reels.
    /// </summary>
    private Transform Cell(int cell)
    {
        int[] at = Response.order[cell];
        return spinAnimator.SlotMachine.Slots[at[0]].GetComponentsInChildren<GearsSprite>()[6 - at[1]].transform;
    }

    /// <summary>
    /// Draws each won line through its winning cells, with its number (from 1); null clears them.
    /// </summary>
    private void ShowLines(MAGICLineResult result)
    {
        for (int i = lines.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(lines.transform.GetChild(i).gameObject);
        }
        if (result == null)
        {
            return;
        }
        foreach (MAGICBingoLine won in result.lines)
        {
            Line line = new Line();
            line.points = won.screenidx.ConvertAll(cell => new LinePoint(Cell(cell).localPosition)).ToArray();
            UIMeshLine drawn = lines.AddLine(line);
            drawn.name = "Line" + (won.lineid + 1);
            Text number = new GameObject("Number", typeof(RectTransform)).AddComponent<Text>();
            number.transform.SetParent(drawn.transform, false);
            number.text = (won.lineid + 1).ToString();
        }
    }

    /// <summary>
    /// A crystal picked by the player (by the game under auto play) lights.
    /// </summary>
    private IEnumerator Pick()
    {
        crystal.gameObject.SetActive(true);
        m_pick = -1;
        yield return new WaitWhile(() => m_pick < 0 && !slotMenu.isAutoPlay);
        crystal.SetPress(m_pick >= 0 ? m_pick : UnityEngine.Random.Range(0, crystals.Length));
        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// Shows a bonus game's total, which stays until the next button unless auto play goes on.
    /// </summary>
    private IEnumerator Total(IEnumerator show)
    {
        crystal.gameObject.SetActive(false);
        m_next = false;
        yield return show;
        yield return new WaitWhile(() => !m_next && !slotMenu.isAutoPlay);
        bonusTotal.gameObject.SetActive(false);
    }

    /// <summary>
    /// Plays the spin's bonus game on the screen.
    /// </summary>
    private IEnumerator Bonus(Response response, MAGICBounsResult bonus)
    {
        if (bonus.bonusA != null)
        {
            SetScreen(response.screenBonusA);
            ShowLines(null);
            List<int> wilds = bonus.bonusA.getBonusWildIdxList();
            for (int i = 0; i < wilds.Count; i++)
            {
                yield return wildAll.Play(i, 2 + wilds[i]);
                yield return wildAll.PlayEnd(i, 2 + wilds[i]);
            }
            ShowLines(response.bonusAlineResult);
            yield return Total(bonusTotal.Start(response.bonusAlineResult == null ? 0 : response.bonusAlineResult.totalscore));
        }
        if (bonus.bonusB != null)
        {
            yield return Pick();
            yield return Total(bonusTotal.Start(bonus.bonusB.getSelectMoney()));
        }
        if (bonus.bonusC != null)
        {
            int sum = 0;
            foreach (MAGICBonusCResult round in bonus.bonusC.getResultList())
            {
                yield return Pick();
                sum += round.getSelectMoney();
                yield return bonusTotal.Start(sum);
            }
            yield return Pick();
            MAGICBonusCFinalResult final = bonus.bonusC.getFinalSelect();
            yield return Total(final.isMultiple() ? bonusTotal.Start(sum, final.getValue(), bonus.bonusC.getTotalScore()) : bonusTotal.Start(bonus.bonusC.getTotalScore()));
        }
        if (bonus.bonusD != null)
        {
            MagicBonusD boxes = Instantiate(bonusD, bonusD.transform.parent);
            foreach (Button item in boxes.items)
            {
                item.onClick.AddListener(() => boxes.ItemClick(item));
            }
            boxes.gameObject.SetActive(true);
            yield return boxes.Play(bonus.bonusD.getMultipleList(), bonus.bonusD.getResultList(), () => slotMenu.isAutoPlay, score => slotMenu.Score = score);
            int total = bonus.bonusD.getTotalScore();
            Destroy(boxes.gameObject);
            yield return Total(boxes.multiple > 0 ? bonusTotal.Start(boxes.itemScore, boxes.multiple, total) : bonusTotal.Start(total));
        }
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
        ShowLines(null);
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
    /// The won lines show and the bonus game plays; the round's score shows on the menu and is
    /// collected, then the next auto spin or the idle menu.
    /// </summary>
    private IEnumerator RoundEnd(Response response)
    {
        ShowLines(response.lineResult);
        if (response.spinResponse.getBouns() != null)
        {
            // Auto play set to stop at a bonus game leaves its picks to the player.
            yield return slotMenu.CheckAutoPlayBonusStop();
            yield return Bonus(response, response.spinResponse.getBouns());
        }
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

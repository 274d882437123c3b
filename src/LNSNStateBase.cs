using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A state of the LNSN machine (the normal game, the bonus game). It reaches the machine's parts
/// by their names, keeps the running spin (its bet, its reply, the reels stopped so far and the
/// reels that dragons turned wild) and lays screens out on the reels. The screen of a reply has 25
/// cells, five a reel (cell = reel * 5 + row).
/// </summary>
public abstract class LNSNStateBase
{
    /// <summary>
    /// The cells that each reel has in a screen.
    /// </summary>
    public const int REEL_CELLS = 5;

    protected LNSNSlotMachine _controller;
    protected LnsnUI lnsnUI;

    /// <summary>
    /// The reply that the state plays; LNSNSlotMachine sets it.
    /// </summary>
    public SLNSNSpinResponse spinResponse;

    protected int _betCount;
    /// <summary>
    /// The reels stopped so far in this spin.
    /// </summary>
    protected int stopCount;
    protected bool isStartSpin;
    protected bool isStopSpin;
    /// <summary>
    /// The reels that a dragon turned wild in this spin.
    /// </summary>
    protected bool[] showWildAry;

    protected LNSNStateBase(LNSNSlotMachine controller, LnsnUI ui)
    {
        _controller = controller;
        lnsnUI = ui;
        // A state plays at the game's bet; a bonus game takes the bet of the spin that started it.
        _betCount = controller.gameData.BetCount;
        showWildAry = new bool[controller.slotList.Count];
    }

    #region the machine's parts
    protected List<LNSNSlot> slotList { get { return _controller.slotList; } }
    protected int slotLen { get { return _controller.slotList.Count; } }
    protected LNSNGameData m_gameData { get { return _controller.gameData; } }
    protected DramaController dramaController { get { return _controller.dramaController; } }
    protected Image[] slotAryBG_Image { get { return _controller.slotAryBG_Image; } }
    protected Sprite[] slotAryBG_Sprite { get { return _controller.slotAryBG_Sprite; } }
    protected GameObject waitingBonusObj { get { return _controller.waitingBonusObj; } }
    protected Image waitingImage { get { return _controller.waitingImage; } }
    protected Sprite[] waitingSprite { get { return _controller.waitingSprite; } }
    protected Animator dragonGod { get { return _controller.dragonGod; } }
    protected Animator bonusGameStart_Word { get { return _controller.bonusGameStart_Word; } }
    protected Animator bonusGameStart { get { return _controller.bonusGameStart; } }
    protected Text bonusGameEnd_Text { get { return _controller.bonusGameEnd_Text; } }
    protected Transform bonusGameEnd_Transparent { get { return _controller.bonusGameEnd_Transparent; } }
    protected Transform bonusGameEnd_Word { get { return _controller.bonusGameEnd_Word; } }
    protected RectTransform[] dragonBreakSymbol_RectTransformAry { get { return _controller.dragonBreakSymbol_RectTransformAry; } }
    protected RectTransform[] wildBreakSymbol_RectTransformAry { get { return _controller.wildBreakSymbol_RectTransformAry; } }
    protected RectTransform[] jasperBreakSymbol_RectTransformAry { get { return _controller.jasperBreakSymbol_RectTransformAry; } }
    protected Sprite extraSprite { get { return _controller.extraSprite; } }
    protected RectTransform WayScore_RectTransform { get { return _controller.WayScore_RectTransform; } }
    protected Text WayScoreText { get { return _controller.WayScoreText; } }
    protected GameObject bonusComboGroup { get { return _controller.bonusComboGroup; } }
    protected Image bonusComboImage { get { return _controller.bonusComboImage; } }
    protected Text bonusComboIndexText { get { return _controller.bonusComboIndexText; } }
    protected Text bonusComboScoreText { get { return _controller.bonusComboScoreText; } }
    #endregion

    /// <summary>
    /// Lays answer (a 25-cell screen) out on the reels and shows the wild cover of each reel that
    /// a dragon of dragonList turns wild. Either may be null.
    /// </summary>
    public virtual void Begin(int[] answer, List<LNSNDragonInfo> dragonList)
    {
        if (answer != null)
        {
            for (int i = 0; i < slotLen; i++)
            {
                slotList[i].SetSymbols(ReelAnswer(answer, i));
            }
        }
        if (dragonList != null)
        {
            foreach (LNSNDragonInfo dragon in dragonList)
            {
                showWildAry[dragon.wheelidx] = dragon.showild;
                slotList[dragon.wheelidx].SetWildEffect(dragon.showild);
            }
        }
    }

    /// <summary>
    /// Sets every reel spinning for a spin of betCount bets; the wild covers of the last spin go.
    /// </summary>
    public virtual void StartSpin(int betCount)
    {
        _betCount = betCount;
        stopCount = 0;
        isStartSpin = true;
        isStopSpin = false;
        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_Dragon_Start, false, 0, 0.8f);
        for (int i = 0; i < slotLen; i++)
        {
            showWildAry[i] = false;
            slotList[i].SetWildEffect(false);
            slotList[i].StartSpin();
        }
    }

    /// <summary>
    /// Keeps the reply of the running spin.
    /// </summary>
    public virtual void ReceiveSpinResponse(SLNSNSpinResponse response)
    {
        spinResponse = response;
    }

    /// <summary>
    /// Runs once the reels spin, until the reels are told to stop.
    /// </summary>
    protected abstract IEnumerator AfterStartSpin();

    /// <summary>
    /// Stops the reels one after another on the spin's screen.
    /// </summary>
    protected abstract IEnumerator DelayStopAllSpin();

    /// <summary>
    /// Called by each reel as it stops.
    /// </summary>
    protected abstract void OnStopSpinFinished();

    protected abstract IEnumerator ShowResult();

    /// <summary>
    /// Called by the DramaController when the result's dramas have all played.
    /// </summary>
    public abstract void AllDramaExecuteFinished();

    /// <summary>
    /// True when every reel is there and spinning, so that the reels can be stopped.
    /// </summary>
    protected bool CheckSlotList()
    {
        if (slotList == null || slotList.Count == 0)
        {
            return false;
        }
        foreach (LNSNSlot slot in slotList)
        {
            if (slot == null || !slot.IsSpinning)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The five cells of reel in screen; cells that screen lacks are 0.
    /// </summary>
    protected static int[] ReelAnswer(IList<int> screen, int reel)
    {
        int[] answer = new int[REEL_CELLS];
        for (int i = 0; i < REEL_CELLS && reel * REEL_CELLS + i < screen.Count; i++)
        {
            answer[i] = screen[reel * REEL_CELLS + i];
        }
        return answer;
    }

    /// <summary>
    /// One way that covers the cells of all ways (each once, in the order met) and pays their sum;
    /// its symbol is that of the first way. No ways give an empty way that pays 0.
    /// </summary>
    public static LNSNBingoWay CombineAllWayToOne(List<LNSNBingoWay> ways)
    {
        LNSNBingoWay all = new LNSNBingoWay();
        if (ways == null || ways.Count == 0)
        {
            return all;
        }
        all.symbolid = ways[0].symbolid;
        foreach (LNSNBingoWay way in ways)
        {
            AddCells(all, way);
            all.score += way.score;
        }
        return all;
    }

    /// <summary>
    /// The ways of one symbol joined into one, which covers their cells (each once) and pays
    /// their sum; the symbols come in the order of their first way.
    /// </summary>
    public static List<LNSNBingoWay> CheckAndCombineSameWay(List<LNSNBingoWay> ways)
    {
        List<LNSNBingoWay> combined = new List<LNSNBingoWay>();
        foreach (LNSNBingoWay way in ways)
        {
            LNSNBingoWay same = combined.Find(w => w.symbolid == way.symbolid);
            if (same == null)
            {
                same = new LNSNBingoWay();
                same.symbolid = way.symbolid;
                combined.Add(same);
            }
            AddCells(same, way);
            same.score += way.score;
        }
        return combined;
    }

    private static void AddCells(LNSNBingoWay to, LNSNBingoWay from)
    {
        foreach (int cell in from.screenidx)
        {
            if (!to.screenidx.Contains(cell))
            {
                to.screenidx.Add(cell);
            }
        }
    }

    /// <summary>
    /// The dragons that turn their reel wild swim over it: the reel counts as wild from now on in
    /// this spin, and the dragon shows for swimDragonTime.
    /// </summary>
    protected IEnumerator PlaySwimDragonAnimation(List<LNSNDragonInfo> info)
    {
        List<Animator> swimming = new List<Animator>();
        foreach (LNSNDragonInfo dragon in info)
        {
            if (!dragon.showild)
            {
                continue;
            }
            showWildAry[dragon.wheelidx] = true;
            Animator swimDragon = _controller.swimDragonAry[dragon.wheelidx];
            swimDragon.gameObject.SetActive(true);
            swimDragon.Play("Swim");
            swimming.Add(swimDragon);
        }
        if (swimming.Count == 0)
        {
            yield break;
        }

        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_Dragon_Appear, false, 0, 0.8f);
        yield return new WaitForSeconds(_controller.swimDragonTime);
        foreach (Animator swimDragon in swimming)
        {
            swimDragon.gameObject.SetActive(false);
        }
    }
}

using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs a baccarat table on the screen from the server's step notices: shuffle, burn, bets, the
/// deal, the squeeze, the third cards and the result, with the cards shown by Bacr_PokerShow, the
/// bets by Bacr_Table and the results on the bead plate.
/// </summary>
public class BacrMainConsole : MonoBehaviour
{
    /// <summary>
    /// The notices shown while the table waits; each is an object in waitTexts.
    /// </summary>
    public enum WaitTextKind
    {
        Waiting = 0,
        Shuffle = 1,
    }

    public Bacr_PokerShow pokerShow;
    public Bacr_Table table;
    public Bacr_BoardDraw board;

    /// <summary>
    /// By WaitTextKind.
    /// </summary>
    public GameObject[] waitTexts;
    public GameObject redCardIcon;
    public Text roundText;
    public Text pointText_P;
    public Text pointText_B;
    public Text winText;

    private Bacr_DataBase.GamblingStep m_NowStep = Bacr_DataBase.GamblingStep.SERVER_IDLE;

    /// <summary>
    /// The step the table is in, as the server last said.
    /// </summary>
    public Bacr_DataBase.GamblingStep NowStep
    {
        get { return m_NowStep; }
    }

    private Bacr_DataBase DataBase
    {
        get { return InstanceMaker<Bacr_DataBase>.Instance; }
    }

    public void SetWaitingText(bool show, WaitTextKind kind)
    {
        waitTexts[(int)kind].SetActive(show);
    }

    public void SetRedCardIcon(bool show)
    {
        redCardIcon.SetActive(show);
    }

    /// <summary>
    /// Says a side's point (0 to 9) and shows it.
    /// </summary>
    public void GetPointSound(Bacr_PokerShow.WhosTrun who, int point)
    {
        if (who == Bacr_PokerShow.WhosTrun.Player)
        {
            pointText_P.text = point.ToString();
            AudioManager.instance.EffectSound_Play((EffectSound)((int)EffectSound.Play_event_VOICE_BCR_W01_PL0dian + point), false, 0, 0.8f);
        }
        else
        {
            pointText_B.text = point.ToString();
            AudioManager.instance.EffectSound_Play((EffectSound)((int)EffectSound.Play_event_VOICE_BCR_W01_BK0dian + point), false, 0, 0.8f);
        }
    }

    /// <summary>
    /// The table as it stands when the player sits: step, bets, road, cards and red card.
    /// </summary>
    public void OnInitData(SBacrInitData data)
    {
        m_NowStep = (Bacr_DataBase.GamblingStep)data.currentStep;
        roundText.text = data.roundNumber;
        table.SetSetting(data.tableSetting);
        table.canBet = m_NowStep == Bacr_DataBase.GamblingStep.PLAYER_BET;
        table.ShowTotalBets(DataBase.TableDataConvert(data.betInfoList ?? new List<BacrBetInfo>()));
        table.SetSelfBets(DataBase.TableDataConvert(data.selfBetInfoList ?? new List<BacrBetInfo>()));
        DataBase.BacrGameResult = data.gameRecordList ?? new List<BacrGameResult>();
        DataBase.RedInShose = data.redCardInShoe;
        SetRedCardIcon(data.redCardInShoe);
        DrawRoad();
        pokerShow.HidePoker();
        if (data.playerCards != null && data.playerCards.Count > 0)
        {
            SetCards(data.playerCards, data.bankerCards);
            pokerShow.ShowPoker(4, () => { });
        }
        SetWaitingText(m_NowStep < Bacr_DataBase.GamblingStep.PLAYER_BET, WaitTextKind.Waiting);
    }

    public void OnIdle(SBacrIdleStart data)
    {
        m_NowStep = Bacr_DataBase.GamblingStep.SERVER_IDLE;
        table.canBet = false;
        SetWaitingText(true, WaitTextKind.Waiting);
    }

    public void OnWaitToStart(SBacrWaitToStart data)
    {
        m_NowStep = Bacr_DataBase.GamblingStep.WAIT_SERVER;
        table.canBet = false;
        SetWaitingText(true, WaitTextKind.Waiting);
    }

    /// <summary>
    /// A new shoe: the road is cleared and the shuffle plays.
    /// </summary>
    public void OnShuffle(SBacrShuffleStart data)
    {
        m_NowStep = Bacr_DataBase.GamblingStep.SHUFFLE_CARD;
        table.canBet = false;
        DataBase.BacrGameResult = new List<BacrGameResult>();
        DataBase.RedInShose = false;
        SetRedCardIcon(false);
        DrawRoad();
        pokerShow.HidePoker();
        SetWaitingText(true, WaitTextKind.Shuffle);
        pokerShow.WashCard(() => SetWaitingText(false, WaitTextKind.Shuffle));
    }

    /// <summary>
    /// The first card of the shoe is shown and as many cards as its value are burnt.
    /// </summary>
    public void OnDiscard(SBacrDiscardStart data)
    {
        m_NowStep = Bacr_DataBase.GamblingStep.DISCARD;
        pokerShow.DisCard(data.selectCard, data.discardCount);
    }

    public void OnPlayerBetStart(SBacrPlayerBetStart data)
    {
        m_NowStep = Bacr_DataBase.GamblingStep.PLAYER_BET;
        roundText.text = data.roundNumber;
        pointText_P.text = string.Empty;
        pointText_B.text = string.Empty;
        winText.text = string.Empty;
        pokerShow.HidePoker();
        table.ClearBets();
        table.canBet = true;
        SetWaitingText(false, WaitTextKind.Waiting);
    }

    public void OnBroadcastPlayerBetInfo(SBacrBroadcastPlayerBetInfo data)
    {
        table.ShowTotalBets(DataBase.TableDataConvert(data.betInfoList ?? new List<BacrBetInfo>()));
    }

    /// <summary>
    /// Two cards each, dealt Player, Banker, Player, Banker.
    /// </summary>
    public void OnDealt(SBacrDealtStart data)
    {
        m_NowStep = Bacr_DataBase.GamblingStep.DEALT;
        table.canBet = false;
        List<BacrCard> dealt = data.dealtCardList;
        SetCards(new List<BacrCard> { dealt[0], dealt[2] }, new List<BacrCard> { dealt[1], dealt[3] });
        pokerShow.DealCard(data.redCardInShoe && !DataBase.RedInShose ? 4 : -1);
        DataBase.RedInShose = data.redCardInShoe;
    }

    /// <summary>
    /// The second cards are squeezed open, the Player's first, in the way the server picked.
    /// </summary>
    public void OnOpenCard(SBacrOpenCardStart data)
    {
        m_NowStep = Bacr_DataBase.GamblingStep.OPEN_CARD;
        pokerShow.SetOpenKind(data.playerOpenAct, data.bankerOpenAct);
        pokerShow.OpenCard(Bacr_PokerShow.WhosTrun.Player);
    }

    /// <summary>
    /// The third cards: a side with three cards draws.
    /// </summary>
    public void OnHits(SBacrHitsStart data)
    {
        m_NowStep = Bacr_DataBase.GamblingStep.HITS;
        SetCards(data.playerCards, data.bankerCards);
        bool playerHit = data.playerCards.Count > 2;
        bool bankerHit = data.bankerCards.Count > 2;
        bool newRed = data.redCardInShoe && !DataBase.RedInShose;
        if (playerHit && bankerHit)
        {
            pokerShow.HitPoker(Bacr_PokerShow.HitPokerKind.P_and_B, newRed, false);
        }
        else if (playerHit)
        {
            pokerShow.HitPoker(Bacr_PokerShow.HitPokerKind.Player, newRed, false);
        }
        else if (bankerHit)
        {
            pokerShow.HitPoker(Bacr_PokerShow.HitPokerKind.Banker, false, newRed);
        }
    }

    /// <summary>
    /// The result: it goes on the road, the winner is announced and the player's payout shown.
    /// </summary>
    public void OnCalculateScore(SBacrCalculateScoreStart data)
    {
        m_NowStep = Bacr_DataBase.GamblingStep.CALCULATE_SCORE;
        table.canBet = false;
        BacrGameResult result = data.gameResult;
        DataBase.BacrGameResult.Add(result);
        DrawRoad();
        decimal[] rates = new decimal[]
        {
            decimal.Parse(data.playerPayRate, CultureInfo.InvariantCulture), decimal.Parse(data.playerPairPayRate, CultureInfo.InvariantCulture), decimal.Parse(data.bankerPairPayRate, CultureInfo.InvariantCulture),
            decimal.Parse(data.bankerPayRate, CultureInfo.InvariantCulture), decimal.Parse(data.tiePayRate, CultureInfo.InvariantCulture)
        };
        decimal payout = Bacr_Table.Payout(table.SelfBets, result, rates);
        winText.text = payout > 0 ? payout.ToString("N0") : string.Empty;
        switch (DataBase.GetWinner(result.Winner))
        {
            case Bacr_RoadMapRule.ScoreType.Player:
                AudioManager.instance.EffectSound_Play(EffectSound.Play_event_VOICE_BCR_W01_PLwin, false, 0, 0.8f);
                break;
            case Bacr_RoadMapRule.ScoreType.Banker:
                AudioManager.instance.EffectSound_Play(EffectSound.Play_event_VOICE_BCR_W01_BKwin, false, 0, 0.8f);
                break;
            case Bacr_RoadMapRule.ScoreType.Tie:
                AudioManager.instance.EffectSound_Play(EffectSound.Play_event_VOICE_BCR_W01_Draw, false, 0, 0.8f);
                break;
        }
        pokerShow.ReceivePoker();
    }

    /// <summary>
    /// True while the player has bets on a round that has not been settled.
    /// </summary>
    public bool HasBetInRound()
    {
        return table.SelfBetTotal > 0 && m_NowStep >= Bacr_DataBase.GamblingStep.PLAYER_BET && m_NowStep < Bacr_DataBase.GamblingStep.CALCULATE_SCORE;
    }

    /// <summary>
    /// Keeps the round's cards, loads their faces and counts each side's value.
    /// </summary>
    private void SetCards(List<BacrCard> playerCards, List<BacrCard> bankerCards)
    {
        DataBase.playerCards = playerCards;
        DataBase.bankerCards = bankerCards;
        List<int> indexes = new List<int>();
        foreach (BacrCard card in playerCards)
        {
            indexes.Add(card.index);
        }
        foreach (BacrCard card in bankerCards)
        {
            indexes.Add(card.index);
        }
        pokerShow.LoadBacrDataTexture(indexes.ToArray());
        pokerShow.SetAllPokerTexture(true);
        DataBase.nowPoint_P = Bacr_AMFConfig.instance.GetCardsValue(playerCards);
        DataBase.nowPoint_B = Bacr_AMFConfig.instance.GetCardsValue(bankerCards);
    }

    /// <summary>
    /// The bead plate of the shoe's results, a column of ROW_NUM at a time.
    /// </summary>
    private void DrawRoad()
    {
        List<BacrGameResult> results = DataBase.BacrGameResult;
        board.data.heigh_num = Bacr_RoadMapRule.ROW_NUM;
        board.data.width_num = Mathf.Max(1, (int)System.Math.Ceiling((double)results.Count / Bacr_RoadMapRule.ROW_NUM));
        byte[] cells = new byte[board.data.width_num * board.data.heigh_num];
        for (int i = 0; i < results.Count; i++)
        {
            cells[i] = (byte)DataBase.GetWinner(results[i].Winner);
        }
        board.data.Board_list = cells;
        board.Final_count = results.Count;
        board.GetComponent<Image>().enabled = false;
        board.GetComponent<Image>().enabled = true;
    }
}

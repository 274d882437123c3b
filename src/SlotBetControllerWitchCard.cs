using System;

/// <summary>
/// The bet of a slot table: a bet count from 0 (no bet) up to betMax, each count costing
/// oneBetMoney. Raising the count past betMax starts again at 1, so the one bet button steps
/// through every bet. While a game card is in use the card sets the count itself, which may pass
/// betMax. Every change is reported to onChange with the count and the money it costs.
/// </summary>
public class SlotBetControllerWitchCard
{
    public int betMax;
    public int oneBetMoney;

    private int bet;
    private readonly Action<int, int> onChange;

    public SlotBetControllerWitchCard(int betMax, int oneBetMoney, Action<int, int> onChange)
    {
        this.betMax = betMax;
        this.oneBetMoney = oneBetMoney;
        this.onChange = onChange;
    }

    public int Bet
    {
        get
        {
            return bet;
        }
        set
        {
            if (value < 0)
                value = 0;
            else if (value > GetBetMax() && !ItemBoxController.Instance.IsUseGameCard)
                value = 1;
            bet = value;
            if (onChange != null)
                onChange(bet, BetMoney);
        }
    }

    public int BetMoney
    {
        get { return bet * oneBetMoney; }
    }

    public int GetBetMax()
    {
        return betMax;
    }
}

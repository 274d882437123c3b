/// <summary>
/// One jackpot of a game's hall and gain rate as the lobby broadcasts it: the jackpot kind
/// (iconkey, "1" for the main one) and its amount as coin text.
/// </summary>
public class JackPotMoneyData
{
    public string iconkey;
    private string jackpot;

    public string getJackpot()
    {
        return jackpot;
    }

    public void setJackpot(string jackpot)
    {
        this.jackpot = jackpot;
    }
}

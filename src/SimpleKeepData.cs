/// <summary>
/// A seat that the server keeps for the player: the game, the hall and the seat.
/// </summary>
public class SimpleKeepData
{
    public string game;
    public string halltype;
    public string seatid;
}

/// <summary>
/// Orders named layers by value, with Last lowest at zero and First highest at sixty.
/// </summary>
public enum Layer
{
    Last = 0,
    Fifth = 10,
    Fourth = 20,
    Third = 30,
    Second = 40,
    Effect = 50,
    Chat = 58,
    RedMoney = 59,
    First = 60,
}

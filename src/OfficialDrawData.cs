/// <summary>
/// One winner of an official red envelope.
/// </summary>
public class OfficialDrawData
{
    public string nickname;
    public int money;
}

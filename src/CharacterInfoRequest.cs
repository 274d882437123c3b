/// <summary>
/// Carries a long date value and a game type string. The empty constructor leaves them at 0 and
/// null.
/// </summary>
public class CharacterInfoRequest
{
    public long date;

    // ゲームタイプ
    public string gameType;

    public CharacterInfoRequest() { }

    public CharacterInfoRequest(long a_date, string a_gameType)
    {
        this.date = a_date;
        this.gameType = a_gameType;
    }
}

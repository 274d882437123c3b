/// <summary>
/// Draws from the official red envelope that the server announced.
/// </summary>
public class HonboOfficialDrawRequest
{
    private string honboid;

    public HonboOfficialDrawRequest()
    {
    }

    public HonboOfficialDrawRequest(string honboid)
    {
        this.honboid = honboid;
    }

    public string getHonboid()
    {
        return honboid;
    }

    public void setHonboid(string honboid)
    {
        this.honboid = honboid;
    }
}

/// <summary>
/// Creates a character on the logged-in account: name, gender, face photo and the invite code typed
/// on the first page, which may be empty.
/// </summary>
public class CAccountCharacterCreateRequest
{
    private string name;
    private bool gender;
    private string facephoto;
    private string inviteCode;

    public CAccountCharacterCreateRequest()
    {
    }

    public CAccountCharacterCreateRequest(string name, bool gender, string facephoto, string inviteCode)
    {
        this.name = name;
        this.gender = gender;
        this.facephoto = facephoto;
        this.inviteCode = inviteCode;
    }

    public string getName()
    {
        return name;
    }

    public void setName(string name)
    {
        this.name = name;
    }

    public bool isGender()
    {
        return gender;
    }

    public void setGender(bool gender)
    {
        this.gender = gender;
    }

    public string getFacephoto()
    {
        return facephoto;
    }

    public void setFacephoto(string facephoto)
    {
        this.facephoto = facephoto;
    }

    public string getInviteCode()
    {
        return inviteCode;
    }

    public void setInviteCode(string inviteCode)
    {
        this.inviteCode = inviteCode;
    }
}

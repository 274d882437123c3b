/// <summary>
/// A change to a social list, asked by the player or told by the server. socialType: 0 the friend
/// list, 1 the ignore list, 2 a request to be friends; operationType: 0 add, 1 remove.
/// </summary>
public class SocialMessage
{
    public int socialType;
    public int operationType;
    public string targetName;
    public string facephoto;
    public bool isTargetOnline;
    public bool isTureFriend;
    public int errorCode;

    public SocialMessage()
    {
    }

    public SocialMessage(int a_socialType, int a_operationType, string a_targetName, string a_facephoto)
    {
        socialType = a_socialType;
        operationType = a_operationType;
        targetName = a_targetName;
        facephoto = a_facephoto;
    }
}

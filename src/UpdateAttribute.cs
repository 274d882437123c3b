/// <summary>
/// One changed player attribute from a server update: which one (a PlayerAttributeType value)
/// and its new value.
/// </summary>
public class UpdateAttribute
{
    public int type;
    public string value;
}

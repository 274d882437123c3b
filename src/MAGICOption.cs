/// <summary>
/// The auto-play stop settings sent with a Magic spin request.
/// </summary>
public class MAGICOption : SlotOptionBase
{
}

/// <summary>
/// The auto-play stop settings sent with a spin request.
/// </summary>
public class ZCJBOption : SlotOptionBase
{
}

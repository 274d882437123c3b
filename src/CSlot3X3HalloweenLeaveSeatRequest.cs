/// <summary>
/// Leaves a Halloween seat: the seat id, hall type and keep flag of the shared leave request.
/// </summary>
public class CSlot3X3HalloweenLeaveSeatRequest : SlotGameLeaveRequest
{
}

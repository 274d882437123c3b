/// <summary>
/// Leaves an MGDH seat: the seat id, hall type and keep flag of the shared leave request.
/// </summary>
public class CMGDHGameLeaveSeatRequest : SlotGameLeaveRequest
{
}

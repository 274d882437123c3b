/// <summary>
/// Leaves an SGJS seat: the seat id, hall type and keep flag of the shared leave request.
/// </summary>
public class CSgjsGameLeaveSeatRequest : SlotGameLeaveRequest
{
}

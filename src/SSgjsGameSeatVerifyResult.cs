/// <summary>
/// The SGJS zone's answer to the seat check: the seat and machine that the player now sits at
/// and the error code; SeatListData hands it to the SGJS screen that it opens.
/// </summary>
public class SSgjsGameSeatVerifyResult : ISlotGameDoSeatVerifyResponse
{
}

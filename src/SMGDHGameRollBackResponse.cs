/// <summary>
/// The MGDH zone's answer to the seat check: the table that the player sits at, brought back as
/// it stands, with the error code; SeatListData opens the MGDH screen with it.
/// </summary>
public class SMGDHGameRollBackResponse : ISlotGameDoSeatVerifyResponse
{
}

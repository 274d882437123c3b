/// <summary>
/// The Halloween zone's answer to the seat check: the seat and machine that the player now sits
/// at and the error code; SeatListData hands it to the Halloween screen that it opens.
/// </summary>
public class SSlot3X3HalloweenSeatVerifyResponse : ISlotGameDoSeatVerifyResponse
{
}

/// <summary>
/// Asks for the history of the current Halloween seat: the hall type and seat id of the shared game
/// request.
/// </summary>
public class CSlot3X3HalloweenHistoryRecrodRequest : SlotBasicGameMessageRequest
{
}

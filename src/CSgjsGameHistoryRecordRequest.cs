/// <summary>
/// Asks for the history of the current SGJS seat: the hall type and seat id of the shared game
/// request.
/// </summary>
public class CSgjsGameHistoryRecordRequest : SlotBasicGameMessageRequest
{
}

/// <summary>
/// A request message that a game's zone answers; DoSeat builds its seat check as one.
/// </summary>
public interface IMessageRequest
{
}

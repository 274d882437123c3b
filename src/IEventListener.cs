/// <summary>
/// Gives an event handler a settable moduleID and a HandleEvent method that returns a bool per
/// event.
/// </summary>
public interface IEventListener 
{
	string moduleID { set; get; }

	bool HandleEvent(GameEventArgs evt);
}

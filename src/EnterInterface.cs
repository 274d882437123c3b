/// <summary>
/// Lets a type expose one parameterless Enter entry point.
/// </summary>
public interface EnterInterface {
	void Enter();
}

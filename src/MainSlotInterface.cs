/// <summary>
/// Declares parameterless handlers KeyA, KeyB, KeyH, KeyI, KeyM and KeySpace for implementers to
/// provide.
/// </summary>
public interface MainSlotInterface {
	void KeyA ();
	void KeyB ();
	void KeyH ();
	void KeyI ();
	void KeyM ();
	void KeySpace ();
}

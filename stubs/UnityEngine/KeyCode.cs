// Stand-in for the Unity engine: KeyCode, with the keys the game reads, at Unity's numeric values.
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		A = 97,
		B = 98,
		C = 99,
		F = 102,
		G = 103,
		H = 104,
		I = 105,
		L = 108,
		M = 109,
		T = 116,
		Y = 121,
		KeypadEnter = 271,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Home = 278,
		End = 279,
		PageUp = 280,
		PageDown = 281,
		F6 = 287,
		F11 = 292,
		F12 = 293,
		RightControl = 305,
		LeftControl = 306,
		RightAlt = 307,
		LeftAlt = 308,
	}
}

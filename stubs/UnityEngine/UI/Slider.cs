// Stand-in for the Unity engine: Slider, a Selectable (the game sets nothing of its own on it).
namespace UnityEngine.UI
{
	public class Slider : Selectable
	{
		protected Slider() { }
	}
}

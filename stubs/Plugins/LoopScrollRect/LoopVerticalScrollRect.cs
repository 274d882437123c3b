// Stand-in for the LoopScrollRect plug-in (UnityEngine.UI): LoopVerticalScrollRect, the loop
// scroll list whose cells run from top to bottom (see LoopScrollRect).
namespace UnityEngine.UI
{
	public class LoopVerticalScrollRect : LoopScrollRect
	{
		internal override bool Vertical { get { return true; } }
	}
}

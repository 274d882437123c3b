// Stand-in for the AVPro Video plug-in (RenderHeads.Media.AVProVideo): DisplayUGUI, the UI graphic
// that shows the video of a MediaPlayer. Nothing is drawn: it only keeps which player it shows.
using UnityEngine.UI;

namespace RenderHeads.Media.AVProVideo
{
	public class DisplayUGUI : MaskableGraphic
	{
		public MediaPlayer CurrentMediaPlayer { get; set; }
	}
}

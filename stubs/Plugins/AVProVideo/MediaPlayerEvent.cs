// Stand-in for the AVPro Video plug-in (RenderHeads.Media.AVProVideo): MediaPlayerEvent, the event
// that a MediaPlayer raises with its event type and error code, and the ErrorCode values.
using System;
using UnityEngine.Events;

namespace RenderHeads.Media.AVProVideo
{
	[Serializable]
	public class MediaPlayerEvent : UnityEvent<MediaPlayer, MediaPlayerEvent.EventType, ErrorCode>
	{
		public enum EventType
		{
			MetaDataReady,
			ReadyToPlay,
			Started,
			FirstFrameReady,
			FinishedPlaying,
			Closing,
			Error,
			SubtitleChange,
			Stalled,
			Unstalled
		}
	}

	public enum ErrorCode
	{
		None = 0,
		LoadFailed = 100
	}
}

// Stand-in for the AVPro Video plug-in (RenderHeads.Media.AVProVideo): IMediaControl and
// IMediaInfo, the controls and the information of a MediaPlayer's video (see MediaPlayer).
namespace RenderHeads.Media.AVProVideo
{
	public interface IMediaControl
	{
		bool IsPlaying();

		bool IsPaused();

		void Play();

		void Pause();

		void Seek(float timeMs);

		float GetCurrentTimeMs();
	}

	public interface IMediaInfo
	{
		float GetDurationMs();
	}
}

// Stand-in for the AVPro Video plug-in (RenderHeads.Media.AVProVideo): MediaPlayer, a video player
// with no decoder behind it; nothing is decoded or shown. Opening a file that is missing, or that
// is not an MP4 whose duration can be read from its header (the "mvhd" box), reports the Error
// event (LoadFailed) on the next frame. A readable file plays as a blank video of its real length
// on real time: the events come from the player's Update in the engine's order, MetaDataReady and
// ReadyToPlay once it is open, Started when it plays, FirstFrameReady on the frame after, and
// FinishedPlaying when its time reaches the end; CloseVideo reports Closing. Control (play, pause,
// seek, time) and Info (duration) read back that state.
using System;
using System.IO;
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
	public class MediaPlayer : MonoBehaviour
	{
		public enum FileLocation
		{
			AbsolutePathOrURL = 0,
			RelativeToStreamingAssetsFolder = 2
		}

		enum State
		{
			Closed,
			Opening,
			Failed,
			Open
		}

		[NonSerialized] MediaPlayerEvent m_Events;
		[NonSerialized] PlayerControl m_Control;
		[NonSerialized] State m_State = State.Closed;
		[NonSerialized] bool m_AutoPlay;
		[NonSerialized] bool m_Playing;
		[NonSerialized] bool m_Finished;
		[NonSerialized] bool m_StartedSent;
		[NonSerialized] bool m_FirstFrameSent;
		[NonSerialized] float m_DurationMs;
		[NonSerialized] float m_TimeMs;
		[NonSerialized] float m_LastRealtime;

		public MediaPlayerEvent Events
		{
			get { return m_Events ?? (m_Events = new MediaPlayerEvent()); }
		}

		public IMediaControl Control { get { return Player; } }

		public IMediaInfo Info { get { return Player; } }

		PlayerControl Player { get { return m_Control ?? (m_Control = new PlayerControl(this)); } }

		// Starts opening the file; false when there is no path to open. The outcome comes as events.
		public bool OpenVideoFromFile(FileLocation location, string path, bool autoPlay = true)
		{
			CloseVideo();
			if (string.IsNullOrEmpty(path))
			{
				Debug.LogError("[AVProVideo] No file path to open.");
				return false;
			}
			string fullPath = location == FileLocation.RelativeToStreamingAssetsFolder
				? Path.Combine(Application.streamingAssetsPath, path)
				: path;
			m_AutoPlay = autoPlay;
			float? duration = File.Exists(fullPath) ? Mp4DurationMs(fullPath) : null;
			if (duration == null)
			{
				Debug.LogError("[AVProVideo] " + (File.Exists(fullPath) ? "Can't read the video " : "File not found: ") + fullPath);
				m_State = State.Failed;
				return true;
			}
			m_DurationMs = duration.Value;
			m_State = State.Opening;
			return true;
		}

		public void CloseVideo()
		{
			bool wasOpen = m_State != State.Closed;
			m_State = State.Closed;
			m_Playing = false;
			m_Finished = false;
			m_StartedSent = false;
			m_FirstFrameSent = false;
			m_DurationMs = 0f;
			m_TimeMs = 0f;
			if (wasOpen) Send(MediaPlayerEvent.EventType.Closing, ErrorCode.None);
		}

		void Update()
		{
			float now = Time.realtimeSinceStartup;
			float elapsed = now - m_LastRealtime;
			m_LastRealtime = now;
			switch (m_State)
			{
				case State.Failed:
					m_State = State.Closed;
					Send(MediaPlayerEvent.EventType.Error, ErrorCode.LoadFailed);
					return;
				case State.Opening:
					m_State = State.Open;
					Send(MediaPlayerEvent.EventType.MetaDataReady, ErrorCode.None);
					if (m_State != State.Open) return;
					Send(MediaPlayerEvent.EventType.ReadyToPlay, ErrorCode.None);
					if (m_State == State.Open && m_AutoPlay) Player.Play();
					return;
				case State.Open:
					if (!m_Playing) return;
					if (!m_FirstFrameSent)
					{
						m_FirstFrameSent = true;
						Send(MediaPlayerEvent.EventType.FirstFrameReady, ErrorCode.None);
						return;
					}
					m_TimeMs = Math.Min(m_DurationMs, m_TimeMs + elapsed * 1000f);
					if (m_TimeMs >= m_DurationMs)
					{
						m_Playing = false;
						m_Finished = true;
						Send(MediaPlayerEvent.EventType.FinishedPlaying, ErrorCode.None);
					}
					return;
			}
		}

		void Send(MediaPlayerEvent.EventType type, ErrorCode error)
		{
			if (m_Events != null) m_Events.Invoke(this, type, error);
		}

		// The length of an MP4 (ISO media) file from its movie header, or null if it has none.
		static float? Mp4DurationMs(string path)
		{
			try
			{
				using (FileStream file = File.OpenRead(path))
				using (BinaryReader reader = new BinaryReader(file))
				{
					long moov = FindBox(reader, 0, file.Length, "moov");
					if (moov < 0) return null;
					long moovEnd = moov + BoxSize(reader, moov, file.Length);
					long mvhd = FindBox(reader, moov + 8, moovEnd, "mvhd");
					if (mvhd < 0) return null;
					file.Position = mvhd + 8;
					int version = reader.ReadByte();
					file.Position += 3 + (version == 1 ? 16 : 8);
					uint timescale = ReadUInt32(reader);
					ulong duration = version == 1 ? ((ulong)ReadUInt32(reader) << 32) | ReadUInt32(reader) : ReadUInt32(reader);
					if (timescale == 0) return null;
					return (float)(duration * 1000.0 / timescale);
				}
			}
			catch (IOException) { return null; }
			catch (UnauthorizedAccessException) { return null; }
		}

		// The offset of the first box of this type between start and end, or -1.
		static long FindBox(BinaryReader reader, long start, long end, string type)
		{
			long at = start;
			while (at + 8 <= end)
			{
				long size = BoxSize(reader, at, end);
				if (size < 8) return -1;
				reader.BaseStream.Position = at + 4;
				if (new string(reader.ReadChars(4)) == type) return at;
				at += size;
			}
			return -1;
		}

		static long BoxSize(BinaryReader reader, long at, long end)
		{
			reader.BaseStream.Position = at;
			long size = ReadUInt32(reader);
			if (size == 1)
			{
				reader.BaseStream.Position = at + 8;
				size = (long)(((ulong)ReadUInt32(reader) << 32) | ReadUInt32(reader));
			}
			else if (size == 0) size = end - at;
			return size;
		}

		static uint ReadUInt32(BinaryReader reader)
		{
			byte[] b = reader.ReadBytes(4);
			if (b.Length < 4) throw new EndOfStreamException();
			return ((uint)b[0] << 24) | ((uint)b[1] << 16) | ((uint)b[2] << 8) | b[3];
		}

		sealed class PlayerControl : IMediaControl, IMediaInfo
		{
			readonly MediaPlayer m_Player;

			internal PlayerControl(MediaPlayer player) { m_Player = player; }

			bool IsOpen { get { return m_Player.m_State == State.Open; } }

			public bool IsPlaying() { return IsOpen && m_Player.m_Playing; }

			public bool IsPaused() { return IsOpen && !m_Player.m_Playing && !m_Player.m_Finished; }

			public void Play()
			{
				if (!IsOpen || m_Player.m_Playing || m_Player.m_Finished) return;
				m_Player.m_Playing = true;
				m_Player.m_LastRealtime = Time.realtimeSinceStartup;
				if (!m_Player.m_StartedSent)
				{
					m_Player.m_StartedSent = true;
					m_Player.Send(MediaPlayerEvent.EventType.Started, ErrorCode.None);
				}
			}

			public void Pause()
			{
				if (IsOpen) m_Player.m_Playing = false;
			}

			public void Seek(float timeMs)
			{
				if (!IsOpen) return;
				m_Player.m_TimeMs = Math.Max(0f, Math.Min(timeMs, m_Player.m_DurationMs));
				if (m_Player.m_TimeMs < m_Player.m_DurationMs) m_Player.m_Finished = false;
			}

			public float GetCurrentTimeMs() { return IsOpen ? m_Player.m_TimeMs : 0f; }

			public float GetDurationMs() { return IsOpen ? m_Player.m_DurationMs : 0f; }
		}
	}
}

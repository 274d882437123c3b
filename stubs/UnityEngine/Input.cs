// Stand-in for the Unity engine: Input. It reports the keys and the pointer that the host feeds in
// (PressKey, ReleaseKey, SetMousePosition, SetMouseButton, Scroll) for the current frame. A key
// pressed before a frame is "down" in that frame and held until released; a release is "up" in the
// next frame that runs after it. A key released in the frame it went down stays held to the end of
// that frame, so a tap is always seen. The player loop calls EndFrame after each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		const int Mouse0 = 323;               // KeyCode.Mouse0: mouse buttons are keys from here on
		const float MouseSensitivity = 0.1f;  // the default input manager's axis sensitivity

		static readonly object s_Lock = new object();
		static readonly HashSet<int> s_Held = new HashSet<int>();
		static readonly HashSet<int> s_Down = new HashSet<int>();
		static readonly HashSet<int> s_Up = new HashSet<int>();
		static readonly HashSet<int> s_ReleaseAtEnd = new HashSet<int>();
		static Vector3 s_MousePosition;
		static Vector3 s_MouseAtFrameStart;
		static float s_Scroll;

		// --- fed by the host ---

		public static void PressKey(KeyCode key) { Press((int)key); }

		public static void ReleaseKey(KeyCode key) { Release((int)key); }

		public static void SetMouseButton(int button, bool pressed)
		{
			if (pressed) Press(Mouse0 + button);
			else Release(Mouse0 + button);
		}

		public static void SetMousePosition(Vector3 position)
		{
			lock (s_Lock) s_MousePosition = new Vector3(position.x, position.y, 0f);
		}

		// Turns of the wheel this frame (positive: away from the user).
		public static void Scroll(float notches)
		{
			lock (s_Lock) s_Scroll += notches;
		}

		static void Press(int code)
		{
			lock (s_Lock)
			{
				s_ReleaseAtEnd.Remove(code);
				if (s_Held.Add(code)) s_Down.Add(code);
			}
		}

		static void Release(int code)
		{
			lock (s_Lock)
			{
				if (!s_Held.Contains(code)) return;
				if (s_Down.Contains(code)) s_ReleaseAtEnd.Add(code);
				else
				{
					s_Held.Remove(code);
					s_Up.Add(code);
				}
			}
		}

		// After each frame: what went down or up in it is over; a release held back to the end of
		// the frame becomes "up" in the next.
		internal static void EndFrame()
		{
			lock (s_Lock)
			{
				s_Down.Clear();
				s_Up.Clear();
				foreach (int code in s_ReleaseAtEnd)
				{
					s_Held.Remove(code);
					s_Up.Add(code);
				}
				s_ReleaseAtEnd.Clear();
				s_MouseAtFrameStart = s_MousePosition;
				s_Scroll = 0f;
			}
		}

		// --- read by the game ---

		public static bool GetKey(KeyCode key) { lock (s_Lock) return s_Held.Contains((int)key); }

		public static bool GetKeyDown(KeyCode key) { lock (s_Lock) return s_Down.Contains((int)key); }

		public static bool GetKeyUp(KeyCode key) { lock (s_Lock) return s_Up.Contains((int)key); }

		public static bool GetKeyDown(string name) { return GetKeyDown(KeyNamed(name)); }

		public static bool GetMouseButton(int button) { lock (s_Lock) return s_Held.Contains(Mouse0 + button); }

		public static Vector3 mousePosition { get { lock (s_Lock) return s_MousePosition; } }

		// The axes of the default input manager that the game reads.
		public static float GetAxis(string axisName)
		{
			lock (s_Lock)
			{
				switch (axisName)
				{
					case "Mouse X": return (s_MousePosition.x - s_MouseAtFrameStart.x) * MouseSensitivity;
					case "Mouse Y": return (s_MousePosition.y - s_MouseAtFrameStart.y) * MouseSensitivity;
					case "Mouse ScrollWheel": return s_Scroll * MouseSensitivity;
				}
			}
			throw new ArgumentException("Input Axis " + axisName + " is not setup.\n To change the input settings use: Edit -> Settings -> Input");
		}

		// A desktop has no orientation sensor: Unknown, unless the host or a test sets one.
		public static DeviceOrientation deviceOrientation { get; set; } = DeviceOrientation.Unknown;

		public static bool multiTouchEnabled { get; set; } = true;

		// The engine's key names: letters and digits, "f1".."f15", and named keys.
		static KeyCode KeyNamed(string name)
		{
			string n = name == null ? "" : name.ToLowerInvariant();
			if (n.Length == 1 && (n[0] >= 'a' && n[0] <= 'z' || n[0] >= '0' && n[0] <= '9')) return (KeyCode)n[0];
			if (n.Length >= 2 && n[0] == 'f' && int.TryParse(n.Substring(1), out int f) && f >= 1 && f <= 15) return (KeyCode)(281 + f);
			switch (n)
			{
				case "tab": return KeyCode.Tab;
				case "return": return KeyCode.Return;
				case "escape": return KeyCode.Escape;
				case "enter": return KeyCode.KeypadEnter;
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "right ctrl": return KeyCode.RightControl;
				case "left ctrl": return KeyCode.LeftControl;
				case "right alt": return KeyCode.RightAlt;
				case "left alt": return KeyCode.LeftAlt;
			}
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}
	}

	public enum DeviceOrientation
	{
		Unknown = 0,
		Portrait = 1,
		LandscapeLeft = 3,
		LandscapeRight = 4,
	}
}

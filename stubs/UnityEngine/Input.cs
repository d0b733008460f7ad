// Stand-in for Unity's Input: what the host set for the coming frame (touches, keys, mouse, tilt, axes).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	/// <summary>
	/// The numeric values differ from Unity's KeyCode, where None is 0 but Q, for example, is 113.
	/// </summary>
	public enum KeyCode { None, Q, V, X, Z, UpArrow, DownArrow, RightArrow, LeftArrow }

	public struct Touch
	{
		public int fingerId, tapCount;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		static Touch[] _touches = new Touch[0];
		static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>(), _up = new HashSet<KeyCode>();
		static readonly HashSet<string> _buttons = new HashSet<string>();
		static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();
		static bool _mouseHeld, _mouseUp;

		public static Touch[] touches { get { return (Touch[])_touches.Clone(); } }
		public static int touchCount { get { return _touches.Length; } }
		public static Vector3 acceleration { get; private set; }
		public static Vector3 mousePosition { get; private set; }
		public static bool GetKey(KeyCode k) { return _down.Contains(k); }
		/// <summary>
		/// GetKey is true only in the frame a key is pressed, the same as GetKeyDown, while Unity
		/// keeps it true for as long as the key is held.
		/// </summary>
		public static bool GetKeyDown(KeyCode k) { return _down.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return _up.Contains(k); }
		public static bool GetButtonDown(string name) { return _buttons.Contains(name); }
		/// <summary>
		/// An axis or button name the host never set gives 0 or false here, while Unity throws for
		/// one not set up in the input settings.
		/// </summary>
		public static float GetAxis(string name) { return _axes.TryGetValue(name, out float v) ? v : 0f; }
		/// <summary>
		/// Only button 0 is tracked, so buttons 1 and 2 always read false.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && _mouseHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && _mouseUp; }

		// Host setters. Touches, key presses and button presses last for the coming frame only.
		public static void SetTouches(params Touch[] t) { _touches = t ?? new Touch[0]; }
		public static void PressKey(KeyCode k) { _down.Add(k); }
		public static void SetButtonDown(string name) { _buttons.Add(name); }
		public static void SetAcceleration(Vector3 a) { acceleration = a; }
		public static void SetAxis(string name, float v) { _axes[name] = v; }
		public static void SetMouse(bool held, Vector3 position)
		{
			if (_mouseHeld && !held) _mouseUp = true;
			_mouseHeld = held; mousePosition = position;
		}

		// A key pressed this frame is released the next.
		internal static void EndFrame()
		{
			_up.Clear(); _up.UnionWith(_down); _down.Clear();
			_buttons.Clear(); _touches = new Touch[0]; _mouseUp = false;
		}
		internal static void Clear()
		{
			EndFrame(); _up.Clear(); _axes.Clear(); _mouseHeld = false;
			acceleration = Vector3.zero; mousePosition = Vector3.zero;
		}
	}
}

// Stand-in for UnityEngine.Input and KeyCode: keys, axes, acceleration and mouse, all set by the
// host (Host.KeyDown/KeyUp/Tap, SetAxis, Acceleration, MousePosition, MouseDown/MouseUp).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Delete, Space, Comma, Minus, Period, Equals, Alpha1, Alpha2, Alpha3, Alpha4, C, G, I, V, X,
		UpArrow, DownArrow, RightArrow, LeftArrow, F1, F2, F3, F4, F9, F10, F12, Mouse0
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		/// <summary>
		/// An axis name never given a value through SetAxis reads as 0 in this stub, whereas Unity
		/// throws an ArgumentException for an axis not defined in its input settings.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }
		public static Vector3 acceleration { get { return Host.Acceleration; } }
		public static Vector3 mousePosition { get { return Host.MousePosition; } }

		internal static void Press(KeyCode key) { nextDown.Add(key); }
		internal static void Release(KeyCode key) { nextUp.Add(key); }
		internal static void SetAxis(string name, float value) { axes[name] = value; }

		internal static void BeginFrame()
		{
			down.Clear(); up.Clear();
			foreach (KeyCode k in nextDown) { down.Add(k); held.Add(k); }
			foreach (KeyCode k in nextUp) { up.Add(k); held.Remove(k); }
			nextDown.Clear(); nextUp.Clear();
		}

		internal static void Reset()
		{
			held.Clear(); down.Clear(); up.Clear(); nextDown.Clear(); nextUp.Clear(); axes.Clear();
			Host.Acceleration = Vector3.zero; Host.MousePosition = Vector3.zero;
		}
	}

}

// Stands in for UnityEngine.Input: acceleration, keys, mouse buttons and touches as the host sets them (UnityStub.Engine).
using System.Collections.Generic;
using UnityStub;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> keysBefore = new HashSet<KeyCode>(), keysNow = new HashSet<KeyCode>();
		static readonly HashSet<int> buttonsBefore = new HashSet<int>(), buttonsNow = new HashSet<int>();

		internal static void BeginFrame()
		{
			keysBefore.Clear(); keysBefore.UnionWith(keysNow); keysNow.Clear(); keysNow.UnionWith(Engine.Keys);
			buttonsBefore.Clear(); buttonsBefore.UnionWith(buttonsNow); buttonsNow.Clear(); buttonsNow.UnionWith(Engine.MouseButtons);
		}
		internal static void Reset() { keysBefore.Clear(); keysNow.Clear(); buttonsBefore.Clear(); buttonsNow.Clear(); }

		public static Vector3 acceleration { get { return Engine.Acceleration; } }
		public static Vector3 mousePosition { get { return Engine.MousePosition; } }
		public static bool multiTouchEnabled { get; set; }
		public static int touchCount { get { return Engine.Touches.Count; } }
		public static Touch[] touches { get { return Engine.Touches.ToArray(); } }
		public static Touch GetTouch(int index) { return Engine.Touches[index]; }

		public static bool GetKey(KeyCode key) { return keysNow.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysNow.Contains(key) && !keysBefore.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !keysNow.Contains(key) && keysBefore.Contains(key); }
		public static bool anyKey { get { return keysNow.Count > 0; } }
		public static bool anyKeyDown { get { foreach (KeyCode k in keysNow) if (!keysBefore.Contains(k)) return true; return false; } }
		public static bool GetMouseButton(int button) { return buttonsNow.Contains(button); }
		public static bool GetMouseButtonDown(int button) { return buttonsNow.Contains(button) && !buttonsBefore.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return !buttonsNow.Contains(button) && buttonsBefore.Contains(button); }
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		Mouse0 = 323, Mouse1, Mouse2
	}
}

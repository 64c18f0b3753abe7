// Stands in for UnityEngine.Input: acceleration, keys, mouse buttons and touches as the host sets them (UnityStub.Engine).
using System.Collections.Generic;
using UnityStub;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<int> buttonsBefore = new HashSet<int>(), buttonsNow = new HashSet<int>();

		internal static void BeginFrame()
		{
			buttonsBefore.Clear(); buttonsBefore.UnionWith(buttonsNow); buttonsNow.Clear(); buttonsNow.UnionWith(Engine.MouseButtons);
		}
		internal static void Reset() { buttonsBefore.Clear(); buttonsNow.Clear(); }

		public static Vector3 acceleration { get { return Engine.Acceleration; } }
		public static int touchCount { get { return Engine.TouchCount; } }
		public static bool GetKey(KeyCode key) { return Engine.Keys.Contains(key); }
		/// <summary>True in the first frame the host holds the button down.</summary>
		public static bool GetMouseButtonDown(int button) { return buttonsNow.Contains(button) && !buttonsBefore.Contains(button); }
	}

	public enum KeyCode { None = 0, Space = 32, RightArrow = 275, LeftArrow = 276 }
}

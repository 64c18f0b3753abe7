// Stands in for Unity's immediate-mode GUI (GUI, GUILayout, GUISkin, GUIStyle): nothing is drawn; a Button or
// Toggle acts as clicked in the OnGUI pass after the host clicked its text (UnityStub.Engine.ClickGui); a
// TextField returns what the host typed (UnityStub.Engine.TypeGui) in the pass after.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		static readonly List<string> clicks = new List<string>();
		static List<string> active = new List<string>();
		static string typed;

		public static GUISkin skin = new GUISkin();

		internal static void Click(string text) { clicks.Add(text); }
		internal static void Type(string text) { typed = text; }
		internal static void Reset() { clicks.Clear(); active.Clear(); typed = null; }
		internal static void BeginPass() { active = new List<string>(clicks); clicks.Clear(); }
		internal static void EndPass() { active.Clear(); typed = null; }
		internal static bool Clicked(string text) { return text != null && active.Contains(text); }

		public static void Label(Rect position, string text) { }
		public static void Box(Rect position, string text) { }
		public static bool Button(Rect position, string text) { return Clicked(text); }
		public static string TextField(Rect position, string text) { return typed ?? text; }
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }

		public static void Label(string text, params GUILayoutOption[] options) { }
		public static void Box(string text, params GUILayoutOption[] options) { }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Clicked(text); }
		/// <summary>Returns the new state: flipped when the host clicked its text.</summary>
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return GUI.Clicked(text) ? !value : value; }
		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) { return value; }
		public static float VerticalSlider(float value, float topValue, float bottomValue, params GUILayoutOption[] options) { return value; }
		public static void FlexibleSpace() { }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
	}

	public sealed class GUILayoutOption { }

	public class GUIStyle
	{
		public TextAnchor alignment;
	}

	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle();
	}
}

// Stands in for UnityEngine.Debug: messages go to standard error, or to UnityStub.Engine.LogPath when set.
using System;
using System.IO;
using UnityStub;

namespace UnityEngine
{
	public static class Debug
	{
		static void Write(string kind, object message)
		{
			string line = kind + (message == null ? "Null" : message.ToString());
			if (string.IsNullOrEmpty(Engine.LogPath)) Console.Error.WriteLine(line);
			else File.AppendAllText(Engine.LogPath, line + Environment.NewLine);
		}
		public static void Log(object message) { Write("", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		internal static void LogException(Exception e) { Write("Exception: ", e); }
		/// <summary>
		/// Does nothing here; in Unity it pauses the editor.
		/// </summary>
		public static void Break() { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}
}

// Stands in for UnityEngine.Application, Screen and AsyncOperation: the platform is a host setting and levels are
// the scene builders the host registers with UnityStub.Engine.RegisterScene.
using UnityStub;

namespace UnityEngine
{
	public static class Application
	{
		public static RuntimePlatform platform { get { return Engine.Platform; } }

		/// <summary>Between frames the level loads at once; during a frame, at its end.</summary>
		public static void LoadLevel(string name) { Loop.RequestLoad(name, null); }
		/// <summary>Adds the level's objects at the end of the frame; the operation is then done.</summary>
		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			Loop.RequestLoad(name, op);
			return op;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8 }

	public static class Screen
	{
		public static int width { get { return Engine.ScreenWidth; } }
		public static int height { get { return Engine.ScreenHeight; } }
	}
}

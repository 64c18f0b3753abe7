// Stands in for UnityEngine.Application, Screen and AsyncOperation: the platform is a host setting and levels are
// the scene builders the host registers with UnityStub.Engine.RegisterScene.
using UnityStub;

namespace UnityEngine
{
	public static class Application
	{
		public static RuntimePlatform platform { get { return Engine.Platform; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isLoadingLevel { get { return Loop.Loading; } }
		public static string loadedLevelName { get { return Loop.loadedLevelName; } }
		public static int loadedLevel { get { return Loop.sceneOrder.IndexOf(Loop.loadedLevelName); } }
		public static int levelCount { get { return Loop.sceneOrder.Count; } }
		public static int targetFrameRate { get; set; }
		public static bool runInBackground { get; set; }
		public static string persistentDataPath { get { return System.IO.Path.GetTempPath(); } }

		public static void LoadLevel(string name) { Loop.RequestLoad(name, null); }
		public static void LoadLevel(int index) { LoadLevel(Loop.sceneOrder[index]); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			Loop.RequestLoad(name, op);
			return op;
		}
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
		public static void Quit() { Engine.Quit(); }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
	}

	public static class Screen
	{
		public static int width { get { return Engine.ScreenWidth; } }
		public static int height { get { return Engine.ScreenHeight; } }
		public static float dpi { get { return 326f; } }
		public static int sleepTimeout { get; set; }
		public static ScreenOrientation orientation { get; set; }
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }
}

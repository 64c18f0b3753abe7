// Stands in for UnityEngine.Time: a fixed 0.02 s frame scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		internal const float Frame = 0.02f;
		static float scale = 1f;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		/// <summary>Unscaled: 0.02 s more each frame.</summary>
		public static float realtimeSinceStartup { get; private set; }
		internal static int frameCount { get; private set; }
		public static float timeScale { get { return scale; } set { scale = value < 0f ? 0f : value; } }

		internal static void Reset() { time = 0f; deltaTime = 0f; realtimeSinceStartup = 0f; frameCount = 0; scale = 1f; }
		internal static void Advance()
		{
			frameCount++;
			deltaTime = Frame * scale;
			time += deltaTime;
			realtimeSinceStartup += Frame;
		}
	}
}

// Stand-in for Unity's UnityEngine.Mathf: float math helpers the game calls.
namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = (float)System.Math.PI;

		public static float Abs(float f) { return System.Math.Abs(f); }
		public static int Abs(int value) { return System.Math.Abs(value); }
		public static float Sin(float f) { return (float)System.Math.Sin(f); }
		public static float Sqrt(float f) { return (float)System.Math.Sqrt(f); }
		public static float Pow(float f, float p) { return (float)System.Math.Pow(f, p); }

		// Halves round to the even neighbour.
		public static float Round(float f) { return (float)System.Math.Round(f); }

		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : (value > max ? max : value);
		}

		public static int Clamp(int value, int min, int max)
		{
			return value < min ? min : (value > max ? max : value);
		}

		// t is clamped to [0, 1].
		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp(t, 0f, 1f);
		}

		// True when a and b differ by no more than float rounding would explain.
		public static bool Approximately(float a, float b)
		{
			float scale = System.Math.Max(System.Math.Abs(a), System.Math.Abs(b));
			return System.Math.Abs(b - a) < System.Math.Max(1e-6f * scale, float.Epsilon * 8f);
		}
	}
}

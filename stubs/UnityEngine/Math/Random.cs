// Stand-in for Unity's UnityEngine.Random: one seeded generator, so a run repeats for the same seed.
namespace UnityEngine
{
	public static class Random
	{
		const int Steps = 1 << 24;
		static int currentSeed;
		static System.Random rng = new System.Random(0);

		// Setting the seed restarts the sequence; the engine's Reset sets it from its setting.
		public static int seed
		{
			get { return currentSeed; }
			set { currentSeed = value; rng = new System.Random(value); }
		}

		// A float in [0, 1], both ends included.
		public static float value
		{
			get { return rng.Next(Steps + 1) / (float)Steps; }
		}

		// A float between min and max, both included.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		// An int from min up to max, max excluded; min when the two are equal.
		public static int Range(int min, int max)
		{
			if (min == max) return min;
			if (min < max) return rng.Next(min, max);
			return min - rng.Next(0, min - max);
		}
	}
}

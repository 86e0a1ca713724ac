// Stand-in of Unity's Random (UnityEngine): seeded pseudo-random numbers with Unity's range rules.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_rng = new System.Random(Environment.TickCount);

		// min inclusive, max exclusive; answers min when the range is empty
		public static int Range(int min, int max)
		{
			if (min >= max) return min;
			return (int)(min + (long)(s_rng.NextDouble() * ((long)max - min)));
		}
		// both ends inclusive
		public static float Range(float min, float max)
		{
			float v = min + (float)s_rng.NextDouble() * (max - min);
			return Mathf.Min(Mathf.Max(v, Mathf.Min(min, max)), Mathf.Max(min, max));
		}
	}
}

// Stand-in for the Unity engine: Random, a seedable random number source (runs repeat with one seed).
using System;

namespace UnityEngine
{
	public static class Random
	{
		// One fixed seed, so every run draws the same numbers.
		static System.Random s_Rng = new System.Random(0);

		// A new run draws the same numbers again.
		internal static void Reset() { s_Rng = new System.Random(0); }

		// 0..1, both ends included.
		public static float value { get { return (float)(s_Rng.Next(0, 16777217) / 16777216.0); } }

		public static float Range(float min, float max) { return min + (max - min) * value; }

		// min included, max excluded; min when they are equal. A max below min counts down.
		public static int Range(int min, int max)
		{
			if (min == max) return min;
			if (min < max) return s_Rng.Next(min, max);
			return max + 1 + s_Rng.Next(0, min - max);
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				double z = s_Rng.NextDouble() * 2.0 - 1.0, t = s_Rng.NextDouble() * 2.0 * Math.PI, r = Math.Sqrt(1.0 - z * z);
				return new Vector3((float)(r * Math.Cos(t)), (float)(r * Math.Sin(t)), (float)z);
			}
		}
	}
}

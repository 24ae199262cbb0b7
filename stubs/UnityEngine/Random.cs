// Stand-in for the Unity engine: Random, seedable with InitState.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_Rng = new System.Random();

		public static void InitState(int seed)
		{
			s_Rng = new System.Random(seed);
		}

		/// <summary>An int in [min, max), as Unity's int overload.</summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : s_Rng.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (float)s_Rng.NextDouble() * (max - min);
		}

		public static float value
		{
			get { return (float)s_Rng.NextDouble(); }
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				double z = s_Rng.NextDouble() * 2 - 1, a = s_Rng.NextDouble() * 2 * Math.PI, r = Math.Sqrt(1 - z * z);
				return new Vector3((float)(r * Math.Cos(a)), (float)(r * Math.Sin(a)), (float)z);
			}
		}
	}
}

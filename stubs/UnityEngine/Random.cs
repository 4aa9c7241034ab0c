// Stand-in for the Unity engine (UnityEngine): Random, a seedable generator (xorshift128) with Unity's ranges.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static uint s0, s1, s2, s3;
		static int m_seed;

		static Random() { seed = Environment.TickCount; }

		// Setting the seed restarts the sequence, so runs with the same seed repeat.
		public static int seed
		{
			get { return m_seed; }
			set
			{
				m_seed = value;
				s0 = (uint)value;
				s1 = s0 * 1812433253u + 1u;
				s2 = s1 * 1812433253u + 1u;
				s3 = s2 * 1812433253u + 1u;
			}
		}

		static uint Next()
		{
			uint t = s0 ^ (s0 << 11);
			s0 = s1; s1 = s2; s2 = s3;
			s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
			return s3;
		}

		// Min included, max included.
		public static float Range(float min, float max) { return min + (max - min) * ((Next() & 0x7FFFFFu) / 8388607f); }

		// Min included, max excluded (if max is below min, the range is (max, min]); min when they are equal.
		public static int Range(int min, int max)
		{
			if (min == max) return min;
			if (min < max) return min + (int)(Next() % (uint)((long)max - min));
			return min - (int)(Next() % (uint)((long)min - max));
		}
	}
}

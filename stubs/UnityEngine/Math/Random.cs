// Stand-in for Unity's Random (UnityEngine).
namespace UnityEngine
{
	public static class Random
	{
		private const int kSteps = 1 << 24;

		private static System.Random mGenerator = new System.Random();

		public static void InitState(int pSeed)
		{
			// Seeds System.Random, so a seed yields other numbers than it would in Unity.
			mGenerator = new System.Random(pSeed);
		}

		public static float value
		{
			get { return (float)mGenerator.Next(0, kSteps + 1) / kSteps; }
		}

		public static float Range(float pMinInclusive, float pMaxInclusive)
		{
			return pMinInclusive + (pMaxInclusive - pMinInclusive) * value;
		}

		public static int Range(int pMinInclusive, int pMaxExclusive)
		{
			if (pMinInclusive < pMaxExclusive)
			{
				return (int)(pMinInclusive + (long)(mGenerator.NextDouble() * ((long)pMaxExclusive - pMinInclusive)));
			}
			if (pMinInclusive > pMaxExclusive)
			{
				return (int)(pMinInclusive - (long)(mGenerator.NextDouble() * ((long)pMinInclusive - pMaxExclusive)));
			}
			return pMinInclusive;
		}
	}
}

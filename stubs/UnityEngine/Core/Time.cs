// Stand-in for Unity's Time: scaled and unscaled frame time, fixed step, time scale.
namespace UnityEngine
{
	public static class Time
	{
		private static float sDeltaTime;

		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;

		public static float unscaledDeltaTime { get; private set; }
		/// <summary>
		/// This stub never switches time to fixed time during fixed updates, unlike Unity.
		/// </summary>
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static int frameCount { get; private set; }

		public static float deltaTime
		{
			get { return Engine.InFixedUpdate ? fixedDeltaTime : sDeltaTime; }
		}

		internal static void Reset()
		{
			sDeltaTime = 0f;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
			unscaledDeltaTime = 0f;
			time = 0f;
			unscaledTime = 0f;
			frameCount = 0;
		}

		internal static void BeginFrame(float pDeltaTime)
		{
			frameCount++;
			unscaledDeltaTime = pDeltaTime;
			sDeltaTime = pDeltaTime * timeScale;
			unscaledTime += pDeltaTime;
			time += sDeltaTime;
		}
	}
}

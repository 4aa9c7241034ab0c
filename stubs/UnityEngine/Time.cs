// Stand-in for the Unity engine (UnityEngine): Time. Frames have a fixed real step of 1/30 s;
// deltaTime and time are scaled by timeScale, realtimeSinceStartup is not.
namespace UnityEngine
{
	public static class Time
	{
		internal const float step = 1f / 30f;
		internal static double now, real, levelStart;
		static float scale = 1f;

		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get { return (float)now; } }
		public static float realtimeSinceStartup { get { return (float)real; } }
		public static float timeSinceLevelLoad { get { return (float)(now - levelStart); } }
		public static int frameCount { get; private set; }
		public static float timeScale { get { return scale; } set { scale = value; } }

		internal static void Advance()
		{
			frameCount++;
			unscaledDeltaTime = step;
			deltaTime = step * scale;
			now += (double)step * scale;
			real += step;
		}

		internal static void Reset()
		{
			now = real = levelStart = 0;
			scale = 1f;
			deltaTime = unscaledDeltaTime = 0f;
			frameCount = 0;
		}
	}
}

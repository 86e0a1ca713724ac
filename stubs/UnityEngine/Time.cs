// Stand-in of Unity's Time (UnityEngine): game time advanced by a fixed step each frame, scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		static float frameDelta;
		static double now, fixedTime;
		static bool inFixed;

		public static float timeScale { get; set; } = 1f;
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : frameDelta; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float time { get { return (float)now; } }
		/// <summary>Unscaled seconds of the frames run so far (frames do not take real time here).</summary>
		public static float realtimeSinceStartup { get; private set; }
		internal static int frameCount { get; private set; }

		internal static void BeginFrame(float step)
		{
			frameCount++;
			frameDelta = step * timeScale;
			now += frameDelta;
			realtimeSinceStartup += step;
		}
		internal static bool NextFixedStep()
		{
			if (fixedDeltaTime <= 0f || fixedTime + fixedDeltaTime > now + 1e-6) { inFixed = false; return false; }
			fixedTime += fixedDeltaTime;
			inFixed = true;
			return true;
		}
		internal static void EndFixed() { inFixed = false; if (fixedTime < now - 10 * fixedDeltaTime) fixedTime = now; }
		internal static void Reset() { now = fixedTime = 0; frameDelta = realtimeSinceStartup = 0f; frameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f; inFixed = false; }
	}
}

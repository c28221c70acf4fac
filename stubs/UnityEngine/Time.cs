// Stand-in for UnityEngine's Time (advanced by Engine.Step), Random (seeded) and Debug (standard output)
using System;

namespace UnityEngine
{
	public static class Time
	{
		internal static double s_Time, s_Real;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time => (float)s_Time;
		/// <summary>
		/// Moves only in Advance, unlike Unity's wall clock.
		/// </summary>
		public static float realtimeSinceStartup => (float)s_Real;
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1;
		public static float fixedDeltaTime => 0.02f;

		internal static void Advance(float seconds)
		{
			unscaledDeltaTime = seconds;
			deltaTime = seconds * timeScale;
			s_Time += deltaTime;
			s_Real += seconds;
			frameCount++;
		}

		internal static void Reset()
		{
			s_Time = s_Real = 0;
			deltaTime = unscaledDeltaTime = 0;
			frameCount = 0;
			timeScale = 1;
		}
	}

	public static class Random
	{
		/// <summary>
		/// Seed 0 at start, so runs repeat until InitState; Unity seeds per launch.
		/// </summary>
		static System.Random s_Rng = new System.Random(0);
		public static void InitState(int seed) => s_Rng = new System.Random(seed);
		public static int Range(int min, int max) => max > min ? s_Rng.Next(min, max) : min;
		public static float Range(float min, float max) => min + (float)s_Rng.NextDouble() * (max - min);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}
}

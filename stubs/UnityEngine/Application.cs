// Stand-in for UnityEngine's Application, AsyncOperation, Screen, QualitySettings, SystemInfo, their enums and the script attributes
using System;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer, Android }
	public enum ScreenOrientation { Portrait, AutoRotation }
	public static class SleepTimeout { public const int NeverSleep = -1; }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Icelandic = 19, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18
	}

	public static class Application
	{
		public static bool isPlaying => true;
		/// <summary>
		/// Always Android, whatever the host runs on.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		// settable by the host; default from EGYXOS_LANGUAGE
		public static SystemLanguage systemLanguage { get; set; } = DefaultLanguage();
		static SystemLanguage DefaultLanguage() =>
			Enum.TryParse(Environment.GetEnvironmentVariable("EGYXOS_LANGUAGE"), true, out SystemLanguage l) ? l : SystemLanguage.English;

		// As the player does on quitting, PlayerPrefs are written to their file.
		public static void Quit()
		{
			// Unlike Unity, the player does not stop; the host reads this flag.
			Engine.quitRequested = true;
			PlayerPrefs.Save();
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
		{
			// The next Engine.Step builds the scene at its start and only then sets isDone, so
			// nothing loads in between.
			var op = new AsyncOperation();
			Engine.pending.Add((levelName, op));
			return op;
		}

		internal static void Reset()
		{
			systemLanguage = DefaultLanguage();
			Screen.orientation = ScreenOrientation.Portrait;
			Screen.autorotateToLandscapeLeft = Screen.autorotateToLandscapeRight = Screen.autorotateToPortrait = Screen.autorotateToPortraitUpsideDown = true;
			QualitySettings.Reset();
		}
	}

	public sealed class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed portrait size which, unlike Unity's, does not swap when the orientation changes.
		/// </summary>
		public static int width => 720;
		public static int height => 1280;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
		public static bool autorotateToPortrait { get; set; } = true;
		public static bool autorotateToPortraitUpsideDown { get; set; } = true;
		public static int sleepTimeout { get; set; }
	}

	public static class QualitySettings
	{
		static int s_Level = 2;
		public static int GetQualityLevel() => s_Level;
		public static void SetQualityLevel(int index) => s_Level = index;
		public static int vSyncCount { get; set; } = 1;
		public static int antiAliasing { get; set; }
		internal static void Reset() { s_Level = 2; vSyncCount = 1; antiAliasing = 0; }
	}

	public static class SystemInfo
	{
		public static string deviceModel => "Headless";
		public static int graphicsMemorySize => 1024;
		public static int graphicsShaderLevel => 30;
		public static int processorCount => 4;
	}

	public sealed class HideInInspector : Attribute { }
	public sealed class ExecuteInEditMode : Attribute { }

	public sealed class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
}

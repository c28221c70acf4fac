// Stand-in for UnityEngine's Handheld movie player (+ its enums): prints the file name and pauses the app while it "plays", as a phone does.
namespace UnityEngine
{
	public enum FullScreenMovieControlMode { CancelOnInput }

	public enum FullScreenMovieScalingMode { AspectFit }

	public static class Handheld
	{
		// OnApplicationPause(true) now, (false) on a later frame.
		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			System.Console.WriteLine("Movie: " + path);
			Engine.SendToAll("OnApplicationPause", true);
			Engine.Defer(() => Engine.SendToAll("OnApplicationPause", false));
		}
	}
}

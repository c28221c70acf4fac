using UnityEngine;
using B = Build;

/// <summary>The first scene: the splash panel with its logos, which loads the menu and main scenes
/// and fades out once the game is initialized.</summary>
public static class SplashScene {
	public static void Build() {
		GameObject root = B.Object("SplashScreen", null, false);
		B.Add<UIPanel>(root);
		SplashScreen splash = B.Fill(B.Add<SplashScreen>(root));
		splash.delay = 0.5f;
		splash.duration = 1f;
		// The splash camera and the logos go once the fade ends.
		splash.splashObjects = new[] { B.Object("splashCamera"), splash.egyxosLogo, splash.egyxosLogoRU, splash.belvaDexLogo, splash.belvaDexLogoOverlay };
		root.SetActive(true);
	}
}

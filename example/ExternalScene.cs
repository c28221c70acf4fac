using UnityEngine;
using B = Build;

/// <summary>The title scene: Leo and Apis on their animator (Idle, Interactive, Out), the helmet
/// pieces, the title illustration and the external camera with its fly-in tween.</summary>
public static class ExternalScene {
	public static void Build() {
		GameObject root = B.Object("LabyrinthExternal", null, false);
		LabyrinthExternal le = B.Add<LabyrinthExternal>(root);
		GameObject leoApis = B.Object("leoApisAnimator", root.transform);
		le.leoApisAnimator = B.Add<Animator>(leoApis);
		le.labyrinthExternalEvent = B.Add<LabyrinthExternalEvent>(leoApis);
		le.leoApisAnimator.runtimeAnimatorController = Controller();
		le.helmetPieces = B.Objects("helmetPiece", leoApis.transform, 3, false);
		Camera camera = B.Child<Camera>("externalCamera", root.transform);
		le.externalCamera = camera.transform;
		le.tweenCameraPosition = B.Add<TweenPosition>(camera.gameObject);
		le.tweenCameraPosition.from = new Vector3(0f, 6f, -30f);
		le.tweenCameraPosition.to = new Vector3(0f, 2f, -10f);
		le.tweenCameraPosition.duration = 2f;
		B.Fill(le);
		root.SetActive(true);
	}

	/// <summary>Idle goes to Interactive or Out on their bools; Interactive plays 3 s and returns to
	/// Idle; Out sends its two events and holds its last frame until Reset takes it back to Idle.</summary>
	static AnimatorController Controller() {
		AnimatorController c = new AnimatorController();
		c.AddState("Idle").To("Out", "Out").To("Interactive", "Interactive");
		c.AddState("Interactive", 3f, "Idle").To("Out", "Out");
		c.AddState("Out").Event(1f, "OnTransformationStart").Event(3f, "OnExitAnimationEnd").To("Idle", "Reset");
		return c;
	}
}

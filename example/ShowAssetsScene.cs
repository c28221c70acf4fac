using System.Collections.Generic;
using UnityEngine;
using B = Build;

/// <summary>The asset showcase: Leo, a scorpion, a bat and three environment blocks on a turning
/// pivot, one button per ShowAssets handler, and Leo's animator controller with the states that
/// ShowAssets.Update waits for.</summary>
public static class ShowAssetsScene {
	public static void Build() {
		GameObject root = B.Object("ShowAssets", null, false);
		// Added before Leo's animator, so ShowAssets.Update runs before the animator each frame, as in Unity.
		ShowAssets sa = B.Add<ShowAssets>(root);
		sa.turnSpeedFactor = 5f;
		sa.brakeFactor = 5f;
		sa.objectsPivot = B.Object("objectsPivot", root.transform).transform;
		sa.beamTarget = B.Object("beamTarget", root.transform).transform;
		sa.beamTarget.localPosition = new Vector3(0f, 1f, 10f);

		LeoAnimation leo = B.Child<LeoAnimation>("leo", sa.objectsPivot);
		sa.leoAnimator = B.Add<Animator>(leo.gameObject);
		sa.leoAnimator.runtimeAnimatorController = LeoController();
		leo.shieldAnimation = B.Child<ObstacleAnimation>("shieldAnimation", leo.transform, false);
		B.Fill(leo);
		leo.beam.localPosition = new Vector3(0, 0.5f, 0.3f);
		leo.beamEnd.localPosition = new Vector3(0, 0.5f, 1.3f);
		sa.leoAnimation = leo;
		sa.leo = leo.gameObject;
		sa.scorpionAnimation = MainScene.Anim<ScorpionAnimation>("scorpion", sa.objectsPivot);
		sa.scorpion = sa.scorpionAnimation.gameObject;
		sa.batAnimation = MainScene.Anim<BatAnimation>("bat", sa.objectsPivot);
		sa.bat = sa.batAnimation.gameObject;
		sa.environmentObjects = B.Objects("environmentObjects", sa.objectsPivot, 3);

		// Each button named after its ShowAssets field (the subject ones after their handler), its click set as in the scene.
		var clicks = new Dictionary<string, EventDelegate.Callback> {
			{ "buttonShowLeo", sa.ButtonShowLeo }, { "buttonShowScorpion", sa.ButtonShowScorpion },
			{ "buttonShowBat", sa.ButtonShowBat }, { "buttonShowEnvironment", sa.ButtonShowEnvironment },
			{ "buttonHelmet", sa.ButtonShowHelmet }, { "buttonIdleHelmet", sa.ButtonIdleHelmet },
			{ "buttonRun", sa.ButtonRun }, { "buttonRunFast", sa.ButtonRunFast }, { "buttonShot", sa.ButtonShot },
			{ "buttonDownfall", sa.ButtonDownfall }, { "buttonImpact", sa.ButtonImpact },
			{ "buttonSlide", sa.ButtonSlide }, { "buttonJump", sa.ButtonJump },
			{ "buttonScorpionIdle", sa.ButtonScorpionIdle }, { "buttonScorpionWalk", sa.ButtonScorpionWalk },
			{ "buttonScorpionDisappear", sa.ButtonScorpionDisappear },
			{ "buttonBatAttack", sa.ButtonBatAttack }, { "buttonBatDisappear", sa.ButtonBatDisappear },
			{ "buttonNextBlock", sa.ButtonNextBlock },
		};
		foreach (var c in clicks) {
			UIButton b = B.Child<UIButton>(c.Key, root.transform);
			EventDelegate.Set(b.onClick, c.Value);
			typeof(ShowAssets).GetField(c.Key)?.SetValue(sa, b.gameObject);
		}
		sa.buttonHelmetText = B.Child<UILabel>("buttonHelmetText", sa.buttonHelmet.transform);
		root.SetActive(true);
	}

	// Leo's showcase states. Each time Leo is shown the animator starts over from "Start", which goes
	// on to Idle once LeoAnimation.StartIdle has run; the idle helmet pose waits for Leo to stop.
	static AnimatorController LeoController() {
		AnimatorController c = new AnimatorController();
		c.AddState("Start").To("Idle", "StartIdle");
		c.AddState("Idle").To("HelmetAppearing", "Helmet");
		c.AddState("HelmetAppearing", 1f, "HelmetIdle");
		c.AddState("HelmetIdle").To("Run", a => a.GetFloat("Speed") > 0.25f);
		c.AddState("Run").To("RunFast", a => a.GetFloat("Speed") > 0.75f).To("Shoot", "Shoot").To("Jump", "Fall")
			.To("Slide", "Slide").To("Downfall", "Downfall").To("Impact", "Impact");
		c.AddState("RunFast").To("Run", a => a.GetFloat("Speed") <= 0.75f);
		c.AddState("Shoot", 0.8f, "Run").Event(0.6f, "OnShotCompleted");
		c.AddState("Jump").To("Run", "Fall", false);
		c.AddState("Slide").To("Run", "Slide", false);
		c.AddState("Downfall").To("HelmetIdle", HelmetIdle);
		c.AddState("Impact").To("HelmetIdle", HelmetIdle);
		return c;
	}

	static bool HelmetIdle(Animator a) {
		return a.GetBool("HelmetIdle") && a.GetFloat("Speed") == 0f;
	}
}

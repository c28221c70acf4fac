/*
 * Builds the menu scene's object tree in code under one root that stays inactive until the end. A
 * first reflection pass gives every public Menu-typed field of MenuController its own inactive
 * child, with a UIPanel and a component of the field's type. Per-screen helpers then place widgets
 * and set prices and tween settings, sharing SlideIn, Bounce and Widgets for the repeated layouts.
 * A second reflection pass must come after the helpers: it collects each screen's colliders and
 * disables its tweens.
 */
using UnityEngine;
using B = Build;

/// <summary>The menu scene: the MenuController with its sixteen screens, their widgets, the sounds,
/// the UI camera and the black overlay.</summary>
public static class MenuScene {
	public static void Build() {
		// Built inactive so every reference is set before Awake/OnEnable run, as in a loaded scene.
		GameObject root = B.Object("MenuScene", null, false);
		MenuController mc = B.Child<MenuController>("MenuController", root.transform);
		B.Add<AudioListener>(mc.gameObject);
		// GetFields returns public fields only, so a private Menu field gets no screen.
		// IsAssignableFrom also accepts subclasses such as MainMenu, and B.Add is given the
		// field's exact type.
		foreach (var f in typeof(MenuController).GetFields()) {
			if (typeof(Menu).IsAssignableFrom(f.FieldType)) {
				// The child is named after the field and created inactive, like the root.
				Menu m = (Menu)B.Add(B.Object(f.Name, mc.transform, false), f.FieldType);
				B.Add<UIPanel>(m.gameObject);
				f.SetValue(mc, m);
			}
		}
		B.Fill(mc);
		// The frame rate over every screen, shown and hidden with T.
		B.Add<FPSCounter>(B.Child<UILabel>("fpsLabel", mc.transform).gameObject);

		MainMenu(mc.mainMenu);
		Settings(mc.settingsMenu);
		Pause(mc.pauseMenu);
		Hud(mc.hud);
		mc.countdown.digitDuration = 1f;
		Gameover(mc.gameoverMenu);
		PowerUps(mc.powerUpMenu);
		Purchase(mc.purchaseMenu);
		Code(mc.codeMenu);
		B.Fill(mc.missionsAndRecordMenu).missionWidgets = Widgets(mc.missionsAndRecordMenu.missionsList.transform);
		// A press anywhere on the continue screen speeds its countdown (NGUI's event trigger on a full-screen collider).
		UIEventTrigger press = B.Child<UIEventTrigger>("continueBackground", mc.continueMenu.transform);
		// Set clears the list first, so each list holds only this one callback.
		EventDelegate.Set(press.onPress, mc.continueMenu.OnPress);
		EventDelegate.Set(press.onRelease, mc.continueMenu.OnRelease);

		// Runs after every helper, so the colliders and tweens they add are included, such as the
		// checkmark bounces added in Gameover.
		foreach (var f in typeof(MenuController).GetFields()) {
			// The as cast gives null for fields that are not menus and for menu fields left unset;
			// both are skipped.
			Menu m = f.GetValue(mc) as Menu;
			if (m == null) continue;
			// The screens not built above get plain references only.
			B.Fill(m);
			// Each screen's buttons are the inputs it unlocks after its Enter animation.
			m.startInputs = m.GetComponentsInChildren<Collider>(true);
			// Tweens wait for the code to play them.
			foreach (UITweener t in m.GetComponentsInChildren<UITweener>(true)) t.enabled = false;
		}
		// Activated last, once every screen and reference is in place.
		root.SetActive(true);
	}

	static void MainMenu(MainMenu m) {
		B.Fill(m);
		m.powerUpsNotificationLabel.transform.parent = m.powerUpsNotificationFrame.transform;
		// The power-ups button ends at (-250, -350) and the missions button at (250, -350); their
		// start positions are x = -800 and x = 800 at the same height.
		SlideIn(m.powerUpsButton, m.missionsButton, 250f, -350f, out m.powerUpsButtonStartPosition, out m.missionsButtonStartPosition);
	}

	static void Settings(SettingsMenu m) {
		// Each FillIn searches under a transform found by the call before it, so these calls must
		// keep this order.
		B.FillIn(m, m.transform, "contentPanel");
		m.contentPanel.width = 640f;
		B.FillIn(m, m.contentPanel.transform, "mainSection", "languageSection", "creditsSection", "qualitySection", "resetSection");
		B.FillIn(m, m.mainSection, "mainSectionButtonPivot");
		B.FillIn(m, m.mainSectionButtonPivot, "soundButton", "languageButton", "trailerButton", "creditsButton", "resetButton", "qualityButton");
		B.FillIn(m, m.soundButton.transform, "soundLabel");
		B.Add<UIToggle>(m.soundButton.gameObject);
		B.FillIn(m, m.languageSection, "italianToggle", "englishToggle", "russianToggle", "frenchToggle", "languageBackButton");
		// A shared non-zero group makes the four language toggles one radio set, so turning one on
		// turns the others off.
		foreach (UIToggle t in new[] { m.italianToggle, m.englishToggle, m.russianToggle, m.frenchToggle }) t.group = 1;
		B.FillIn(m, m.creditsSection, "creditsBackButton", "creditPanel");
		m.creditPanel.baseClipRegion = new Vector4(0f, 0f, 640f, 600f);
		m.creditLabels = B.Children<Transform>("creditLabel", m.creditPanel.transform, 3);
		// The labels are stacked 300 apart, at y = 0, -300 and -600, inside the 640 by 600 clip
		// region.
		for (int i = 0; i < 3; i++) m.creditLabels[i].localPosition = new Vector3(0f, -300f * i, 0f);
		m.creditSpeed = 2f;
		m.creditPitch = 900f;
		B.FillIn(m, m.qualitySection, "highQualityToggle", "mediumQualityToggle", "lowQualityToggle", "qualityBackButton");
		// Group 2 keeps the quality toggles separate from the language set.
		foreach (UIToggle t in new[] { m.highQualityToggle, m.mediumQualityToggle, m.lowQualityToggle }) t.group = 2;
		B.FillIn(m, m.resetSection, "resetConfirmationButton", "resetBackButton");
		m.transitionTime = 0.3f;
		B.Fill(m);
	}

	static void Pause(PauseMenu m) {
		B.Fill(m);
		m.missionWidgets = Widgets(m.missionsList.transform);
		SlideIn(m.homeButton, m.continueButton, 200f, -300f, out m.homeButtonStartPosition, out m.continueButtonStartPosition);
	}

	// Two buttons at -x and x, height y, that slide in from the screen's sides.
	static void SlideIn(UIButton left, UIButton right, float x, float y, out Vector3 leftStart, out Vector3 rightStart) {
		// The end positions mirror each other around x = 0. The start positions are always x =
		// -800 and x = 800, whatever x is given.
		left.transform.localPosition = new Vector3(-x, y, 0f);
		right.transform.localPosition = new Vector3(x, y, 0f);
		leftStart = new Vector3(-800f, y, 0f);
		rightStart = new Vector3(800f, y, 0f);
	}

	static void Hud(HUD m) {
		B.Fill(m);
		m.significantDigitColor = "[FFD700]";
		m.scarabRims = B.Children<UISprite>("scarabRim", m.transform, 3);
		m.gemHolderGemIcons = B.Children<UISprite>("gemHolderGemIcon", m.transform, 3);
		foreach (GameObject feedback in new[] { m.fireGemFeedback, m.airGemFeedback, m.waterGemFeedback, m.shieldFeedback, m.fastRunFeedback }) feedback.transform.parent = m.feedback.transform;
		// These are reparented under the tween's object, so that one tween carries them all from y
		// = 600 down to y = 300 in half a second.
		foreach (GameObject o in new[] { m.messageFrame, m.missionFrame, m.missionUnlockedFrame, m.messageDialogLabel.gameObject }) o.transform.parent = m.messageDialogTween.transform;
		m.messageDialogTween.from = new Vector3(0f, 600f, 0f);
		m.messageDialogTween.to = new Vector3(0f, 300f, 0f);
		m.messageDialogTween.duration = 0.5f;
		foreach (TweenScale t in new[] { m.multiplierBounce, m.scarabBounce }) Bounce(t);
		B.Add<UIWidget>(m.crossAir);
		CrossAir crossAir = B.Fill(B.Add<CrossAir>(m.crossAir));
		crossAir.fadingSpeed = 2f;
		crossAir.rotationSpeed = 30f;
		// Fitted to the screen's shape: the pause button in the top corner, the points smaller on a
		// narrow (16:9) screen.
		AspectRatioAnchor corner = B.Add<AspectRatioAnchor>(m.pauseButton.gameObject);
		// Only x differs between the two shapes: -420 on a 4:3 screen and -300 on a 16:9 screen,
		// with the same height of 580.
		corner.position4_3 = new Vector3(-420f, 580f, 0f);
		corner.position16_9 = new Vector3(-300f, 580f, 0f);
		AspectRatioStretch fit = B.Add<AspectRatioStretch>(m.pointLabel.gameObject);
		fit.scale16_9 = new Vector3(0.8f, 0.8f, 1f);
	}

	static void Gameover(GameoverMenu m) {
		B.Fill(m);
		m.missionWidgets = Widgets(m.missionsList.transform);
		// The array is sized from the widgets, so there is one bounce per mission row.
		m.missionBounces = new TweenScale[m.missionWidgets.Length];
		// Each bounce is added on its row's checkmark, so missionBounces[i] matches
		// missionWidgets[i].
		for (int i = 0; i < m.missionWidgets.Length; i++) m.missionBounces[i] = Bounce(B.Add<TweenScale>(m.missionWidgets[i].checkmark));
		foreach (TweenScale t in new[] { m.coinBounce, m.distanceBounce, m.multiplierBounce, m.pointBounce, m.pointDeltaBounce }) Bounce(t);
		SlideIn(m.powerUpButton, m.homeButton, 200f, -400f, out m.powerUpButtonStartPosition, out m.homeButtonStartPosition);
	}

	static TweenScale Bounce(TweenScale t) {
		// Only from and duration are set, and to keeps its current value. Returning t lets callers
		// use it inline, as Gameover does.
		t.from = new Vector3(1.3f, 1.3f, 1f);
		t.duration = 0.3f;
		return t;
	}

	static void PowerUps(PowerUpMenu m) {
		B.Fill(m);
		B.Fill(m.dragScrollView);
		foreach (PowerUpContainer c in new[] { m.powerUpContainerGem, m.powerUpContainerCoins, m.powerUpContainerMultiplier, m.powerUpContainerShieldPath, m.powerUpContainerShieldDuration, m.powerUpContainerSuperRun, m.powerUpContainerScorpions, m.powerUpContainerBats }) {
			B.Fill(c);
			// Every one of the eight containers gets the same five price levels.
			c.prices = new int[] { 500, 1500, 4000, 10000, 25000 };
			// There is one lock icon per price, so the icon count follows prices.Length, which is
			// 5.
			c.lockedUnlockedIcons = B.Children<UISprite>("lockedUnlockedIcon", c.transform, c.prices.Length);
		}
	}

	static void Purchase(PurchaseMenu m) {
		B.FillIn(m, m.transform, "scrollPanel", "purchasaMessageInfoPanel");
		B.FillIn(m, m.scrollPanel.transform, "purchaseContainerCoins1", "purchaseContainerVase1", "purchaseContainerCoffer1", "purchaseContainerCoins2", "purchaseContainerVase2", "purchaseContainerCoffer2");
		B.FillIn(m, m.purchasaMessageInfoPanel.transform, "purchasesOffText", "serverErrorText");
		PurchaseContainer[] all = { m.purchaseContainerCoins1, m.purchaseContainerVase1, m.purchaseContainerCoffer1, m.purchaseContainerCoins2, m.purchaseContainerVase2, m.purchaseContainerCoffer2 };
		int[] values = { 10000, 25000, 60000, 150000, 400000, 1000000 };
		for (int i = 0; i < all.Length; i++) {
			B.Fill(all[i]);
			// The type is the index cast to ProductType, so the order of all must follow the
			// enum's order. The values also pair by index, from Coins1 with 10000 up to Coffer2
			// with 1000000.
			all[i].productType = (ProductType)i;
			all[i].productValue = values[i];
		}
		B.Fill(m);
	}

	/// <summary>
	/// Sixteen button names; their order sets each button's index in keyboadButtons.
	/// </summary>
	static readonly string[] keys = { "q", "f", "M", "Z", "Q", "n", "s", "g", "B", "I", "h", "j", "c", "X", "l", "3" };

	static void Code(CodeMenu m) {
		B.Fill(m);
		// The keyboard buttons are named after the symbols they type.
		m.keyboadButtons = new UIButton[keys.Length];
		// Button i is named keys[i], so its index in the array matches its position in keys.
		for (int i = 0; i < keys.Length; i++) m.keyboadButtons[i] = B.Child<UIButton>(keys[i], m.transform);
		// Four and eight letter slots, created under their own frames.
		m.code4Letters = B.Children<UISprite>("code4Letter", m.code4Frame.transform, 4);
		m.code8Letters = B.Children<UISprite>("code8Letter", m.code8Frame.transform, 8);
		// Each result button and label moves under the frame it belongs to.
		m.okCodeLabel.transform.parent = m.okCodeFrame.transform;
		m.codeOkButton.transform.parent = m.okCodeFrame.transform;
		m.codeWrongButton.transform.parent = m.wrongCodeFrame.transform;
		m.codeUsedButton.transform.parent = m.usedCodeFrame.transform;
		m.codeConnectionErrorButton.transform.parent = m.connectionErrorFrame.transform;
		m.yesButton.transform.parent = m.newCodeFrame.transform;
		m.noButton.transform.parent = m.newCodeFrame.transform;
	}

	/// <summary>Three mission rows under parent, each with its checkmark and labels.</summary>
	static MissionWidget[] Widgets(Transform parent) {
		// Always three rows, each one passed to B.Fill.
		MissionWidget[] widgets = B.Children<MissionWidget>("missionWidget", parent, 3);
		foreach (MissionWidget w in widgets) B.Fill(w);
		return widgets;
	}
}

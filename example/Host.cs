using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>Runs the game as the player would: builds the scenes, steps frames of 1/30 s and turns
/// typed commands into clicks, touches and keys. Used by Program and by the tests.</summary>
public static class Host {
	public const float frame = 1f / 30f;

	/// <summary>The scene builders by scene name; the first one starts the game.</summary>
	public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> {
		{ "SplashScene", SplashScene.Build }, { "MenuScene", MenuScene.Build }, { "ExternalScene", ExternalScene.Build },
		{ "MainScene", MainScene.Build }, { "ShowAssets", ShowAssetsScene.Build },
	};

	/// <summary>Resets the engine and loads a scene: null = the splash scene (the full game);
	/// "MenuScene" alone runs in test mode, "ExternalScene" alone in external test mode.</summary>
	public static void Start(string scene = null, string language = null, int seed = 0) {
		Engine.Reset();
		RestoreGameStatics();
		foreach (var s in scenes) Engine.RegisterScene(s.Key, s.Value);
		if (language != null) Application.systemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), language, true);
		UnityEngine.Random.InitState(seed);
		Engine.LoadScene(scene ?? "SplashScene");
		if (scene == "MenuScene") Object.FindObjectOfType<MenuController>().testMode = true;
		if (scene == "ExternalScene") {
			// Alone, nothing listens to the title's events: print them.
			LabyrinthExternal title = Object.FindObjectOfType<LabyrinthExternal>();
			title.externalTest = true;
			title.startTransformationCallback = () => Console.WriteLine("title: transformation starts");
			title.exitAnimationEndCallback = () => Console.WriteLine("title: exit animation ends");
		}
	}

	static Dictionary<FieldInfo, object> gameStatics;

	/// <summary>The game's own static fields go back to their values at the first start, as a new
	/// process would have them.</summary>
	static void RestoreGameStatics() {
		const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		if (gameStatics == null) {
			gameStatics = new Dictionary<FieldInfo, object>();
			foreach (Type type in typeof(EgyxosGame).Assembly.GetTypes()) {
				if (type.ContainsGenericParameters || type.Namespace != null) continue;
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (FieldInfo field in type.GetFields(flags))
					if (!field.IsLiteral && !field.IsInitOnly) gameStatics[field] = field.GetValue(null);
			}
		}
		foreach (var pair in gameStatics) pair.Key.SetValue(null, pair.Value);
	}

	public static void Step() {
		Engine.Step(frame);
	}

	/// <summary>Steps frames for the given game-clock seconds (at least one), stopping at a quit.</summary>
	public static void Wait(float seconds) {
		int n = Math.Max(1, (int)Math.Round(seconds / frame));
		for (int i = 0; i < n && !Engine.quitRequested; i++) Step();
	}

	/// <summary>Presses the active button whose object has this name ("parent/name" where names
	/// repeat), else the press area of that name, as NGUI's camera would.</summary>
	public static string Click(string name) {
		string button = Press<UIButton>(name);
		if (button == null || !button.StartsWith("no active")) return button;
		// No button: a press area (NGUI's UIEventTrigger) of that name.
		string area = Press<UIEventTrigger>(name);
		return area != null && area.StartsWith("no active") ? button : area;
	}

	// Pressable as NGUI's camera sees it: enabled, its collider on (the builders give each one a collider).
	static bool On(Behaviour b) {
		return b.enabled && b.GetComponent<Collider>().enabled;
	}

	static string Press<T>(string name) where T : Behaviour {
		T found = null;
		foreach (T b in Object.FindObjectsOfType<T>())
			if ((b.name == name || Path(b) == name) && (found == null || On(b) && !On(found))) found = b;
		if (found == null) return "no active " + typeof(T).Name + " named " + name;
		if (!On(found)) return name + " is disabled";
		found.gameObject.SendMessage("OnPress", true);
		found.gameObject.SendMessage("OnPress", false);
		found.gameObject.SendMessage("OnClick");
		Step();
		return null;
	}

	static string Path(Component c) {
		Transform parent = c.transform.parent;
		return (parent != null ? parent.name + "/" : "") + c.name;
	}

	/// <summary>A finger slide over a quarter of the screen, one touch frame each.</summary>
	public static string Swipe(string direction) {
		float dx = 0f, dy = 0f;
		switch (direction) {
			case "left": dx = -1f; break;
			case "right": dx = 1f; break;
			case "up": dy = 1f; break;
			case "down": dy = -1f; break;
			default: return "swipe left|right|up|down";
		}
		float x = Screen.width / 2f, y = Screen.height / 2f, step = 0.25f / 3f * Math.Max(Screen.width, Screen.height);
		Input.AddTouchFrame(TouchPhase.Began, new Vector2(x, y));
		for (int i = 1; i <= 3; i++) Input.AddTouchFrame(TouchPhase.Moved, new Vector2(x + dx * step * i, y + dy * step * i));
		Input.AddTouchFrame(TouchPhase.Ended, new Vector2(x + dx * step * 3, y + dy * step * 3));
		for (int i = 0; i < 5; i++) Step();
		return null;
	}

	public static void Tap() {
		Vector2 p = new Vector2(Screen.width / 2f, Screen.height / 2f);
		Input.AddTouchFrame(TouchPhase.Began, p);
		Input.AddTouchFrame(TouchPhase.Stationary, p);
		Input.AddTouchFrame(TouchPhase.Ended, p);
		for (int i = 0; i < 3; i++) Step();
	}

	/// <summary>What a player would see: game state, active menus, visible labels, HUD figures.</summary>
	public static string Show() {
		StringBuilder s = new StringBuilder();
		EgyxosGame game = Object.FindObjectOfType<EgyxosGame>();
		if (game != null) s.Append("state: ").Append(game.currentState == null ? "none" : game.currentState.GetType().Name).Append('\n');
		// The track piece Leo runs on and the ones it leads to, as the player sees them ahead.
		TrackPathFollower path = game != null && game.leo != null ? game.leo.GetPathFollower() : null;
		TrackPiece piece = path != null && path.GetCurrentNode() != null ? path.GetCurrentNode().GetComponentInParent<TrackPiece>() : null;
		if (piece != null) {
			List<string> pieces = new List<string> { piece.name };
			foreach (TrackLinkNodeGroup g in piece.nodeGroups)
				if (g.IsEnd())
					foreach (TrackNode n in g.centerNode.endLinkNodes)
						if (n.GetComponentInParent<TrackPiece>() is TrackPiece next) pieces.Add(next.name);
			string track = "track: " + pieces[0] + ", then " + string.Join(" or ", pieces.GetRange(1, pieces.Count - 1));
			s.Append(track.Replace("(Clone)", "")).Append('\n');
		}
		if (Object.FindObjectOfType<SplashScreen>() != null) s.Append("splash screen\n");
		LabyrinthExternal le = Object.FindObjectOfType<LabyrinthExternal>();
		if (le != null && le.externalCamera.gameObject.activeInHierarchy) {
			int hash = le.leoApisAnimator.GetCurrentAnimatorStateInfo(0).nameHash;
			s.Append("title: ").Append(Array.Find(new[] { "Idle", "Interactive", "Out" }, n => Animator.StringToHash("Base Layer." + n) == hash) ?? "?");
			s.Append(le.externalIllustration.activeSelf ? ", illustration" : "").Append('\n');
		}
		ShowAssets showcase = Object.FindObjectOfType<ShowAssets>();
		if (showcase != null) {
			List<string> shown = new List<string>();
			foreach (Transform t in showcase.objectsPivot) if (t.gameObject.activeSelf) shown.Add(t.name);
			s.Append("shown: ").Append(string.Join(", ", shown)).Append('\n');
		}
		MenuController menus = Object.FindObjectOfType<MenuController>();
		if (menus != null) {
			List<string> open = new List<string>();
			foreach (var f in typeof(MenuController).GetFields()) {
				Menu m = f.GetValue(menus) as Menu;
				if (m != null && m.gameObject.activeInHierarchy) open.Add(f.Name);
			}
			s.Append("menus: ").Append(string.Join(", ", open)).Append('\n');
		}
		// A toggle's button is listed as the toggle.
		List<Behaviour> pressable = new List<Behaviour>(Object.FindObjectsOfType<UIButton>());
		pressable.AddRange(Object.FindObjectsOfType<UIToggle>());
		pressable.AddRange(Object.FindObjectsOfType<UIEventTrigger>());
		pressable.RemoveAll(b => !On(b) || b is UIButton && b.GetComponent<UIToggle>() != null);
		List<string> buttons = pressable.ConvertAll(c => (pressable.FindAll(o => o.name == c.name).Count > 1 ? Path(c) : c.name)
			+ (c is UIToggle t ? (t.value ? " (on)" : " (off)") : ""));
		if (buttons.Count > 0) s.Append("buttons: ").Append(string.Join(", ", buttons)).Append('\n');
		HUD hud = Object.FindObjectOfType<HUD>();
		foreach (UILabel label in Object.FindObjectsOfType<UILabel>()) {
			if (string.IsNullOrEmpty(label.text) || !label.enabled) continue;
			// The HUD's message dialog is off screen once hidden.
			if (hud != null && label == hud.messageDialogLabel && !hud.messagesOnScreen) continue;
			UIPanel panel = label.GetComponentInParent<UIPanel>();
			if (panel != null && panel.alpha <= 0f) continue;
			// A mission row's checkmark marks a reached mission.
			MissionWidget row = label.GetComponentInParent<MissionWidget>();
			s.Append("label ").Append(Path(label)).Append(": ").Append(Regex.Replace(label.text, @"\[[0-9A-Fa-f]{6}\]|\[-\]", "").Replace("\n", " / "));
			s.Append(row != null && label == row.missionLabel && row.checkmark.activeSelf ? " (reached)\n" : "\n");
		}
		if (game != null) {
			s.Append(string.Format(CultureInfo.InvariantCulture, "coins {0}  distance {1:0}  points {2}  multiplier {3}\n", game.coins, game.distance, game.points, game.multiplier));
			if (game.missionManager != null && game.missionManager.lockedMissions != null)
				foreach (Mission m in game.missionManager.lockedMissions) s.Append("mission: ").Append(m.name).Append('\n');
		}
		return s.ToString().TrimEnd('\n');
	}

	/// <summary>Runs one typed command and returns what it prints (null for nothing).</summary>
	public static string Run(string line) {
		string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return null;
		string arg = w.Length > 1 ? w[1] : null;
		switch (w[0]) {
			case "wait":
				float seconds;
				if (arg == null || !float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return "wait SECONDS";
				Wait(seconds);
				return null;
			case "click": return arg == null ? "click NAME" : Click(arg);
			case "toggle": return arg == null ? "toggle NAME" : Press<UIToggle>(arg);
			case "swipe": return Swipe(arg);
			case "tap": Tap(); return null;
			case "key":
				KeyCode key;
				if (arg == null || !Enum.TryParse(arg, true, out key)) return "key escape";
				Input.PressKey(key);
				Step();
				return null;
			// The app going to the background and back.
			case "pause": Engine.SendToAll("OnApplicationPause", true); return null;
			case "resume": Engine.SendToAll("OnApplicationPause", false); return null;
			case "show": return Show();
		}
		return "commands: wait SECONDS, click NAME, toggle NAME, swipe left|right|up|down, tap, key escape, pause, resume, show";
	}
}

/*
 * Central game controller. Awake builds the input, track manager, mission manager and one object
 * per game state. It switches between states through currentState, which calls Leave on the old
 * state and Enter on the new one. Each frame Update forwards the time step to the current state,
 * then refreshes the HUD, quality effects, music crossfade, blur, missions, cloud loading and the
 * magazine check. Run counters such as coins, points and distance build up here during play.
 * Continue, SaveAndReset and GameOver settle those coins against UserData, using
 * alreadyCreditedCoins so that no coin is counted twice.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class EgyxosGame: MonoBehaviour
{
	/// <summary>
	/// Vignetting values used by the tweens: NORMAL is the resting level, GLOW the strongest glow,
	/// MEDIUM a dip used by Flash.
	/// </summary>
	public const float NORMAL_VIGNETTING = 2;
	public const float GLOW_VIGNETTING = -5;
	public const float MEDIUM_VIGNETTING = -1;

	public StateInitialize stateInitialize;
	public StateHome stateHome;
	public StateWelcome stateWelcome;
	public StatePlay statePlay;
	public StatePause statePause;
	public StateDeath stateDeath;
	public StateContinue stateContinue;
	public StateGameOver stateGameOver;
	public StateTutorial stateTutorial;

	public VignettingSimple vignettingEffect;
	public FastBloom bloomEffect;
	public Blur blurEffect;
	public float vignetting;
	protected DG.Tweening.Tween vignettingTween;
	[HideInInspector]
	public bool blurEnabled = false;
	protected DG.Tweening.Tweener blurTweener;

	public TrackPiece[] trackPiecesPrefab;
	public TrackPiece[] tutorialTrackPiecesPrefab;
	public List<Obstacle> tutorialObstacle = new List<Obstacle>();
	public List<ObstalceSequence> obstacles = new List<ObstalceSequence>();
	public Collectible coinPrefab;
	public Collectible shieldPrefab;
	public Collectible waterGemPrefab;
	public Collectible airGemPrefab;
	public Collectible fireGemPrefab;
	/// <summary>
	/// Set in Awake only when the system language is Italian or Russian.
	/// </summary>
	public bool CodesEnabled { get; private set; }

	public TrackManager trackManager;
	public GameObject labyrinth;
	[HideInInspector]
	public LabyrinthExternal labyrinthExternal;
	public Leo leo;
	public PlayerInput input;
	public PlayerCameraController cameraController;
	[HideInInspector]
	public MenuController menuController;
	public AudioSource gameTheme;
	public AudioSource swordTheme;
	public AudioSource menuTheme;

	[HideInInspector]
	public long alreadyCreditedCoins = 0;
	[HideInInspector]
	public long continueAmount;
	[HideInInspector]
	public long coins;
	[HideInInspector]
	public float distance;
	/// <summary>
	/// Coins collected since the multiplier last rose, driving the scarab fill and rim in AddCoin.
	/// </summary>
	protected int multiplierCoins;
	[HideInInspector]
	public int multiplier;
	[HideInInspector]
	public long points;
	[HideInInspector]
	public bool hasFallen;
	[HideInInspector]
	public int continueCount;
	[HideInInspector]
	public int obstaclesAvoidedCount;
	[HideInInspector]
	public int jumpAbyssCount;
	[HideInInspector]
	public int ironBallCount;
	[HideInInspector]
	public int scorpionKilledCount;
	[HideInInspector]
	public int scorpionKilledComboCount;
	[HideInInspector]
	public int batKilledCount;
	[HideInInspector]
	public int batKilledComboCount;
	[HideInInspector]
	public int evadedEnemyCount;
	[HideInInspector]
	public int enemyKilledCount;
	[HideInInspector]
	public int shieldCount;
	[HideInInspector]
	public float shieldTimer;
	[HideInInspector]
	public int waterGemCount;
	[HideInInspector]
	public int fireGemCount;
	[HideInInspector]
	public int airGemCount;

	// Audio
	public AudioSource startSound;
	public AudioSource apisSound;
	public AudioSource superRunSound;
	public AudioSource evadeSound;
	public AudioSource coinBlingSound;
	public AudioSource gemBlingSound;
	public AudioSource shieldBlingSound;
	public AudioSource hitSound;
	public AudioSource metalHitSound;
	public AudioSource jumpSound;
	public AudioSource landingSound;
	public AudioSource slidingStartSound;
	public AudioSource slidingEndSound;
	public AudioSource laserSound;
	public AudioSource[] stepSounds;
	public float musicVolume;
	[HideInInspector]
	public float volume = 0;
	[HideInInspector]
	public bool gameThemeOn = false;

	private int codeBannerCount;

	// Time
	private float gameTime;
	private float lastRealTime;
	/// <summary>
	/// Time scale ramps from minTimeScale to maxTimeScale over maxLevelTime seconds of real game
	/// time.
	/// </summary>
	private float maxLevelTime = 240; // In seconds
	private float maxTimeScale = 1.4f;
	private float minTimeScale = 1.1f;

	// Cloud Save Game
	private float loadCloudSaveGameTimer = 30;
	private float loadCloudSaveGameTime = 30;

	[HideInInspector]
	public bool initialized = false;

	// Missions
	protected bool missionsEnabled;
	public EgyxosMissionManager missionManager;
	protected List<Mission> unlockedMissions;

	protected bool shouldOpenRateMenu = false;

	private string codeBannerCountKey = "codeBannerCount";

	// Magazine
	private bool magazineRequested = false;
	public bool magazineCheckReady = false;
	private bool magazineCheckSuccess = false;

	public UniRate uniRate;

	public void Awake()
	{
		// Order matters here, because UserData must be initialized before the mission manager
		// reads UserData.missions.
		DG.Tweening.DOTween.Init(true, true, DG.Tweening.LogBehaviour.ErrorsOnly);

		UserData.Initialize();

		CodesEnabled = Application.systemLanguage == SystemLanguage.Italian || Application.systemLanguage == SystemLanguage.Russian;

		// Initialize here everything the game depends on
		input = new PlayerInput();
		trackManager = new TrackManager();
		trackManager.trackPiecesPrefab = trackPiecesPrefab;
		trackManager.tutorialTrackPiecesPrefab = tutorialTrackPiecesPrefab;

		stateInitialize = new StateInitialize(this);
		stateHome = new StateHome(this);
		stateWelcome = new StateWelcome(this);
		statePlay = new StatePlay(this);
		statePause = new StatePause(this);
		stateDeath = new StateDeath(this);
		stateContinue = new StateContinue(this);
		stateGameOver = new StateGameOver(this);
		stateTutorial = new StateTutorial(this);

		missionManager = new EgyxosMissionManager(this);
		missionManager.Initialize(UserData.missions);
		missionManager.missionUnlockListener += OnMissionUnlock;
		unlockedMissions = new List<Mission>();

		// Assigning through the property calls Enter on the initialize state; with no previous
		// state nothing is left.
		currentState = stateInitialize;

		blurEnabled = false;

		shouldOpenRateMenu = false;

		gameThemeOn = false;

		uniRate.OnPromptedForRating += delegate{ shouldOpenRateMenu = true; };
		uniRate.gameObject.SetActive(true);

		// Counts launches in PlayerPrefs while codes are enabled; Home shows the code banner once
		// the count exceeds 5 and then resets it.
		if (CodesEnabled)
		{
			codeBannerCount = PlayerPrefs.GetInt(codeBannerCountKey, 0);
			codeBannerCount++;
			PlayerPrefs.SetInt(codeBannerCountKey, codeBannerCount);
		}
		else
			codeBannerCount = 0;
			
		PurchaseManager.Init();
	}

	private EgyxosState mCurrentState;
	/// <summary>
	/// The setter always calls Leave on the old state before Enter on the new one, even if both are
	/// the same object; assigning null only leaves.
	/// </summary>
	public EgyxosState currentState
	{
		get 
		{
			return mCurrentState;
		}
		set 
		{
			if (mCurrentState != null)
				mCurrentState.Leave();
			mCurrentState = value;
			if (mCurrentState != null)
				mCurrentState.Enter();
		}
	}

	public void Update()
	{
		if (currentState != null) {
			currentState.Update(Time.deltaTime);
		}

		// Hud Update
		menuController.hud.SetDistance((long)distance);
		menuController.hud.SetPoints(points);

		vignettingEffect.enabled = UserData.qualityLevel >= 1;
		bloomEffect.enabled = UserData.qualityLevel >= 2;

		// Sound
		volume = Mathf.Lerp(volume, UserData.soundOn ? 1 : 0, 5 * Time.deltaTime);
		AudioListener.volume = volume;
		float menuVolume = 0;
		float gameVolume = 0;
		float swordVolume = 0;
		// Exactly one theme targets musicVolume: sword during super run, game otherwise while the
		// game theme is on, else menu. The other two fade to 0, giving a crossfade.
		if (gameThemeOn) {
			if (leo && leo.IsSuperRunActive()) {
				swordVolume = musicVolume;
			} else {
				gameVolume = musicVolume;
			}
		} else {
			menuVolume = musicVolume;
		}
		menuTheme.volume = Mathf.Lerp(menuTheme.volume, menuVolume, 2 * Time.deltaTime);
		gameTheme.volume = Mathf.Lerp(gameTheme.volume, gameVolume, 2 * Time.deltaTime);
		swordTheme.volume = Mathf.Lerp(swordTheme.volume, swordVolume, 2 * Time.deltaTime);

		// Blur
		if (blurEnabled && !blurEffect.enabled) {
			blurEffect.enabled = true;
			blurTweener = DG.Tweening.DOTween.To(()=>blurEffect.GetBlurSize(), x=>blurEffect.SetBlurSize(x), 2, 0.25f).OnComplete(()=>{
				blurTweener = null;
			});
		} else if (!blurEnabled && blurTweener == null) {
			blurTweener = DG.Tweening.DOTween.To(()=>blurEffect.GetBlurSize(), x=>blurEffect.SetBlurSize(x), 0, 0.25f).OnComplete(()=>{
				blurEffect.enabled = false;
				blurTweener = null;
			});
		}

		// Missions
		if (missionsEnabled)
			missionManager.Check();

		// Portrait is forced only briefly, for example by OnApplicationPause; setting AutoRotation
		// here lets the autorotate flags choose from then on.
		if (Screen.orientation == ScreenOrientation.Portrait)
			Screen.orientation = ScreenOrientation.AutoRotation;

		if (GooglePlayGamesManager.IsAuthenticated()) {
			// GetRealTimestep measures real time since the last UpdateLastRealTime call, so the
			// 30-second reload interval ignores Time.timeScale.
			loadCloudSaveGameTimer += GetRealTimestep();
			if (loadCloudSaveGameTimer >= loadCloudSaveGameTime) {
				loadCloudSaveGameTimer = 0;
				GooglePlayGamesManager.LoadGameStatus();
			}
		}

		// This must come after every GetRealTimestep use in the frame, or the next frame's step
		// would be measured from the wrong point.
		UpdateLastRealTime();

		// Magazine
		if (magazineCheckReady)
			MagazineCheck();
	}

	public void AddCoin()
	{
		coins += 1;
		menuController.hud.SetCoins(coins);
		// Each coin scores 25 × multiplier, so with multiplier 3 a coin gives 75 points.
		points += multiplier * 25;

		multiplierCoins += 1;
		// The fill shows progress within each group of 10 coins; at every tenth coin it reads full
		// (10) instead of 0.
		int multiplierCoinsUnits = multiplierCoins % 10;
		if (multiplierCoinsUnits == 0) {
			multiplierCoinsUnits = 10;
			// The rim needs multiplier × 50 coins to fill: with multiplier 1 it reads 0.2 at 10
			// coins and 1.0 at 50, which raises the multiplier to 2 and restarts the count, so the
			// next step takes 100 coins.
			float rimValue = (float)multiplierCoins / (float)(multiplier * 50);
			menuController.hud.SetScarabRim(rimValue);
			if (rimValue == 1) {
				multiplier++;
				multiplierCoins = 0;
				menuController.hud.SetMultiplier(multiplier);
			}
		}
		float fillValue = multiplierCoinsUnits / 10.0f;
		menuController.hud.SetScarabFill(fillValue);
	}

	public void Play()
	{
		currentState = stateWelcome;
	}

	public void ResetTrack(int color, bool tutorial, bool continueSequence)
	{
		// A negative color keeps the track's current color.
		if (color < 0)
			color = trackManager.GetTrackColor();
		
		trackManager.Reset();
		trackManager.SetTrackColor(color);
		if (tutorial)
			trackManager.SpawnObstacles(tutorialObstacle);
		trackManager.CreateTrack(tutorial, continueSequence);
		trackManager.SetPathFollowerOnPosition();
		leo.Reset();
	}

	public void Continue()
	{
		UserData.Load();
		// Pays the continue cost out of the uncredited run coins plus the saved balance. Example:
		// 300 run coins, none credited, cost 500 changes UserData.coins by -200, and
		// alreadyCreditedCoins becomes 300.
		UserData.coins += coins - continueAmount - alreadyCreditedCoins;
		alreadyCreditedCoins += coins - alreadyCreditedCoins;
		UserData.Save();
		
		continueAmount *= 2;
		continueCount++;
		input.Reset();
		menuController.hud.Enter(null);
		currentState = statePlay;
	}

	public void Pause()
	{
		menuController.hud.Exit(null);
		currentState = statePause;
	}

	void OnApplicationPause(bool paused)
	{
		// Runs when the app returns to the foreground: it limits rotation to the two portrait
		// orientations and opens the pause menu if a run was in progress.
		if (!paused) {
			Screen.orientation = ScreenOrientation.Portrait;
			Screen.autorotateToLandscapeLeft = false;
			Screen.autorotateToLandscapeRight = false;
			Screen.autorotateToPortrait = true;
			Screen.autorotateToPortraitUpsideDown = true;
			if (currentState == statePlay) {
				menuController.hud.Exit(null);
				menuController.pauseMenu.Enter(null);
				Pause();
			}
		}
	}

	public void SaveAndReset()
	{
		UserData.Load();
		// Credits only the run coins not yet credited by Continue before records are compared and
		// saved.
		UserData.coins += coins - alreadyCreditedCoins;
		if (coins > UserData.coinRecord)
			UserData.coinRecord = coins;

		if (distance > UserData.distanceRecord)
			UserData.distanceRecord = (long)distance;

		if (points > UserData.pointRecord)
			UserData.pointRecord = points;
	
		UserData.Save();
		
		Reset();
		// Rebuilds the track with color 0, using the tutorial layout while the tutorial has not
		// yet been shown.
		ResetTrack(0, !UserData.tutorialShown, false);
	}

	public void Home()
	{
		SaveAndReset();
		currentState = stateHome;

		// The rate menu takes priority; the code banner waits for a later Home.
		if (shouldOpenRateMenu)
		{
			menuController.rateMenu.Enter(null);
			shouldOpenRateMenu = false;
		}
		else if (codeBannerCount > 5)
		{
			menuController.codeBannerMenu.Enter(null);
			codeBannerCount = 0;
			PlayerPrefs.SetInt(codeBannerCountKey, codeBannerCount);
		}
	}

	public void Resume()
	{
		input.Reset();
		menuController.hud.Enter(null);
		currentState = statePlay;
	}

	public void Reset()
	{
		distance = 0;
		coins = 0;
		alreadyCreditedCoins = 0;
		points = 0;
		// The starting multiplier comes from GameplayData's power-up value, not a fixed 1.
		multiplier = GameplayData.PowerUpMultiplierValue();
		gameTime = 0.0f;
		Time.timeScale = minTimeScale;
		multiplierCoins = 0;
		hasFallen = false;
		continueCount = 0;
		obstaclesAvoidedCount = 0;
		jumpAbyssCount = 0;
		ironBallCount = 0;
		scorpionKilledCount = 0;
		scorpionKilledComboCount = 0;
		batKilledCount = 0;
		batKilledComboCount = 0;
		evadedEnemyCount = 0;
		enemyKilledCount = 0;
		shieldCount = 0;
		shieldTimer = 0;
		waterGemCount = 0;
		fireGemCount = 0;
		airGemCount = 0;

		menuController.Reset();

		continueAmount = 500;

		input.Reset();
		leo.Reset();

		// disable missions if is the first time the player is playing (the tutorial is not completed)
		missionsEnabled = UserData.tutorialShown;

		unlockedMissions.Clear();
		SelectMissions();		
	}

	public void GameOver()
	{
		// Offers a continue only if the saved balance plus uncredited run coins covers its cost.
		if (UserData.coins + coins - alreadyCreditedCoins >= continueAmount)
			currentState = stateContinue;
		else
			currentState = stateGameOver;
	}

	public void SetQualityLevel(int level)
	{
		// Changing the quality level also applies that level's antialiasing, so the previous value
		// is saved and put back afterwards.
		int antialiasing = QualitySettings.antiAliasing;
		UserData.Load();
		UserData.qualityLevel = level;
		QualitySettings.SetQualityLevel(level);
		UserData.Save();
		QualitySettings.antiAliasing = antialiasing;
	}

	public void UpdateGameLevel()
	{
		// Game time advances in real seconds, so the faster time scale does not speed up its own
		// ramp.
		gameTime += GetRealTimestep();
		if (leo.IsShieldActive())
			shieldTimer += GetRealTimestep();
		// Mathf.Lerp clamps t to 0..1: at 120 s the scale is 1.25, and from 240 s on it stays at
		// 1.4.
		Time.timeScale = Mathf.Lerp(minTimeScale, maxTimeScale, gameTime / maxLevelTime);
	}

	public float GetGameTime()
	{
		return gameTime;
	}

	private void UpdateLastRealTime()
	{
		lastRealTime = Time.realtimeSinceStartup;
	}

	private float GetRealTimestep()
	{
		return Time.realtimeSinceStartup - lastRealTime;
	}

	private void OnMissionUnlock(Mission mission)
	{
		UserData.Load();
		UserData.AddMission(mission.id);
		UserData.Save();

		unlockedMissions.Add(mission);
		// Unlocking a mission scores 50 points per level, so a level 3 mission adds 150.
		points += mission.level * 50;
		menuController.hud.ShowMissionUnlockMessage(mission.category.name.ToUpper() + "\n" + mission.name);
		RefreshMissions();
	}

	public void SelectMissions()
	{
		missionManager.SelectLockedMissions();
		RefreshMissions();
	}
	
	public void RefreshMissions()
	{
		List<Mission> lockedMissions = missionManager.lockedMissions;
		// Pushes the locked list, plus the missions unlocked this run, to every menu that shows
		// missions.
		menuController.missionsAndRecordMenu.SetMissions(lockedMissions);
		menuController.pauseMenu.SetMissions(unlockedMissions, lockedMissions);
		menuController.gameoverMenu.SetMissions(unlockedMissions, lockedMissions);
	}

	private void SetVignetting(float value)
	{
		vignettingEffect.vignetting = value;
	}

	public void SetGlowOn()
	{
		// Each vignetting effect kills the running tween first; the completion callbacks clear
		// vignettingTween so the next call knows nothing is running.
		if (vignettingTween != null)
			vignettingTween.Kill();

		// Stores the new resting value so later Glow or Flash calls return to glow.
		vignetting = GLOW_VIGNETTING;
		vignettingTween = DG.Tweening.DOTween.To(SetVignetting, vignettingEffect.vignetting, vignetting, 0.2f).SetEase(DG.Tweening.Ease.InOutSine).OnComplete(()=>{vignettingTween = null;});
	}

	/// <summary>
	/// Pulses twice between glow and normal, then settles on normal.
	/// </summary>
	public void GlowOut()
	{
		if (vignettingTween != null)
			vignettingTween.Kill();

		// The resting value is set before the sequence is built, so the last step settles on
		// NORMAL; the whole pulse takes 1.75 s.
		vignetting = NORMAL_VIGNETTING;
		DG.Tweening.Sequence sequence = DG.Tweening.DOTween.Sequence();
		sequence.Append(DG.Tweening.DOTween.To(SetVignetting, vignettingEffect.vignetting, NORMAL_VIGNETTING, 0.15f).SetEase(DG.Tweening.Ease.InOutSine));
		sequence.Append(DG.Tweening.DOTween.To(SetVignetting, NORMAL_VIGNETTING, GLOW_VIGNETTING, 0.65f).SetEase(DG.Tweening.Ease.InOutSine));
		sequence.Append(DG.Tweening.DOTween.To(SetVignetting, GLOW_VIGNETTING, NORMAL_VIGNETTING, 0.15f).SetEase(DG.Tweening.Ease.InOutSine));
		sequence.Append(DG.Tweening.DOTween.To(SetVignetting, NORMAL_VIGNETTING, GLOW_VIGNETTING, 0.65f).SetEase(DG.Tweening.Ease.InOutSine));
		sequence.Append(DG.Tweening.DOTween.To(SetVignetting, GLOW_VIGNETTING, vignetting, 0.15f).SetEase(DG.Tweening.Ease.InOutSine));
		sequence.OnComplete(()=>{vignettingTween = null;});
		sequence.Play();
		vignettingTween = sequence;
	}

	public void SetGlowOff()
	{
		if (vignettingTween != null)
			vignettingTween.Kill();
			
		vignetting = NORMAL_VIGNETTING;
		vignettingTween = DG.Tweening.DOTween.To(SetVignetting, vignettingEffect.vignetting, vignetting, 0.2f).SetEase(DG.Tweening.Ease.InOutSine).OnComplete(()=>{vignettingTween = null;});
	}

	public void Glow()
	{
		if (vignettingTween != null)
			vignettingTween.Kill();

		// Goes out to glow and back to the current resting value in 0.4 s, leaving the resting
		// value unchanged.
		DG.Tweening.Sequence sequence = DG.Tweening.DOTween.Sequence();
		sequence.Append(DG.Tweening.DOTween.To(SetVignetting, vignettingEffect.vignetting, GLOW_VIGNETTING, 0.2f).SetEase(DG.Tweening.Ease.InOutSine));
		sequence.Append(DG.Tweening.DOTween.To(SetVignetting, GLOW_VIGNETTING, vignetting, 0.2f).SetEase(DG.Tweening.Ease.InOutSine));
		sequence.OnComplete(()=>{vignettingTween = null;});
		sequence.Play();
		vignettingTween = sequence;
	}

	public void Flash()
	{
		if (vignettingTween != null)
			vignettingTween.Kill();

		// Goes to glow, dips to medium, returns to glow, then settles on the resting value, 0.6 s
		// in all.
		DG.Tweening.Sequence sequence = DG.Tweening.DOTween.Sequence();						
		sequence.Append(DG.Tweening.DOTween.To(SetVignetting, vignettingEffect.vignetting, GLOW_VIGNETTING, 0.2f).SetEase(DG.Tweening.Ease.InOutSine));
		sequence.Append(DG.Tweening.DOTween.To(SetVignetting, GLOW_VIGNETTING, MEDIUM_VIGNETTING, 0.1f).SetEase(DG.Tweening.Ease.InOutSine));
		sequence.Append(DG.Tweening.DOTween.To(SetVignetting, MEDIUM_VIGNETTING, GLOW_VIGNETTING, 0.1f).SetEase(DG.Tweening.Ease.InOutSine));
		sequence.Append(DG.Tweening.DOTween.To(SetVignetting, GLOW_VIGNETTING, vignetting, 0.2f).SetEase(DG.Tweening.Ease.InOutSine));
		sequence.OnComplete(()=>{vignettingTween = null;});
		sequence.Play();
		vignettingTween = sequence;
	}

	private void MagazineCheck()
	{
		// magazineRequested blocks a second request while a download is pending; success stops
		// further checks.
		if (!magazineRequested && !magazineCheckSuccess)
		{
			int minYear = 2015;
			System.DateTime dateTimeNow = System.DateTime.Now;
			// Counts months from minYear; for example, March two years after minYear gives 2 × 12
			// + 3 = 27. A new image is fetched only when this exceeds the stored month.
			int month = (dateTimeNow.Year - minYear) * 12 + dateTimeNow.Month;

			if (month > UserData.lastMagazineMonth)
				RequestMagazineImage();
			else
				magazineCheckSuccess = true;
		}
	}

	public void RequestMagazineImage()
	{
		menuController.mainMenu.magazineReady = false;
		magazineRequested = true;
		StartCoroutine(OnRequestMagazineImageCoroutine());
	}

	public IEnumerator OnRequestMagazineImageCoroutine()
	{
		System.DateTime dateTimeNow = System.DateTime.Now;
		// The image name is built from the current year and month.
		WWW www = new WWW("http://www.overlay.example/app/overlay-magazine/" + dateTimeNow.Year + "-" + dateTimeNow.Month + ".png");
		
		yield return www;
		
		// Only a download that has no error and yields a texture updates the menu and clears the
		// pending flag.
		if(string.IsNullOrEmpty(www.error) && www.texture)
		{
			Texture magazineImage = www.texture;
			menuController.magazineMenu.SetMagazineImgage(magazineImage);

			magazineRequested = false;
			magazineCheckSuccess = true;
			menuController.mainMenu.magazineReady = true;
		}
	}

	public void ShowTrailer()
	{
		Screen.autorotateToLandscapeLeft = true;		
		Screen.autorotateToLandscapeRight = true;
		string language = Localization.language;
		// No Russian trailer file is requested; Russian falls back to English.
		if (language == "Russian")
			language = "English";
		Handheld.PlayFullScreenMovie("trailer." + language + ".mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
	}

	public void CheckProductCode(string code, System.Action<int> callback)
	{
		// Both branches load UserData before checking; the checker used depends on whether the
		// system language is Russian.
		if (Application.systemLanguage == SystemLanguage.Russian)
		{
			UserData.Load();
			RussianProductCodeCheckLocal.CheckCode(code, callback);
		}
		else
		{
			UserData.Load();
			ProductCodeCheckLocal.CheckCode(code, callback);
		}
	}

	[System.Serializable]
	public struct ObstalceSequence
	{
		public Obstacle[] obstacles;
	}
}

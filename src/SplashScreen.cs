/*
 * Runs the boot sequence. Awake starts the Facebook SDK, DOTween and user data, shows the logos
 * for the saved language and applies the saved quality level. Start begins loading MenuScene
 * additively, and each Update moves loadingPhase at most one step: menu loaded, main scene loaded,
 * an optional trailer, a countdown once the game reports it is initialized, then a fade of this
 * panel's alpha that destroys the splash objects. OnApplicationPause resumes the sequence after
 * the trailer by reactivating the game object that was hidden while it played.
 */
using Facebook.Unity;
using P31;
using UnityEngine;
using DG.Tweening;

public class SplashScreen : MonoBehaviour
{
	enum LoadingPhase
	{
		START,
		MENU_SCENE_LOADED,
		GAME_SCENE_LOADED,
		TRAILER_SHOWN,
		GAME_INITIALIZED,
		END
	}
	
	/// <summary>
	/// loadingPhase only ever moves forward, and the same loadLevelOperation field holds the
	/// MenuScene load and then the MainScene load.
	/// </summary>
	LoadingPhase loadingPhase; AsyncOperation loadLevelOperation;

	public float delay;
	public float duration;
	public GameObject[] splashObjects;

	public GameObject egyxosLogo;
	public GameObject egyxosLogoRU;
	public GameObject belvaDexLogo;
	public GameObject belvaDexLogoOverlay;


	private EgyxosGame game;

	void Awake()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		FB.Init(delegate ()
		{
			FB.ActivateApp();
		});
		
		DOTween.Init(true, true, LogBehaviour.ErrorsOnly);
		
		UserData.Initialize();
		
		// Russian shows only egyxosLogoRU, and every other language shows the two logos and
		// egyxosLogo instead.
		belvaDexLogo.SetActive(UserData.Language != SystemLanguage.Russian);
		belvaDexLogoOverlay.SetActive(UserData.Language != SystemLanguage.Russian);
		
		egyxosLogo.SetActive(UserData.Language != SystemLanguage.Russian);
		egyxosLogoRU.SetActive(UserData.Language == SystemLanguage.Russian);

		// Set Quality Level
		int qualityLevel = UserData.qualityLevel;
		QualitySettings.SetQualityLevel(qualityLevel);
		
		Debug.Log("QualitySettings.vSyncCount: " + QualitySettings.vSyncCount);
		Debug.Log("QualitySettings.currentLevel: " + QualitySettings.GetQualityLevel());
		Debug.Log("SystemInfo.graphicsShaderLevel: " + SystemInfo.graphicsShaderLevel);
		Debug.Log("SystemInfo.graphicsMemorySize: " + SystemInfo.graphicsMemorySize);
		Debug.Log("SystemInfo.processorCount: " + SystemInfo.processorCount);
		Debug.Log ("SystemInfo.deviceModel: " + SystemInfo.deviceModel);
	}

	/// Start this instance.
	void Start()
	{
		loadingPhase = LoadingPhase.START;
		loadLevelOperation = Application.LoadLevelAdditiveAsync("MenuScene");
		
		Social.localUser.Authenticate ((bool ok) => {});
	}
	
	/// Update this instance.
	void Update() {
		switch (loadingPhase) {
			case LoadingPhase.START :
				// MainScene starts loading only after MenuScene is done, so the MenuController
				// lookup below runs once the menu scene is in place.
				if (loadLevelOperation.isDone) {
					loadingPhase = LoadingPhase.MENU_SCENE_LOADED;
					loadLevelOperation = Application.LoadLevelAdditiveAsync("MainScene");
					MenuController menuController = FindObjectOfType<MenuController>();
					menuController.testMode = false;
				}
				break;
			case LoadingPhase.MENU_SCENE_LOADED :
				if(loadLevelOperation.isDone) {
					game = FindObjectOfType<EgyxosGame>();
					if(!UserData.trailerShown) {
						// The game object stays inactive and the phase stays at GAME_SCENE_LOADED
						// until OnApplicationPause reports a resume. Stored data is reloaded
						// before the flag is set and saved, so the trailer plays at most once
						// across launches.
						game.gameObject.SetActive(false);
						loadingPhase = LoadingPhase.GAME_SCENE_LOADED;
						game.ShowTrailer();
						UserData.Load();
						UserData.trailerShown = true;
						UserData.Save();
					} else {
						loadingPhase = LoadingPhase.TRAILER_SHOWN;
					}
				}
				break;
			case LoadingPhase.TRAILER_SHOWN :
				if(game && game.initialized) {
					// The delay counts down only after the game exists and is initialized. For
					// example, a delay of 1.0 at 60 frames per second lasts about 60 frames.
					delay -= Time.deltaTime;
					if(delay <= 0) {
						loadingPhase = LoadingPhase.GAME_INITIALIZED;
					}
				}
				break;
			case LoadingPhase.GAME_INITIALIZED : 
				UIPanel panel = GetComponent<UIPanel>();
				// The tween is created only once, because the phase moves to END in the same frame
				// and END has no case in this switch.
				DOTween.To(()=> panel.alpha, (alpha)=> panel.alpha = alpha, 0.0f, duration).OnComplete(()=> {
					foreach(GameObject s in splashObjects) {
						Destroy(s);
					}
					gameObject.SetActive(false);
				});
				loadingPhase = LoadingPhase.END;
				break;
		}

		// The Portrait orientation forced on resume is switched back to AutoRotation on the next
		// frame. The autorotate flags then limit it to the two portrait orientations.
		if (Screen.orientation == ScreenOrientation.Portrait) {
			Screen.orientation = ScreenOrientation.AutoRotation;
		}
	}

	void OnApplicationPause (bool paused)
	{
		if (!paused) {
			Screen.orientation = ScreenOrientation.Portrait;
			Screen.autorotateToLandscapeLeft = false;
			Screen.autorotateToLandscapeRight = false;
			Screen.autorotateToPortrait = true;
			Screen.autorotateToPortraitUpsideDown = true;
			// Resuming after the trailer reactivates the game object and lets the countdown phase
			// begin.
			if (loadingPhase == LoadingPhase.GAME_SCENE_LOADED) {
				loadingPhase = LoadingPhase.TRAILER_SHOWN;
				game.gameObject.SetActive (true);
			}
		}
	}
}

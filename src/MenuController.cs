/*
 * Owns every menu, the shared black overlay and the UI sounds, and is the hub menus use to reach
 * each other and the game. Initialize hands itself to each menu, and the base Initialize activates
 * each menu's object. For that reason Show first calls Hide to deactivate them all, then enters
 * only the main menu. In test mode, Update does the same setup without a game.
 * PowerUpsAvailableCount counts the power-ups whose next-level price the coins cover.
 */
using UnityEngine;
using DG.Tweening;

public class MenuController : MonoBehaviour {
	public Camera uiCamera;

	public MainMenu mainMenu;
	public SettingsMenu settingsMenu;
	public MissionsAndRecordMenu missionsAndRecordMenu;
	public PauseMenu pauseMenu;
	public Countdown countdown;
	public HUD hud;
	public ContinueMenu continueMenu;
	public GameoverMenu gameoverMenu;
	public RateMenu rateMenu;
	public PowerUpMenu powerUpMenu;
	public PurchaseMenu purchaseMenu;
	public CloudStorageMenu cloudStorageMenu;
	public CodeMenu codeMenu;
	public CodeBannerMenu codeBannerMenu;
	public MagazineMenu magazineMenu;
	public MessageBoxMenu messageBoxMenu;

	public UIPanel overlayBlackPanel;

	public AudioSource swooshInSound;
	public AudioSource swooshOutSound;
	public AudioSource transitionSound;
	public AudioSource clickSound;
	public AudioSource blingSound;
	public AudioSource finalBlingSound;
	public AudioSource buyBlingSound;

	[HideInInspector]
	public EgyxosGame game;
	public bool testMode;
	protected bool initialized;

	[HideInInspector]
	public float volume;

	public void Initialize(EgyxosGame game) {
		initialized = true;
		this.game = game;
		mainMenu.Initialize(this);
		settingsMenu.Initialize(this);
		missionsAndRecordMenu.Initialize(this);
		pauseMenu.Initialize(this);
		countdown.Initialize (this);
		hud.Initialize(this);
		continueMenu.Initialize(this);
		gameoverMenu.Initialize(this);
		rateMenu.Initialize(this);
		powerUpMenu.Initialize(this);
		purchaseMenu.Initialize (this);
		cloudStorageMenu.Initialize (this);
		codeMenu.Initialize (this);
		codeBannerMenu.Initialize(this);
		magazineMenu.Initialize(this);
		messageBoxMenu.Initialize(this);
		overlayBlackPanel.alpha = 0f;
	}

	public void Hide() {
		mainMenu.gameObject.SetActive (false);
		settingsMenu.gameObject.SetActive (false);
		missionsAndRecordMenu.gameObject.SetActive (false);
		pauseMenu.gameObject.SetActive (false);
		countdown.gameObject.SetActive (false);
		hud.gameObject.SetActive (false);
		continueMenu.gameObject.SetActive (false);
		gameoverMenu.gameObject.SetActive (false);
		rateMenu.gameObject.SetActive (false);
		powerUpMenu.gameObject.SetActive (false);
		purchaseMenu.gameObject.SetActive (false);
		cloudStorageMenu.gameObject.SetActive (false);
		codeMenu.gameObject.SetActive (false);
		codeBannerMenu.gameObject.SetActive(false);
		magazineMenu.gameObject.SetActive(false);
		messageBoxMenu.gameObject.SetActive(false);
	}

	public void Show() {
		Hide ();
		mainMenu.Enter();
		transitionSound.Play();
	}

	void Update() {
		if (testMode && !initialized) {
			// This runs once, because Initialize sets initialized. The game stays null here, so
			// menus that check controller.game skip game calls.
			DOTween.Init(true, true, LogBehaviour.ErrorsOnly);
			UserData.Initialize();
			Initialize(null);
			GetComponent<AudioListener>().enabled = true;
			mainMenu.SetCoins(UserData.coins);
			Show();
		}
	}

	/// <summary>
	/// Besides refreshing labels from UserData, this method shares its name with a Unity
	/// MonoBehaviour message that the editor calls when the component is reset.
	/// </summary>
	public void Reset() {
		mainMenu.SetCoins (UserData.coins);
		missionsAndRecordMenu.SetCoinRecord(UserData.coinRecord);
		missionsAndRecordMenu.SetDistanceRecord(UserData.distanceRecord);
		missionsAndRecordMenu.SetPointRecord(UserData.pointRecord);
		hud.Reset();
	}
		
	/// <summary>
	/// Counts the eight power-ups whose next upgrade is affordable, using the player's stored level
	/// as the index into each container's price list. With 300 coins, next prices 100, 250 and 400,
	/// and five power-ups maxed, the count is 2.
	/// </summary>
	public int PowerUpsAvailableCount(int userCoins) {
		int availCount = 0;
		// Check Gem PowerUp
		if (IsPowerUpAvailable (UserData.powerUpGemLevel, powerUpMenu.powerUpContainerGem, (int)userCoins)) {
			availCount++;
		}
		// Check Coin PowerUp
		if (IsPowerUpAvailable (UserData.powerUpCoinsLevel, powerUpMenu.powerUpContainerCoins, (int)userCoins)) {
			availCount++;
		}
		// Check Multiplier PowerUp
		if (IsPowerUpAvailable (UserData.powerUpMultiplierLevel, powerUpMenu.powerUpContainerMultiplier, (int)userCoins)) {
			availCount++;
		}
		// Check ShieldPath PowerUp
		if (IsPowerUpAvailable (UserData.powerUpShieldPathLevel, powerUpMenu.powerUpContainerShieldPath, (int)userCoins)) {
			availCount++;
		}
		// Check ShieldDuration PowerUp
		if (IsPowerUpAvailable (UserData.powerUpShieldDurationLevel, powerUpMenu.powerUpContainerShieldDuration, (int)userCoins)) {
			availCount++;
		}
		// Check SuperRun PowerUp
		if (IsPowerUpAvailable (UserData.powerUpSuperRunLevel, powerUpMenu.powerUpContainerSuperRun, (int)userCoins)) {
			availCount++;
		}
		// Check Scorpions PowerUp
		if (IsPowerUpAvailable (UserData.powerUpScorpionsLevel, powerUpMenu.powerUpContainerScorpions, (int)userCoins)) {
			availCount++;
		}
		// Check Bats PowerUp
		if (IsPowerUpAvailable (UserData.powerUpBatsLevel, powerUpMenu.powerUpContainerBats, (int)userCoins)) {
			availCount++;
		}
		return availCount;
	}
		
	/// <summary>
	/// A price of 0 means not available. GetPrice returns 0 once the level reaches the end of the
	/// price list, so maxed power-ups never count. With prices {100, 250} and 300 coins, level 1
	/// gives 250 and true, while level 2 gives 0 and false.
	/// </summary>
	public bool IsPowerUpAvailable(int powerUpLevel, PowerUpContainer powerUpContainer, int userCoins) {
		int powerUpPrice = powerUpContainer.GetPrice (powerUpLevel);
		if (powerUpPrice != 0 && powerUpPrice <= userCoins) {
			return true;
		}
		return false;
	}
}

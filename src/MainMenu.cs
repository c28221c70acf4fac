/*
 * Drives the main menu screen. Initialize wires each button to a handler and records where the
 * power-ups and missions buttons sit in the layout. Enter fades the panel in, then slides those
 * two buttons from their start positions back to the recorded spots before enabling input. Most
 * handlers mark buttonMenuPressed, play sounds, call Exit and enter another menu from the shared
 * MenuController; Play instead sets toGame, which makes Exit fade the controller's black overlay
 * rather than this panel. Update quits on Escape and opens the magazine menu once magazineReady is
 * set, unless a button was pressed since Enter.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class MainMenu : Menu {
	public UIButton settingsButton;
	public UILabel coinCounterLabel;
	public UIButton powerUpsButton;
	public UIButton missionsButton;
	public UIButton playButton;
	public GameObject powerUpsNotificationFrame;
	public UILabel powerUpsNotificationLabel;
	public GameObject sparkles;

	public UIButton counterPurchaseButton;
	public UIButton codeProductButton;
	public GameObject counterIconIAP;
	public GameObject counterIconNoIAP;

	protected UIPanel panel;

	/// <summary>
	/// These are the laid-out positions captured in Initialize. Enter tweens the buttons back to
	/// them, so they must be read before any Enter moves the buttons to the start positions.
	/// </summary>
	protected Vector3 powerUpsButtonPosition;
	protected Vector3 missionsButtonPosition;

	public Vector3 powerUpsButtonStartPosition;
	public Vector3 missionsButtonStartPosition;

	public bool magazineReady;
	/// <summary>
	/// Every button handler sets this and Enter clears it. While it is true, Update will not open
	/// the magazine menu even if magazineReady is set.
	/// </summary>
	private bool buttonMenuPressed;

	protected bool toGame;

	public override void Initialize(MenuController controller) {
		base.Initialize (controller);
		panel = GetComponent<UIPanel>();
		powerUpsButtonPosition = powerUpsButton.transform.localPosition;
		missionsButtonPosition = missionsButton.transform.localPosition;
		// The code button is hidden only when a game exists and has codes disabled. With no game,
		// as in the controller's test mode, it stays visible and is wired.
		if (controller.game && !controller.game.CodesEnabled){
			codeProductButton.gameObject.SetActive(false);
		} else {
			EventDelegate.Set(codeProductButton.onClick, OnCodeProductButtonClicked);
		}
		EventDelegate.Set(settingsButton.onClick, OnSettingsButtonClicked);
		EventDelegate.Set(powerUpsButton.onClick, OnPowerUpsButtonClicked);
		EventDelegate.Set(missionsButton.onClick, OnMissionsButtonClicked);
		EventDelegate.Set(playButton.onClick, OnPlayButtonClicked);
		counterIconIAP.SetActive(true);
		counterIconNoIAP.SetActive(false);
		EventDelegate.Set(counterPurchaseButton.onClick, OnCounterPurchaseButtonClicked);
	}

	public override void Enter(System.Action callback = null) {
		
		toGame = false;

		gameObject.SetActive(true);
		sparkles.SetActive(true);
		buttonMenuPressed = false;

		endCallback = callback;
		panel.alpha = 0f;
		controller.overlayBlackPanel.alpha = 0f;

		DisableAllInputs();
		
		powerUpsButton.transform.localPosition = powerUpsButtonStartPosition;
		missionsButton.transform.localPosition = missionsButtonStartPosition;
		// The format pads to seven digits, so 42 coins shows as 0000042; larger values print in
		// full.
		coinCounterLabel.text = UserData.coins.ToString("0000000");

		if(PurchaseManager.purchaseOn == true && !PurchaseManager.readyToPurchase){
			string[] productIDs = ProductIDManager.GetAllProductIDs();
			PurchaseManager.RequestProductData(productIDs);
		}

		CheckNotificationPowerUp();

		// Inputs stay off until the second phase ends: half of enterTime for the fade, then half
		// for the slide. Only the missions button's tween carries the completion that enables
		// input and fires the callback.
		DOTween.To(() => panel.alpha, alpha => panel.alpha = alpha, 1f, 0.5f * enterTime)
			.OnComplete(() => {
			powerUpsButton.transform.DOLocalMove(powerUpsButtonPosition, 0.5f * enterTime);
			missionsButton.transform.DOLocalMove(missionsButtonPosition, 0.5f * enterTime)
				.OnComplete(() => {
				EnableStartInputs();
				OnEndCallback();
			});
		});


	}

	public override void Exit(System.Action callback = null) {
		endCallback = callback;

		DisableAllInputs();

		if (toGame) {
			DOTween.To(() => controller.overlayBlackPanel.alpha, alpha => controller.overlayBlackPanel.alpha = alpha, 1f, 2f)
				.OnComplete(() => {
					gameObject.SetActive(false);
					controller.overlayBlackPanel.alpha = 0f;
					OnEndCallback();
				});
		} else {
			DOTween.To(() => panel.alpha, alpha => panel.alpha = alpha, 0f, exitTime)
				.OnComplete(() => {
					gameObject.SetActive(false);
					OnEndCallback();
				});
		}
	}

	protected void OnSettingsButtonClicked() {
		buttonMenuPressed = true;
		controller.clickSound.Play();
		controller.swooshInSound.Play();
		Exit();
		controller.settingsMenu.Enter();
	}

	protected void OnPowerUpsButtonClicked() {
		buttonMenuPressed = true;
		controller.clickSound.Play();
		controller.swooshInSound.Play();
		Exit();
		controller.powerUpMenu.Enter();
	}

	protected void OnMissionsButtonClicked() {
		buttonMenuPressed = true;
		controller.clickSound.Play();
		controller.swooshInSound.Play();
		Exit();
		controller.missionsAndRecordMenu.Enter();
	}

	protected void OnPlayButtonClicked() {
		buttonMenuPressed = true;
		controller.clickSound.Play();
		toGame = true;
		sparkles.SetActive(false);
		DisableAllInputs();
		// Only this panel is faded here. Exit, which fades the black overlay because toGame is
		// set, is called here only when no game exists.
		DOTween.To(() => panel.alpha, alpha => panel.alpha = alpha, 0f, exitTime);
		if (controller.game) {
			controller.game.Play();
		} else {
			Exit();
			controller.hud.Enter();
		}
	}

	protected void OnCounterPurchaseButtonClicked() {
		buttonMenuPressed = true;
		controller.clickSound.Play();
		controller.swooshInSound.Play();
		Exit();
		controller.purchaseMenu.Enter();
	}

	private void OnCodeProductButtonClicked() {
		buttonMenuPressed = true;
		controller.clickSound.Play();
		controller.swooshOutSound.Play();
		Exit();
		controller.codeMenu.Enter();
	}

	public void SetCoins(long coins) {
		coinCounterLabel.text = coins.ToString("0000000");
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}

		if (magazineReady && !buttonMenuPressed){
			magazineReady = false;
			// Months are counted from the base year, so later months always give larger numbers;
			// for example, one year past it in month 3 gives 12 + 3 = 15.
			DateTime now = DateTime.Now;
			int lastYears = 2015;
			int currMonth = (now.Year - lastYears) * 12 + now.Month;
			UserData.lastMagazineMonth = currMonth;
			DisableAllInputs();
			controller.magazineMenu.Enter();
		}

	}

	private void CheckNotificationPowerUp() {
		int availablePowerUpsCount = controller.PowerUpsAvailableCount((int)UserData.coins);
		if (availablePowerUpsCount > 0) {
			powerUpsNotificationFrame.SetActive (true);
			powerUpsNotificationLabel.text = availablePowerUpsCount.ToString();
		} else {
			powerUpsNotificationFrame.SetActive (false);
		}
	}

	public override void EnableStartInputs() {
		base.EnableStartInputs ();

	}
}

/*
 * Runs the power-up shop, where coins are spent to raise the levels of eight power-ups stored in
 * UserData. Initialize binds every button once. Enter fades the panel in and fills each container
 * and the coin counter from UserData. Each power-up handler passes its container and a ref to its
 * UserData level field into OnPowerUpButtonPressed, which charges the price, raises the level,
 * refreshes the views and saves. The close, purchase and code buttons fade this menu out and enter
 * another menu on the controller in the same call.
 */
using UnityEngine;
using DG.Tweening;

public class PowerUpMenu : Menu 
{
	public UIButton closeButton;
	public UIButton purchaseButton;
	public UILabel coinsCounter;

	
	public PowerUpContainer powerUpContainerGem;
	public PowerUpContainer powerUpContainerCoins;
	public PowerUpContainer powerUpContainerMultiplier;
	public PowerUpContainer powerUpContainerShieldPath;
	public PowerUpContainer powerUpContainerShieldDuration;
	public PowerUpContainer powerUpContainerSuperRun;
	public PowerUpContainer powerUpContainerScorpions;
	public PowerUpContainer powerUpContainerBats;
	
	public UIButton counterPurchaseButton;
	public GameObject purchaseCoinsContainer;
	public UIWidget backDragWidget;
	public UIDragScrollView dragScrollView;

	public GameObject counterIconIAP;
	public GameObject counterIconNoIAP;
	public UIButton codeProductButton;

	private UIPanel panel;

	/// <summary>
	/// Fixed values that Initialize writes into backDragWidget, replacing the position and height
	/// it had in the scene.
	/// </summary>
	private float backDragPositionY = -1026.910f;
	private int backDragSizeY = 2862;

	public override void Initialize(MenuController controller)
	{
		base.Initialize(controller);
		
		panel = GetComponent<UIPanel>();
		
		EventDelegate.Set(closeButton.onClick, OnCloseButtonPressed);

		// The coin-purchase area and the IAP counter icon are always shown, and the no-IAP icon is
		// always hidden.
		purchaseCoinsContainer.SetActive(true);

		Vector3 backDragPosition = backDragWidget.transform.localPosition;
		backDragPosition.y = backDragPositionY;
		backDragWidget.transform.localPosition = backDragPosition;
		backDragWidget.height = backDragSizeY;

		counterIconIAP.SetActive(true);
		counterIconNoIAP.SetActive(false);

		EventDelegate.Set(purchaseButton.onClick, OnPurchaseButtonPressed);
		EventDelegate.Set(counterPurchaseButton.onClick, OnPurchaseButtonPressed);

		// The code button is hidden only when a game object exists and has codes off; with no game
		// set, the button stays visible and gets its handler.
		if(controller.game && !controller.game.CodesEnabled)
		{
			codeProductButton.gameObject.SetActive(false);
		}
		else
		{
			EventDelegate.Set(codeProductButton.onClick, OnCodeProductButtonPressed);
		}

		// EventDelegate.Set replaces the list instead of adding to it, so running Initialize again
		// does not stack handlers.
		EventDelegate.Set(powerUpContainerGem.button.onClick, OnGemButtonPressed);
		EventDelegate.Set(powerUpContainerCoins.button.onClick, OnCoinsButtonPressed);
		EventDelegate.Set(powerUpContainerMultiplier.button.onClick, OnMultiplierButtonPressed);
		EventDelegate.Set(powerUpContainerShieldPath.button.onClick, OnShieldPathButtonPressed);
		EventDelegate.Set(powerUpContainerShieldDuration.button.onClick, OnShieldDurationButtonPressed);
		EventDelegate.Set(powerUpContainerSuperRun.button.onClick, OnSuperRunButtonPressed);
		EventDelegate.Set(powerUpContainerScorpions.button.onClick, OnScorpionsButtonPressed);
		EventDelegate.Set(powerUpContainerBats.button.onClick, OnBatsButtonPressed);
	}
	
	public override void Enter(System.Action callback = null)
	{
		gameObject.SetActive(true);
		endCallback = callback;
		dragScrollView.scrollView.Scroll(0.00001f);

		UpdatePowerUpViews();

		// Alpha is forced to zero so the fade always starts from invisible, even after an
		// interrupted exit.
		panel.alpha = 0.0f;

		// The "0000000" format pads to seven digits, e.g. 1234 becomes "0001234"; longer numbers
		// are shown in full.
		coinsCounter.text = UserData.coins.ToString("0000000");

		// Clicks stay off for the whole fade and come back only in OnComplete, just before
		// endCallback runs.
		DisableAllInputs();

		DOTween.To(()=> panel.alpha, (alpha)=> panel.alpha = alpha, 1.0f, 0.5f * enterTime).OnComplete(()=>
        {
			EnableStartInputs();
			OnEndCallback();
		});
	}
	
	public override void Exit(System.Action callback = null)
	{
		// The GameObject is deactivated only after the fade-out finishes, so the menu stays on
		// screen until then.
		endCallback = callback;

		DisableAllInputs();
		
		DOTween.To(()=> panel.alpha, (alpha)=> panel.alpha = alpha, 0.0f, 0.5f * exitTime).OnComplete(()=>
        {
			gameObject.SetActive(false);
			
			OnEndCallback();
		});
	}

	/// <summary>
	/// Each container gets both its level and the current balance, so this must run again after any
	/// change to coins.
	/// </summary>
	private void UpdatePowerUpViews()
	{
		// Set the states of the powerup containers
		powerUpContainerGem.SetUnlockedLevel(UserData.powerUpGemLevel, UserData.coins);
		powerUpContainerCoins.SetUnlockedLevel(UserData.powerUpCoinsLevel, UserData.coins);
		powerUpContainerMultiplier.SetUnlockedLevel(UserData.powerUpMultiplierLevel, UserData.coins);
		powerUpContainerShieldPath.SetUnlockedLevel(UserData.powerUpShieldPathLevel, UserData.coins);
		powerUpContainerShieldDuration.SetUnlockedLevel(UserData.powerUpShieldDurationLevel, UserData.coins);
		powerUpContainerSuperRun.SetUnlockedLevel(UserData.powerUpSuperRunLevel, UserData.coins);
		powerUpContainerScorpions.SetUnlockedLevel(UserData.powerUpScorpionsLevel, UserData.coins);
		powerUpContainerBats.SetUnlockedLevel(UserData.powerUpBatsLevel, UserData.coins);
	}

	private void OnCloseButtonPressed()
	{
		controller.clickSound.Play ();
		controller.swooshOutSound.Play ();
		
		// Exit and the next menu's Enter start in the same frame, so the fade-out and fade-in
		// overlap.
		Exit();
		
		controller.mainMenu.Enter();
	}

	private void OnGemButtonPressed()
	{
		// The level is passed by ref, so the increment inside OnPowerUpButtonPressed writes
		// straight into the UserData field.
		OnPowerUpButtonPressed(powerUpContainerGem, ref UserData.powerUpGemLevel);
	}

	private void OnCoinsButtonPressed()
	{
		OnPowerUpButtonPressed(powerUpContainerCoins, ref UserData.powerUpCoinsLevel);
	}

	private void OnMultiplierButtonPressed()
	{
		OnPowerUpButtonPressed(powerUpContainerMultiplier, ref UserData.powerUpMultiplierLevel);

		// The game multiplier and the HUD are recomputed after every press, whether or not the
		// upgrade was bought.
		controller.game.multiplier = GameplayData.PowerUpMultiplierValue();
		controller.hud.SetMultiplier(GameplayData.PowerUpMultiplierValue());
	}

	private void OnShieldPathButtonPressed()
	{
		OnPowerUpButtonPressed(powerUpContainerShieldPath, ref UserData.powerUpShieldPathLevel);
	}

	private void OnShieldDurationButtonPressed()
	{
		OnPowerUpButtonPressed(powerUpContainerShieldDuration, ref UserData.powerUpShieldDurationLevel);
	}

	private void OnSuperRunButtonPressed()
	{
		OnPowerUpButtonPressed(powerUpContainerSuperRun, ref UserData.powerUpSuperRunLevel);
	}

	private void OnScorpionsButtonPressed()
	{
		OnPowerUpButtonPressed(powerUpContainerScorpions, ref UserData.powerUpScorpionsLevel);
	}

	private void OnBatsButtonPressed()
	{
		OnPowerUpButtonPressed(powerUpContainerBats, ref UserData.powerUpBatsLevel);
	}
	
	/// <summary>
	/// The price comes from the level held before UserData.Load reloads stored data. The coin check
	/// then uses the reloaded balance.
	/// </summary>
	private void OnPowerUpButtonPressed(PowerUpContainer container, ref int powerUpLevel)
	{
		controller.clickSound.Play ();

		// Update levels based on input button pressed
		int price = container.GetPrice(powerUpLevel);

		UserData.Load();

		// Example: price 500 with 800 coins raises the level by one and leaves 300 coins. With 400
		// coins nothing is bought, but the views, counters and save below still run.
		if(UserData.coins >= price)
		{
			// Increment our level
			powerUpLevel++;

			// Subtract our cost
			UserData.coins -= price;

			controller.buyBlingSound.Play ();
		}

		UpdatePowerUpViews();

		// Set our new coin amount

		coinsCounter.text = UserData.coins.ToString("0000000");
		// Keeps the main menu's coin display in step with this one.
		controller.mainMenu.SetCoins (UserData.coins);

		// Saves after every press, including presses where nothing was bought.
		UserData.Save();
	}

	private void OnPurchaseButtonPressed()
	{
		controller.clickSound.Play ();
		controller.swooshOutSound.Play ();

		Exit();

		controller.purchaseMenu.Enter();
	}

	private void OnCodeProductButtonPressed()
	{
		controller.clickSound.Play ();
		controller.swooshOutSound.Play ();
		
		Exit();

		// The flag is set before Enter, so it is already true when the code menu's Enter runs.
		controller.codeMenu.fromPowerUpMenu = true;

		controller.codeMenu.Enter();
	}

	public override void EnableStartInputs()
	{
		base.EnableStartInputs();
	}
}

/*
 * Runs the store for six coin packs sold through PurchaseManager. Enter shows one of three states:
 * purchases off, product data not ready (with a fresh request for all product IDs), or the filled
 * pack list. Update checks every frame and, once PurchaseManager turns ready, switches to the list
 * and fills it once per entry, guarded by purchaseContainerUpdated. A pack press locks input,
 * shows the wait panel and starts a purchase whose callback, PurchaseResult, credits that pack's
 * coins and unlocks input.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class PurchaseMenu : Menu 
{
	public UIButton closeButton;
	public UILabel coinsCounter;

	public PurchaseContainer purchaseContainerCoins1;
	public PurchaseContainer purchaseContainerVase1;
	public PurchaseContainer purchaseContainerCoffer1;
	public PurchaseContainer purchaseContainerCoins2;
	public PurchaseContainer purchaseContainerVase2;
	public PurchaseContainer purchaseContainerCoffer2;
	public UIButton revertPurchase;

	public UIPanel scrollPanel;
	public UIPanel purchaseWaitPanel;
	public UIPanel purchasaMessageInfoPanel;

	public GameObject purchasesOffText;
	public GameObject serverErrorText;
	public UIButton codeProductButton;

	private UIPanel panel;

	/// <summary>
	/// False from Enter until UpdatePurchaseContainers runs. It stops Update from refilling the
	/// list every frame.
	/// </summary>
	private bool purchaseContainerUpdated;

	/// <summary>
	/// Filled by UpdatePurchaseContainers and searched by GetProdutcFromID.
	/// </summary>
	private List<GoogleSkuInfo> productsInfo;

	public override void Initialize(MenuController controller)
	{
		base.Initialize(controller);
		
		panel = GetComponent<UIPanel>();

		
		EventDelegate.Set(closeButton.onClick, OnCloseButtonPressed);
		EventDelegate.Set(purchaseContainerCoins1.button.onClick, OnCoins1ButtonPressed);
		EventDelegate.Set(purchaseContainerVase1.button.onClick, OnVase1ButtonPressed);
		EventDelegate.Set(purchaseContainerCoffer1.button.onClick, OnCoffer1ButtonPressed);
		EventDelegate.Set(purchaseContainerCoins2.button.onClick, OnCoins2ButtonPressed);
		EventDelegate.Set(purchaseContainerVase2.button.onClick, OnVase2ButtonPressed);
		EventDelegate.Set(purchaseContainerCoffer2.button.onClick, OnCoffer2ButtonPressed);

		EventDelegate.Set(revertPurchase.onClick, OnRevertPurchaseButtonPressed);

		if(controller.game && !controller.game.CodesEnabled)
		{
			codeProductButton.gameObject.SetActive(false);
		}
		else
		{
			EventDelegate.Set(codeProductButton.onClick, OnCodeProductButtonPressed);
		}
	}
	
	public override void Enter(System.Action callback = null)
	{
		purchaseContainerUpdated = false;

		gameObject.SetActive(true);
		endCallback = callback;

		// Every state panel is hidden first, so only the ones the branch below turns on are shown.
		scrollPanel.gameObject.SetActive(false);
		purchaseWaitPanel.gameObject.SetActive(false);
		purchasaMessageInfoPanel.gameObject.SetActive(false);
		purchasesOffText.SetActive(false);
		serverErrorText.SetActive(false);

		if(PurchaseManager.purchaseOn)
		{
			// Check if the product info loaded correctly, if so continue
			if(PurchaseManager.readyToPurchase)
			{
				scrollPanel.gameObject.SetActive(true);
				UpdatePurchaseContainers();
			}
			// Otherwise request the product info again
			else
			{
				purchasaMessageInfoPanel.gameObject.SetActive(true);
				serverErrorText.SetActive(true);

				// Update notices when readyToPurchase turns true after this request and switches
				// to the list then.
				PurchaseManager.RequestProductData(ProductIDManager.GetAllProductIDs());
			}
		}
		else
		{
			purchasaMessageInfoPanel.gameObject.SetActive(true);
			purchasesOffText.SetActive(true);
		}

		// Alpha is reset so the fade always starts from invisible.
		panel.alpha = 0.0f;

		coinsCounter.text = UserData.coins.ToString("0000000");

		DisableAllInputs();

		// Half of enterTime; input stays off until the fade ends.
		DOTween.To(()=> panel.alpha, (alpha)=> panel.alpha = alpha, 1.0f, 0.5f * enterTime).OnComplete(()=>
		{
			EnableStartInputs();
			OnEndCallback();
		});
	}

	public void Update()
	{
		// Unity calls Update only while this menu is active, so the polling happens only while the
		// store is open.
		if(PurchaseManager.purchaseOn && PurchaseManager.readyToPurchase && !purchaseContainerUpdated)
		{
			purchaseWaitPanel.gameObject.SetActive(false);
			purchasaMessageInfoPanel.gameObject.SetActive(false);
			purchasesOffText.SetActive(false);
			serverErrorText.SetActive(false);

			scrollPanel.gameObject.SetActive(true);

			UpdatePurchaseContainers();
		}
	}
	
	public override void Exit(System.Action callback = null)
	{
		endCallback = callback;

		DisableAllInputs();
		
		DOTween.To(()=> panel.alpha, (alpha)=> panel.alpha = alpha, 0.0f, 0.5f * exitTime).OnComplete(()=>
		{
			gameObject.SetActive(false);
			
			OnEndCallback();
		});
	}

	void UpdatePurchaseContainers()
	{
		// The flag is set before the data check, so an empty or null product list is not retried
		// by Update.
		purchaseContainerUpdated = true;

		// Load products info to display data
		// Example product title: "10,000 Coins (DOOM BUGGIES)"
		productsInfo = PurchaseManager.GetProductsInfo();
		// With no product data, the containers keep whatever title and price text they already
		// had.
		if(productsInfo != null && productsInfo.Count > 0)
		{
			SetPurchaseContainer(purchaseContainerCoins1);
			SetPurchaseContainer(purchaseContainerVase1);
			SetPurchaseContainer(purchaseContainerCoffer1);
			SetPurchaseContainer(purchaseContainerCoins2);
			SetPurchaseContainer(purchaseContainerVase2);
			SetPurchaseContainer(purchaseContainerCoffer2);
		}
	}

	void SetPurchaseContainer(PurchaseContainer container)
	{
		GoogleSkuInfo info = GetProdutcFromID(container.GetProductID());
		// Only the text before the first '(' is kept, e.g. "10,000 Coins (DOOM BUGGIES)" becomes
		// "10,000 Coins " with its trailing space. A title without '(' is kept whole.
		string[] temp = info.title.Split(new char[1]{'('});
		container.title.text = temp[0];
		// The store's price string is shown as given, with no local formatting.
		container.price.text = info.price;
	}

	private void OnCloseButtonPressed()
	{
		controller.clickSound.Play ();
		controller.swooshOutSound.Play ();
		
		Exit();
		
		controller.powerUpMenu.Enter();
	}

	private void OnCodeProductButtonPressed()
	{
		controller.clickSound.Play ();
		controller.swooshOutSound.Play ();

		Exit();

		controller.codeMenu.fromPurchaseMenu = true;
		
		controller.codeMenu.Enter();
	}

	private void OnCoins1ButtonPressed()
	{
		// Input is locked and the wait panel shown before the purchase starts, so no second press
		// can happen while one is pending. The sound plays on the press, before any result.
		DisableAllInputs();
		purchaseWaitPanel.gameObject.SetActive(true);
		controller.buyBlingSound.Play ();
		PurchaseManager.PurchaseProduct(purchaseContainerCoins1.GetProductID(), PurchaseResult);
	}

	private void OnVase1ButtonPressed()
	{
		DisableAllInputs();
		purchaseWaitPanel.gameObject.SetActive(true);
		controller.buyBlingSound.Play ();
		PurchaseManager.PurchaseProduct(purchaseContainerVase1.GetProductID(), PurchaseResult);
	}

	private void OnCoffer1ButtonPressed()
	{
		DisableAllInputs();
		purchaseWaitPanel.gameObject.SetActive(true);
		controller.buyBlingSound.Play ();
		PurchaseManager.PurchaseProduct(purchaseContainerCoffer1.GetProductID(), PurchaseResult);
	}

	private void OnCoins2ButtonPressed()
	{
		DisableAllInputs();
		purchaseWaitPanel.gameObject.SetActive(true);
		controller.buyBlingSound.Play ();
		PurchaseManager.PurchaseProduct(purchaseContainerCoins2.GetProductID(), PurchaseResult);
	}

	private void OnVase2ButtonPressed()
	{
		DisableAllInputs();
		purchaseWaitPanel.gameObject.SetActive(true);
		controller.buyBlingSound.Play ();
		PurchaseManager.PurchaseProduct(purchaseContainerVase2.GetProductID(), PurchaseResult);
	}

	private void OnCoffer2ButtonPressed()
	{
		DisableAllInputs();
		purchaseWaitPanel.gameObject.SetActive(true);
		controller.buyBlingSound.Play ();
		PurchaseManager.PurchaseProduct(purchaseContainerCoffer2.GetProductID(), PurchaseResult);
	}

	private void OnRevertPurchaseButtonPressed()
	{
	}

	/// <summary>
	/// A failed purchase skips the credit but still unlocks input and hides the wait panel. An ID
	/// that matches no pack leaves coinsAmount at 0, yet the data is still loaded and saved.
	/// </summary>
	private void PurchaseResult(bool susseful, string productID)
	{
		if(susseful)
		{
			int coinsAmount = 0;
			
			if(productID == purchaseContainerCoins1.GetProductID())
			{
				coinsAmount = purchaseContainerCoins1.productValue;
			}
			else if(productID == purchaseContainerVase1.GetProductID())
			{
				coinsAmount = purchaseContainerVase1.productValue;
			}
			else if(productID == purchaseContainerCoffer1.GetProductID())
			{
				coinsAmount = purchaseContainerCoffer1.productValue;
			}
			else if(productID == purchaseContainerCoins2.GetProductID())
			{
				coinsAmount = purchaseContainerCoins2.productValue;
			}
			else if(productID == purchaseContainerVase2.GetProductID())
			{
				coinsAmount = purchaseContainerVase2.productValue;
			}
			else if(productID == purchaseContainerCoffer2.GetProductID())
			{
				coinsAmount = purchaseContainerCoffer2.productValue;
			}
			
			// Reloads before adding so the credit lands on the stored balance, then saves right
			// away.
			UserData.Load();
			UserData.coins += coinsAmount;
			UserData.Save();

			// Give the player coins
			coinsCounter.text = UserData.coins.ToString("0000000");
		}

		EnableStartInputs();
		purchaseWaitPanel.gameObject.SetActive(false);
	}

	GoogleSkuInfo GetProdutcFromID(string id)
	{
		// Linear search that returns the first entry with a matching productId, or null if none
		// matches.
		for(int i = 0; i < productsInfo.Count; i++)
		{
			if(productsInfo[i].productId == id)
			{
				return productsInfo[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Turning off the colliders stops NGUI from delivering clicks to the six pack buttons, on top
	/// of what the base class disables.
	/// </summary>
	public override void DisableAllInputs()
	{
		base.DisableAllInputs();

		purchaseContainerCoins1.button.GetComponent<Collider>().enabled = false;
		purchaseContainerVase1.button.GetComponent<Collider>().enabled = false;
		purchaseContainerCoffer1.button.GetComponent<Collider>().enabled = false;
		purchaseContainerCoins2.button.GetComponent<Collider>().enabled = false;
		purchaseContainerVase2.button.GetComponent<Collider>().enabled = false;
		purchaseContainerCoffer2.button.GetComponent<Collider>().enabled = false;
	}

	/// <summary>
	/// The exact mirror of DisableAllInputs; both must list the same six buttons.
	/// </summary>
	public override void EnableStartInputs()
	{
		base.EnableStartInputs();

		purchaseContainerCoins1.button.GetComponent<Collider>().enabled = true;
		purchaseContainerVase1.button.GetComponent<Collider>().enabled = true;
		purchaseContainerCoffer1.button.GetComponent<Collider>().enabled = true;
		purchaseContainerCoins2.button.GetComponent<Collider>().enabled = true;
		purchaseContainerVase2.button.GetComponent<Collider>().enabled = true;
		purchaseContainerCoffer2.button.GetComponent<Collider>().enabled = true;
	}
}

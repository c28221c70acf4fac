/*
 * Shows one coin pack in the store: its coin amount formatted for the current language, its
 * product ID looked up from productType, and its offer badge hidden.
 */
using UnityEngine;
using System.Globalization;

public class PurchaseContainer : MonoBehaviour 
{
	public ProductType productType;

	public UIButton button;
	public UILabel valueText;
	public int productValue;

	public UILabel price;

	public UILabel title;
	public UILabel description;

	public GameObject notificationOffer;

	private string productID;

	/// <summary>
	/// Start and GetProductID call Init only while this is false. OnEnable and OnLocalize call Init
	/// every time.
	/// </summary>
	private bool initilized;

	public void Start()
	{
		if(!initilized)
		{
			Init();
		}
	}

	void Init()
	{
		initilized = true;

		NumberFormatInfo info = new NumberFormatInfo();
		// With "N0", 10000 shows as "10.000" for Italian and "10,000" otherwise, with no decimals.
		info.NumberGroupSeparator = UserData.Language == SystemLanguage.Italian ? "." : ",";

		valueText.text = productValue.ToString("N0", info);

		productID = ProductIDManager.GetProductID(productType);

		notificationOffer.SetActive (false);
	}

	void OnLocalize ()
	{
		Init();
	}

	void OnEnable()
	{
		Init();
	}

	/// <summary>
	/// Can be called before Start has run, so it initializes itself on demand.
	/// </summary>
	public string GetProductID()
	{
		if(!initilized)
		{
			Init();
		}

		return productID;
	}
}

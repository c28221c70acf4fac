/*
 * Maps each coin-pack ProductType to its store product ID string and also lists all six IDs
 * together. The IDs are string constants, so the mapping and the list never change at run time.
 */
using UnityEngine;

public class ProductIDManager
{
    const string COIN_PACK_1_ID = "it.dravono.egixoslabyrinthrun.coinpack1";
	const string COIN_PACK_2_ID = "it.dravono.egixoslabyrinthrun.coinpack2";
    const string COIN_PACK_3_ID = "it.dravono.egixoslabyrinthrun.coinpack3";
    const string COIN_PACK_4_ID = "it.dravono.egixoslabyrinthrun.coinpack4";
    const string COIN_PACK_5_ID = "it.dravono.egixoslabyrinthrun.coinpack5";
    const string COIN_PACK_6_ID = "it.dravono.egixoslabyrinthrun.coinpack6";

    public static string GetProductID(ProductType productType)
    {
        // Stays empty for any ProductType not handled below, so callers get string.Empty rather
        // than an exception for an unknown pack.
        string prodId = string.Empty;
        switch (productType)
        {
            case ProductType.COIN_PACK_1:
			    prodId = COIN_PACK_1_ID;
			   break;
	        case ProductType.COIN_PACK_2:
			    prodId = COIN_PACK_2_ID;
			    break;
	        case ProductType.COIN_PACK_3:
			    prodId = COIN_PACK_3_ID;
			    break;
	        case ProductType.COIN_PACK_4:
			    prodId = COIN_PACK_4_ID;
			    break;
	        case ProductType.COIN_PACK_5:
			    prodId = COIN_PACK_5_ID;
			    break;
			case ProductType.COIN_PACK_6:
			    prodId = COIN_PACK_6_ID;
			    break;
        }

        return prodId;
    }

    public static string[] GetAllProductIDs()
    {
        // A new array is built on every call, in pack order 1 to 6, so a caller can change it
        // without affecting later calls; it suits the string[] that
        // PurchaseManager.RequestProductData takes.
        var allProdIDs = new []
        {
            COIN_PACK_1_ID, COIN_PACK_2_ID, COIN_PACK_3_ID, COIN_PACK_4_ID, COIN_PACK_5_ID, COIN_PACK_6_ID
        };

        return allProdIDs;
    }
}

/*
 * Keeps purchase state behind one persistent instance: ownership is a PlayerPrefs flag keyed by
 * OWN plus a bundle id, and gas is a Unibiller currency topped up toward 10. Product names become
 * bundle ids by stripping "_button", lower-casing and prefixing the publishing platform's bundle
 * ID. Purchases start in StartPurchase, and completed ones come back to finished, which grants ad
 * removal, everything, a refuel or a single product. Cancelled or failed ones reach failed.
 * ShowSale rotates promotional offers through OfferController.
 */
using UnityEngine;

using System.IO;

public class InAppManager : MonoBehaviour {

    private static StreamWriter streamWriter;
    public static int OFFER_FUEL = 7;
    public static string GAS_INITIALIZED = "GAS_INITIALIZED";
    public static string SHOW_PROMO_CTRL = "SHOW_PROMO_CTRL";
    private static string OWN = "OWN";
    /// <summary>
    /// Set in Awake; OwnProduct reads includedOnFree through it, so OwnProduct needs this object
    /// awake first.
    /// </summary>
    public static InAppManager instance;

    public static string IAP_INFINITY_GAS = "IAP_INFINITY_GAS";
    public static string IAP_ALL_PRODUCTS = "packall";
    public static string IAP_REMOVE_ADS = "removeads";
	public static string IAP_FULL_GAS = "fuel";
	public string[] includedOnFree;
	public string[] includedOnPaid;

	public void Awake()
	{

		instance = this;
        DontDestroyOnLoad(gameObject);
		// Each finished rewarded video grants one unit of gas through UpdateGas.
		PelroVex.onRewardedFinish += new System.Action(onRewardedFinish);
    }

	public void onRewardedFinish()
	{
		UpdateGas(1);
	}

    /// <summary>
    /// Example: "Apache_button" becomes "apache", giving bundleID + ".apache".
    /// </summary>
    public static string GetProductBundleId(string productId)
    {
        productId = productId.Replace("_button", string.Empty).ToLower();
        return PublishSettingsController.publishingPlatform.bundleID + "." + productId;
    }

    void Start()
    {

        DontDestroyOnLoad(gameObject);
        // GetInt returns 0 for a missing key, so only the first run credits 10 gas and sets the
        // flag that later starts check.
        if (PlayerPrefs.GetInt(GAS_INITIALIZED) <= 0)
        {
            Unibiller.CreditBalance(UnibillController.CURRENCY_GAS, (decimal)10);
            PlayerPrefs.SetInt(GAS_INITIALIZED, 1);


        }



    }

    /// <summary>
    /// Advanced only by the parameterless ShowSale and never saved, so each launch starts again at
    /// slot 0.
    /// </summary>
    private static int promoIndex = 0;
    /// <summary>
    /// Picks a slot from promoIndex modulo 8. Slot 0 always shows all_products, and slots 1–5 show
    /// a helicopter not yet owned. Slot 6 shows remove_ads while ads still show, and slot 7 shows
    /// refuel unless it is owned. A slot whose condition fails, or a negative index, shows nothing.
    /// </summary>
    public static void ShowSale(int promoIndex)
    {
		
        if ((promoIndex % 8 == 0 ) ) //all
        {
            OfferController.ShowOffer(OfferController.OfferType.all_products);
        }
        else if ((promoIndex % 8 == 1) && !OwnProduct(OfferController.OfferType.apache.ToString()))
        {
            OfferController.ShowOffer(OfferController.OfferType.apache);
        }
        else if ((promoIndex % 8 == 2) && !OwnProduct(OfferController.OfferType.bell206.ToString()))
        {
            OfferController.ShowOffer(OfferController.OfferType.bell206);
        }
        else if ((promoIndex % 8 == 3) && !OwnProduct(OfferController.OfferType.bell407.ToString()))
        {
            OfferController.ShowOffer(OfferController.OfferType.bell407);
        }
        else if ((promoIndex % 8 == 4) && !OwnProduct(OfferController.OfferType.dolphin.ToString()))
        {
            OfferController.ShowOffer(OfferController.OfferType.dolphin);
        }
        else if ((promoIndex % 8 == 5) && !OwnProduct(OfferController.OfferType.tg916.ToString()))
        {
            OfferController.ShowOffer(OfferController.OfferType.tg916);
        }
        else if ((promoIndex % 8 == 6) && PelroVex.ShouldShowAds())
        {
            OfferController.ShowOffer(OfferController.OfferType.remove_ads);
        }
        else if ((promoIndex % 8 == 7) && !OwnProduct(OfferController.OfferType.refuel.ToString()))
        {
            OfferController.ShowOffer(OfferController.OfferType.refuel);
        }
    }

    /// <summary>
    /// Counts calls under SHOW_PROMO_CTRL: the first two calls only raise the count from 0 to 2.
    /// Every later call shows an offer, as long as some product is still unowned.
    /// </summary>
    public static void ShowSale()
    {
        
	
        int index = PlayerPrefs.GetInt(SHOW_PROMO_CTRL);
		if (index >= 2  && !CheckHaveAllProducts())
        {
            if ( (promoIndex % 8 == 0) ) //all
            {
                OfferController.ShowOffer(OfferController.OfferType.all_products);
            }
            else if ((promoIndex % 8 == 1) && !OwnProduct(OfferController.OfferType.apache.ToString()))
            {
                OfferController.ShowOffer(OfferController.OfferType.apache);
            }
            else if ((promoIndex % 8 == 2) && !OwnProduct(OfferController.OfferType.bell206.ToString()))
            {
                OfferController.ShowOffer(OfferController.OfferType.bell206);
            }
            else if ((promoIndex % 8 == 3) && !OwnProduct(OfferController.OfferType.bell407.ToString()))
            {
                OfferController.ShowOffer(OfferController.OfferType.bell407);
            }
            else if ((promoIndex % 8 == 4) && !OwnProduct(OfferController.OfferType.dolphin.ToString()))
            {
                OfferController.ShowOffer(OfferController.OfferType.dolphin);
            }
            else if ((promoIndex % 8 == 5) && !OwnProduct(OfferController.OfferType.tg916.ToString()))
            {
                OfferController.ShowOffer(OfferController.OfferType.tg916);
            }
            else if ((promoIndex % 8 == 6) && PelroVex.ShouldShowAds())
            {
                OfferController.ShowOffer(OfferController.OfferType.remove_ads);
            }
            else if ((promoIndex % 8 == 7) && !OwnProduct(OfferController.OfferType.refuel.ToString()))
            {
                OfferController.ShowOffer(OfferController.OfferType.refuel);
            }

            // Advances even when the slot showed nothing, so an owned apache at slot 1 moves
            // straight to bell206 on the next call.
            promoIndex++;

        }
        else
        {
            PlayerPrefs.SetInt(SHOW_PROMO_CTRL, index + 1);
        }
    }

    /// <summary>
    /// Returns the store's localized price for the normalised id, or an empty string when Unibiller
    /// has no item for that bundle id.
    /// </summary>
    public static string GetProdutcPrice(string productId)
    {
        productId = productId.Replace("_button", string.Empty).ToLower();
        PurchasableItem purchasableItemById = Unibiller.GetPurchasableItemById(GetProductBundleId(productId));
        if (purchasableItemById != null)
        {
            return purchasableItemById.localizedPriceString;
        }

        return string.Empty;

    }

    /// <summary>
    /// The id is not stripped here, but GetProductBundleId strips and lower-cases it anyway, so
    /// this matches GetProdutcPrice.
    /// </summary>
    public static string GetPrice(string productId)
    {
        PurchasableItem purchasableItemById = Unibiller.GetPurchasableItemById(GetProductBundleId(productId));
        if (purchasableItemById != null)
        {
			return Unibiller.GetPurchasableItemById(GetProductBundleId(productId)).localizedPriceString;
        }

        return string.Empty;

    }

    /// <summary>
    /// Results return through UnibillController's handlers to finished or failed.
    /// </summary>
    public static void StartPurchase(string productId)
    {
        productId = productId.ToLower();
        Unibiller.initiatePurchase(GetProductBundleId(productId), string.Empty);
    }

    public static void RestoreAllPurchases()
    {
        Unibiller.restoreTransactions();
    }

    /// <summary>
    /// Every item other than remove ads and the all-products pack must pass OwnProduct. On success,
    /// this also records the pack as owned. An empty item list yields true.
    /// </summary>
    private static bool CheckHaveAllProducts()
    {
        foreach (PurchasableItem obj in Unibiller.AllPurchasableItems)
        {
			if ((obj.Id != Unibiller.GetPurchasableItemById(GetProductBundleId(IAP_REMOVE_ADS)).Id) && (obj.Id != Unibiller.GetPurchasableItemById(GetProductBundleId(IAP_ALL_PRODUCTS)).Id))
            {
                if (!OwnProduct(obj.Id))
                    return false;
            }
        }
        PlayerPrefs.SetInt(OWN + Unibiller.GetPurchasableItemById(GetProductBundleId(IAP_ALL_PRODUCTS)).Id, 1);
        return true;
    }

    /// <summary>
    /// Stores the flag under the id exactly as given, then rechecks whether the full set is now
    /// owned.
    /// </summary>
    public static void SetProductAsOwned(string bundleId)
    {
        PlayerPrefs.SetInt(OWN + bundleId, 1);
        CheckHaveAllProducts();
    }

    /// <summary>
    /// Credits gasAmount only if the balance stays at or under 10 afterwards; otherwise credits
    /// just 1. Example: with amount 3, balance 5 gets 3 and reaches 8, and balance 8 gets 1 and
    /// reaches 9.
    /// </summary>
    public static void UpdateGas(int gasAmount)
    {
        if (Unibiller.GetCurrencyBalance(UnibillController.CURRENCY_GAS) <= ((decimal)10 - gasAmount))
        {
            Unibiller.CreditBalance(UnibillController.CURRENCY_GAS, gasAmount);
        }
        else
        {
            Unibiller.CreditBalance(UnibillController.CURRENCY_GAS, 1);
        }

        GameController.UpdateFuelIndicator();
    }

    /// <summary>
    /// Ids in includedOnFree count as owned without any stored flag, matched case-insensitively
    /// after "_button" is removed.
    /// </summary>
    public static bool OwnProduct(string productId)
    {
		string[] _includedOnFree = InAppManager.instance.includedOnFree;
		productId = productId.Replace("_button", string.Empty).ToLower ();

		foreach (string _productId in _includedOnFree) 
		{
			if(productId == _productId.ToLower()) return true;	
		}
		
		return PlayerPrefs.GetInt(OWN + GetProductBundleId(productId)) == 1;
    }

    /// <summary>
    /// Skips only remove ads, so the all-products pack itself is also marked owned.
    /// </summary>
    public static void SetAllProductAsOwned()
    {
        foreach (PurchasableItem obj in Unibiller.AllPurchasableItems)
        {
            if (obj.Id != Unibiller.GetPurchasableItemById(GetProductBundleId(IAP_REMOVE_ADS)).Id)
            {
                SetProductAsOwned(obj.Id);
            }
        }
    }

    /// <summary>
    /// Dispatches on the completed bundle id. Remove ads goes to PelroVex. The all-products pack
    /// owns everything, fills gas, sets IAP_INFINITY_GAS and removes ads. Full gas fills gas, and
    /// any other item is owned singly.
    /// </summary>
    public static void finished(string bundleId)
    {
        if (bundleId == Unibiller.GetPurchasableItemById(GetProductBundleId(IAP_REMOVE_ADS)).Id)
        {
			PelroVex.PurchaseRemoveAds();
        }
		else if (bundleId == Unibiller.GetPurchasableItemById(GetProductBundleId(IAP_ALL_PRODUCTS)).Id)
        {
            SetAllProductAsOwned();
            GameController.UpdateProductsStatus();
            
            // Crediting 10 minus the balance lands gas on exactly 10, e.g. a balance of 3 credits
            // 7.
            decimal restOfGas = (decimal)10 - Unibiller.GetCurrencyBalance(UnibillController.CURRENCY_GAS);
            Unibiller.CreditBalance(UnibillController.CURRENCY_GAS, restOfGas);
            GameController.UpdateFuelIndicator();

            PlayerPrefs.SetInt(IAP_INFINITY_GAS, 1);
            PlayerPrefs.Save();

			PelroVex.PurchaseRemoveAds();
        }
		else if (bundleId == Unibiller.GetPurchasableItemById(GetProductBundleId(IAP_FULL_GAS)).Id)
		{
			decimal restOfGas = (decimal)10 - Unibiller.GetCurrencyBalance(UnibillController.CURRENCY_GAS);
			Unibiller.CreditBalance(UnibillController.CURRENCY_GAS, restOfGas);
			GameController.UpdateFuelIndicator();
		}
		else
        {
            SetProductAsOwned(bundleId);
            GameController.UpdateProductsStatus();
        }
    }

    /// <summary>
    /// Both cancelled and failed purchases land here and request a transaction restore; bundleId is
    /// unused.
    /// </summary>
    public static void failed(string bundleId)
    {

        Unibiller.restoreTransactions();
    }
}

/*
 * Shows one promotional banner at a time on a single panel. Static ShowOffer activates the panel,
 * hides every banner, then enables the banner for the offer and remembers its product id. Buy Now
 * starts that purchase, and Watch Video shows a rewarded ad; both then close the panel.
 */
using UnityEngine;

public class OfferController : MonoBehaviour
{
    public enum OfferType
    {
        apache = 0,
        bell206 = 1,
        bell407 = 2,
        dolphin = 3,
        tg916 = 4,
        remove_ads = 5,
        all_products = 6,
        refuel = 7
    }
    public GameObject offerPanel;
    public GameObject[] listOfBanners;
    /// <summary>
    /// Set in Awake; static ShowOffer reaches the scene's panel through it.
    /// </summary>
    private static OfferController instance;
    private string productId;

    void Awake()
    {
        instance = this;
    }

    public static void ShowOffer(OfferType offerType)
    {
        instance.offerPanel.SetActive(true);
        foreach (GameObject banner in instance.listOfBanners)
        {
            banner.SetActive(false);
        }

        // listOfBanners must follow enum order 0 to 7. Helicopter offers use the enum name as
        // product id, while the other three use InAppManager's product strings.
        if (offerType == OfferType.apache)
        {
            instance.listOfBanners[0].SetActive(true);
            instance.productId = OfferType.apache.ToString();
        }
        else if (offerType == OfferType.bell206)
        {
            instance.listOfBanners[1].SetActive(true);
            instance.productId = OfferType.bell206.ToString();
        }
        else if (offerType == OfferType.bell407)
        {
            instance.listOfBanners[2].SetActive(true);
            instance.productId = OfferType.bell407.ToString();
        }
        else if (offerType == OfferType.dolphin)
        {
            instance.listOfBanners[3].SetActive(true);
            instance.productId = OfferType.dolphin.ToString();
        }
        else if (offerType == OfferType.tg916)
        {
            instance.listOfBanners[4].SetActive(true);
            instance.productId = OfferType.tg916.ToString();
        }
        else if (offerType == OfferType.remove_ads)
        {
            instance.listOfBanners[5].SetActive(true);
            instance.productId = InAppManager.IAP_REMOVE_ADS;
        }
        else if (offerType == OfferType.all_products)
        {
			instance.listOfBanners[6].SetActive(true);
            instance.productId = InAppManager.IAP_ALL_PRODUCTS;
        }
		else if (offerType == OfferType.refuel)
		{
			instance.listOfBanners[7].SetActive(true);
			instance.productId = InAppManager.IAP_FULL_GAS;
		}
    }

	public void WhatchVideo()
	{
		PelroVex.ShowRewarded ();
		OnCloseButtonClicked ();
	}

	public void OnButtonBuyNowClicked()
	{
		// productId holds the last shown offer, e.g. "bell206", which StartPurchase lower-cases
		// and turns into a bundle id.
		InAppManager.StartPurchase(productId);
		OnCloseButtonClicked();
	}

	public void OnCloseButtonClicked()
	{
		offerPanel.SetActive(false);
	}
}

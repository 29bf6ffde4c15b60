/*
 * Hooks the Unibiller store events and starts it, but disables itself instead when the
 * unibillInventory.json resource fails to load. Completed purchases go to InAppManager.finished,
 * cancelled and failed ones go to InAppManager.failed, and readiness sets isReady.
 */
using UnityEngine;

public class UnibillController : MonoBehaviour
{
	public static string CURRENCY_GAS = "gas";
	public static bool isBillerReady;
    public static bool isReady;

	void Awake()
	{
	}

	void Start()
	{

		DontDestroyOnLoad(gameObject);
		
		if ( Resources.Load ("unibillInventory.json") == null)
		{
			gameObject.SetActive(false);
			return;
		}

		// Handlers are attached before Initialise so events raised during or after it reach them.
		Unibiller.onBillerReady += onBillerReady;
        Unibiller.onTransactionsRestored += this.onTransactionsRestored;
        Unibiller.onPurchaseCancelled += this.onCancelled;
        Unibiller.onPurchaseFailed += this.onFailed;
        Unibiller.onPurchaseComplete += this.onPurchased;
		Unibiller.Initialise();
    }

	#region Event handlers



	private void onBillerReady(UnibillState state)
	{
		// The state argument is ignored, so any ready callback sets isReady, whatever state it
		// reports.
		isReady = true;
    }

    private void onTransactionsRestored(bool success)
    {
        Debug.Log("Transactions restored.");
    }

    private void onPurchased(PurchasableItem item)
    {
        Debug.Log("Purchase OK: " + item.Id);
		Debug.Log(string.Format("{0} has now been purchased {1} times.", item.name, Unibiller.GetPurchaseCount(item)));
		InAppManager.finished(item.Id);


    }

    private void onCancelled(PurchasableItem item)
    {
        Debug.Log("Purchase cancelled: " + item.Id);
        InAppManager.failed(item.Id);
    }

    private void onFailed(PurchasableItem item)
    {
        Debug.Log("Purchase failed: " + item.Id);
		InAppManager.failed(item.Id);
    }

	#endregion

}

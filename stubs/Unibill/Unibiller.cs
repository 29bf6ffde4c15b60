// Stand-in for Unibill (in-app billing), written for this project from the calls the game makes
// (UnibillController, InAppManager, GameController, PelroVex). It reads the inventory from
// Resources "unibillInventory.json", keeps the virtual currency for real in PlayerPrefs, and
// answers every purchase unpaid (onPurchaseFailed). Only a test's own call completes a purchase.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using UnityEngine;

public enum UnibillState { SUCCESS, CRITICAL_ERROR }

public class PurchasableItem
{
	public string Id { get; private set; }
	public string name { get; private set; }
	public string localizedPriceString { get; private set; }
	public decimal priceInLocalCurrency { get; private set; }
	public string isoCurrencySymbol { get; private set; }

	internal PurchasableItem(JsonElement e)
	{
		Id = e.GetProperty("id").GetString();
		name = e.GetProperty("name").GetString();
		localizedPriceString = e.GetProperty("localizedPriceString").GetString();
		priceInLocalCurrency = e.GetProperty("priceInLocalCurrency").GetDecimal();
		isoCurrencySymbol = e.GetProperty("isoCurrencySymbol").GetString();
	}
}

public class PurchaseEvent
{
	public PurchasableItem PurchasedItem { get; private set; }
	public PurchaseEvent(PurchasableItem purchasedItem) { PurchasedItem = purchasedItem; }
}

public static class Unibiller
{
	const string Inventory = "unibillInventory.json";
	const string CurrencyKey = "unibill.currency.";
	const string PurchaseCountKey = "unibill.purchases.";

	// The inventory, read once from Resources; it never changes, so an engine reset keeps it.
	static PurchasableItem[] items;
	static List<string> currencies;

	public static event Action<UnibillState> onBillerReady;
	public static event Action<bool> onTransactionsRestored;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<PurchasableItem> onPurchaseComplete;
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
#pragma warning disable 67 // subscribed to by the game, never raised: no one is there to cancel
	public static event Action<PurchasableItem> onPurchaseCancelled;
#pragma warning restore 67

	public static PurchasableItem[] AllPurchasableItems
	{
		get { return Load() ? (PurchasableItem[])items.Clone() : new PurchasableItem[0]; }
	}

	/// <summary>Reads the inventory and reports ready on a later frame, as the store answers.</summary>
	public static void Initialise()
	{
		bool loaded = Load();
		Debug.Log("Unibill stand-in: Initialise, " + (loaded ? items.Length + " items" : "no inventory"));
		SdkStandIn.Later(1, () =>
		{
			foreach (Action<UnibillState> h in SdkStandIn.Live(onBillerReady))
				h(loaded ? UnibillState.SUCCESS : UnibillState.CRITICAL_ERROR);
		});
	}

	public static PurchasableItem GetPurchasableItemById(string id)
	{
		if (Load())
			foreach (PurchasableItem item in items)
				if (item.Id == id)
					return item;
		return null;
	}

	/// <summary>No one pays: every purchase is answered with onPurchaseFailed.</summary>
	public static void initiatePurchase(string id, string developerPayload)
	{
		PurchasableItem item = GetPurchasableItemById(id);
		if (item == null)
		{
			Debug.LogError("Unibill stand-in: initiatePurchase of unknown item " + id);
			return;
		}
		Debug.Log("Unibill stand-in: initiatePurchase " + id + ", answered unpaid");
		SdkStandIn.Later(1, () =>
		{
			foreach (Action<PurchasableItem> h in SdkStandIn.Live(onPurchaseFailed))
				h(item);
		});
	}

	/// <summary>Restores nothing: nothing was ever paid for.</summary>
	public static void restoreTransactions()
	{
		Debug.Log("Unibill stand-in: restoreTransactions, nothing to restore");
		SdkStandIn.Later(1, () =>
		{
			foreach (Action<bool> h in SdkStandIn.Live(onTransactionsRestored))
				h(true);
		});
	}

	/// <summary>ONLY TESTS CALL THIS. Completes a purchase of the item on the next frame: counts it
	/// and raises onPurchaseComplete and onPurchaseCompleteEvent. The game and the start never call
	/// it; for them every purchase is answered unpaid.</summary>
	public static void CompletePurchaseForTest(string id)
	{
		PurchasableItem item = GetPurchasableItemById(id);
		if (item == null)
			throw new ArgumentException("no purchasable item " + id, "id");
		Debug.Log("Unibill stand-in: purchase of " + id + " completed by a test");
		SdkStandIn.Later(1, () =>
		{
			PlayerPrefs.SetInt(PurchaseCountKey + id, GetPurchaseCount(item) + 1);
			PlayerPrefs.Save();
			foreach (Action<PurchasableItem> h in SdkStandIn.Live(onPurchaseComplete))
				h(item);
			foreach (Action<PurchaseEvent> h in SdkStandIn.Live(onPurchaseCompleteEvent))
				h(new PurchaseEvent(item));
		});
	}

	public static int GetPurchaseCount(PurchasableItem item) { return PlayerPrefs.GetInt(PurchaseCountKey + item.Id); }

	public static decimal GetCurrencyBalance(string currencyId)
	{
		if (!IsCurrency(currencyId))
			return 0;
		return decimal.Parse(PlayerPrefs.GetString(CurrencyKey + currencyId, "0"), CultureInfo.InvariantCulture);
	}

	public static void CreditBalance(string currencyId, decimal amount)
	{
		if (!IsCurrency(currencyId))
			return;
		SetBalance(currencyId, GetCurrencyBalance(currencyId) + amount);
		Debug.Log("Unibill stand-in: CreditBalance " + currencyId + " " + Format(amount) + ", now " + Format(GetCurrencyBalance(currencyId)));
	}

	/// <summary>Fails, changing nothing, when the balance is less than the amount.</summary>
	public static bool DebitBalance(string currencyId, decimal amount)
	{
		if (!IsCurrency(currencyId))
			return false;
		decimal balance = GetCurrencyBalance(currencyId);
		if (balance < amount)
		{
			Debug.Log("Unibill stand-in: DebitBalance " + currencyId + " " + Format(amount) + " refused, balance " + Format(balance));
			return false;
		}
		SetBalance(currencyId, balance - amount);
		Debug.Log("Unibill stand-in: DebitBalance " + currencyId + " " + Format(amount) + ", now " + Format(balance - amount));
		return true;
	}

	static void SetBalance(string currencyId, decimal balance)
	{
		PlayerPrefs.SetString(CurrencyKey + currencyId, Format(balance));
		PlayerPrefs.Save();
	}

	static string Format(decimal value) { return value.ToString(CultureInfo.InvariantCulture); }

	static bool IsCurrency(string currencyId)
	{
		if (Load() && currencies.Contains(currencyId))
			return true;
		Debug.LogError("Unibill stand-in: unknown currency " + currencyId);
		return false;
	}

	static bool Load()
	{
		if (items != null)
			return true;
		TextAsset asset = Resources.Load(Inventory, typeof(TextAsset)) as TextAsset;
		if (asset == null)
		{
			Debug.LogError("Unibill stand-in: no " + Inventory + " in Resources");
			return false;
		}
		using (JsonDocument json = JsonDocument.Parse(asset.text))
		{
			List<PurchasableItem> list = new List<PurchasableItem>();
			foreach (JsonElement e in json.RootElement.GetProperty("purchasableItems").EnumerateArray())
				list.Add(new PurchasableItem(e));
			currencies = new List<string>();
			foreach (JsonElement e in json.RootElement.GetProperty("currencies").EnumerateArray())
				currencies.Add(e.GetProperty("id").GetString());
			items = list.ToArray();
		}
		return true;
	}
}

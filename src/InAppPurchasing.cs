using UnityEngine;

/// <summary>
/// Buys in-app items from the store; a paid item is credited at once.
/// </summary>
public class InAppPurchasing : MonoBehaviour
{
	private const string coinsItemID = "200_coins";
	private const int coinsAmount = 200;

	public static InAppPurchasing Instance { private set; get; }

	void Awake()
	{
		Instance = this;
	}

	public void Buy200Coins()
	{
		Reign.InAppPurchaseManager.BuyInAppItem(coinsItemID, BuyCallback);
	}

	// Unpaid or failed purchases change nothing.
	void BuyCallback(string inAppID, bool succeeded)
	{
		if (succeeded && inAppID == coinsItemID)
			Coins.Instance.AddCoins(coinsAmount);
		else
			Debug.Log("In-App purchase " + inAppID + " was not paid.");
	}
}

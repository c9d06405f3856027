using UnityEngine;

/// <summary>
/// An in-app item in the trousers row: its name, store ID and cost in dollars.
/// </summary>
public class InAppPurchaseInfo : MonoBehaviour
{
	public string Name;
	public string ItemID;
	public float Cost;
}

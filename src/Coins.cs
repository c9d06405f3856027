using UnityEngine;

/// <summary>
/// The player's coins, saved as "Coins" and shown on this object's TextMesh.
/// </summary>
public class Coins : MonoBehaviour
{
	public static Coins Instance { private set; get; }

	private TextMesh textMesh;
	private int coins;

	void Awake()
	{
		Instance = this;
		textMesh = GetComponent<TextMesh>();
		coins = PlayerPrefs.GetInt("Coins", 0);
		UpdateCoins();
	}

	/// <summary>
	/// Takes the price and returns true when there are enough coins; otherwise takes nothing.
	/// </summary>
	public bool Purchase(int price)
	{
		if (coins < price)
			return false;

		coins -= price;
		UpdateCoins();
		return true;
	}

	public void AddCoins(int amount)
	{
		coins += amount;
		UpdateCoins();
	}

	void UpdateCoins()
	{
		PlayerPrefs.SetInt("Coins", coins);
		textMesh.text = coins.ToString();
	}
}

using UnityEngine;

/// <summary>
/// One coin of a reward: adds itself to Coins and is gone.
/// </summary>
public class Coin : MonoBehaviour
{
	void AddCoin()
	{
		Coins.Instance.AddCoins(1);
		Destroy(gameObject);
	}
}

/*
 * Button that shows the video ad and rewards the player with coins afterwards. Cancelling gives
 * two coins and clicking gives three, spawned one by one. It subscribes to the ad events only
 * while enabled and hides itself when no video is cached.
 */
using UnityEngine;
using System.Collections;
using Reign;

public class ViewVideoAdButton : MonoBehaviour 
{
	public GameObject Coin;

	void OnEnable()
	{
		// Paired with the removal in OnDisable, so a disabled button never receives ad events.
		AdvertisementInterstitial.OnVideoAdCancelled += AddTwoCoins;
		AdvertisementInterstitial.OnVideoAdClicked += AddThreeCoins;
	}
	
	void OnDisable()
	{
		AdvertisementInterstitial.OnVideoAdCancelled -= AddTwoCoins;
		AdvertisementInterstitial.OnVideoAdClicked -= AddThreeCoins;
	}
	
	void Start()
	{
		AdvertisementInterstitial.Singleton.CacheVideoAd();
	}

	/// <summary>
	/// Sends TriggerTransitionOut to this GameObject's components before the coins appear.
	/// </summary>
	void AddTwoCoins()
	{
		SendMessage("TriggerTransitionOut");
		StartCoroutine(AddTwoCoinsRoutine());
	}
	
	void AddThreeCoins()
	{
		SendMessage("TriggerTransitionOut");
		StartCoroutine(AddThreeCoinsRoutine());
	}
	
	IEnumerator AddTwoCoinsRoutine()
	{
		// The ad callback restores timeScale to 1 before raising these events, so these scaled
		// waits of 0.2 and then 0.4 seconds run in real time.
		yield return new WaitForSeconds(0.2f);
		GameObject clone = Instantiate(Coin) as GameObject;
		clone.SendMessage("AddCoin");
		
		yield return new WaitForSeconds(0.4f);
		clone = Instantiate(Coin) as GameObject;
		clone.SendMessage("AddCoin");
	}
	
	IEnumerator AddThreeCoinsRoutine()
	{
		yield return new WaitForSeconds(0.2f);
		GameObject clone = Instantiate(Coin) as GameObject;
		clone.SendMessage("AddCoin");
		
		yield return new WaitForSeconds(0.4f);
		clone = Instantiate(Coin) as GameObject;
		clone.SendMessage("AddCoin");
		
		yield return new WaitForSeconds(0.4f);
		clone = Instantiate(Coin) as GameObject;
		clone.SendMessage("AddCoin");
	}

	void ButtonPress()
	{
		AdvertisementInterstitial.Singleton.ShowVideoAd();
	}
	
	void TriggerTransitionIn()
	{
		// Moves the button off screen when no video ad is ready to show.
		if (!AdvertisementInterstitial.Singleton.IsVideoAdCached)
			SendMessage("SetOffScreenPosition");
	}
}

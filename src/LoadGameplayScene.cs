/*
 * Loads scene 0 when play is pressed, first trying to show a shopping interstitial; if one is
 * shown, loading waits for its closed event instead.
 */
using UnityEngine;

public class LoadGameplayScene : MonoBehaviour {

	void OnEnable () {
        PlayBuyButton.OnPlayGame += LoadAdGameplay;
        AdvertisementInterstitial.OnAdClosed += LoadGameplay;
	}
	
	void OnDisable () {
        PlayBuyButton.OnPlayGame -= LoadAdGameplay;
        AdvertisementInterstitial.OnAdClosed -= LoadGameplay;
	}

    void LoadAdGameplay()
    {
        if (!AdvertisementInterstitial.Singleton.ShowAdShopping())
        {
            LoadGameplay();
        }
    }

    void LoadGameplay()
    {
        Application.LoadLevel(0);
    }
}

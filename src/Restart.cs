using UnityEngine;

/// <summary>
/// The restart button: reloads the run, after the text/image ad when one is due.
/// </summary>
public class Restart : MonoBehaviour
{
	public delegate void DefaultAction();
	public static DefaultAction OnRestart;

	void OnEnable()
	{
		AdvertisementInterstitial.OnAdClosed += LoadGameplay;
	}

	void OnDisable()
	{
		AdvertisementInterstitial.OnAdClosed -= LoadGameplay;
	}

	// Called manually by the input manager.
	void ButtonPress()
	{
		if (OnRestart != null)
			OnRestart();

		// With an ad shown, the scene loads when OnAdClosed fires.
		if (!AdvertisementInterstitial.Singleton.ShowTextImageAd())
			LoadGameplay();
	}

	void LoadGameplay()
	{
		Application.LoadLevel(0);
	}
}

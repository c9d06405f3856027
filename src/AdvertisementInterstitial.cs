/*
 * Keeps two interstitial ads alive across scenes: a video ad at index 0 and a text/image ad at
 * index 1, both created in Start. Creation callbacks record which slots are usable. Event
 * callbacks track whether each ad is cached and resume the game when it closes. The Cache and Show
 * methods, called from other scripts, check those flags first. Showing an ad mutes audio and sets
 * Time.timeScale to 0, and closing restores both.
 */
using UnityEngine;
using Reign;

public class AdvertisementInterstitial : MonoBehaviour 
{
	public delegate void AdClosed();
	public static event AdClosed OnAdClosed;
	public static event AdClosed OnVideoAdCancelled;
	public static event AdClosed OnVideoAdClicked;
	
	/// <summary>
	/// Minimum seconds between text/image ads shown through ShowTextImageAd; ShowAdShopping skips
	/// this gap.
	/// </summary>
	private const float AdTimerRate = 25f;
	/// <summary>
	/// With a rate of 0 the video cache check always passes, because videoTimer starts at 0 and
	/// only grows or resets to 0.
	/// </summary>
	private const float AdVideoTimerRate = 0f;
	
	/// <summary>
	/// Indices into ads and isCreated, matching the order of descs in Start.
	/// </summary>
	private const int textImageAdNum = 1;
	private const int videoAdNum = 0;
	
	public static AdvertisementInterstitial Singleton { private set; get; }
	
	public bool IsVideoAdCached { get { return isVideoAdCached; } }
	
	private static InterstitialAd[] ads;
	                        
	private bool isTextImageAdCached;
	private bool isVideoAdCached;
	
	private float textImageTimer;
	private float videoTimer;
	
	/// <summary>
	/// Count of creation callbacks so far, used as the next isCreated slot.
	/// </summary>
	private static int numCreated;
	private bool[] isCreated;

	#region Initialization
	void Awake()
	{
		// Keeps the first instance across scene loads and destroys any later copy.
		if (Singleton != null)
		{
			Destroy(gameObject);
			return;
		}

		Singleton = this;
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		numCreated = 0;
		
		isCreated = new bool[2];
		for (int i = 0; i < 2; i++)
			isCreated[i] = false;
			
		isTextImageAdCached = false;
		isVideoAdCached = false;
		
		textImageTimer = 0f;
		videoTimer = 0f;
		
		InterstitialAdDesc desc1 = new InterstitialAdDesc();
		InterstitialAdDesc desc2 = new InterstitialAdDesc();
		
		desc1.Testing = false;
		desc1.EventCallback = TextImageEventCallback;
		
		desc2.Testing = false;
		desc2.EventCallback = VideoEventCallback;
		
		// AdMob
		desc1.Android_AdAPI = InterstitialAdAPIs.AdMob;
		desc1.Android_AdMob_UnitID = "YOUR_ADMOB_TEXT_IMAGE_UNIT_ID";
		
		// AdMob
		desc2.Android_AdAPI = InterstitialAdAPIs.AdMob;
		desc2.Android_AdMob_UnitID = "YOUR_ADMOB_VIDEO_UNIT_ID";
		
		// This order sets the indices: desc2 (video) lands at 0 and desc1 (text/image) at 1.
		InterstitialAdDesc[] descs = new InterstitialAdDesc[]{ desc2, desc1 };                     
		
		ads = InterstitialAdManager.CreateAd(descs, CreatedCallback);
	}
	#endregion

	void Update()
	{
		// Time.deltaTime is 0 while an ad holds timeScale at 0, so the timers count only play
		// time.
		textImageTimer += Time.deltaTime;
		videoTimer += Time.deltaTime;
	}
	
	#region Ad Callbacks
	void CreatedCallback(bool success)
	{
		Debug.Log("********************CreatedCallback***********************");
		Debug.Log("Interstitial Ad Created: " + success);
		
		if (!success)
			Debug.LogError("Failed to create InterstitialAd!");
		else
			isCreated[numCreated] = true;
		// The n-th callback uses slot n whether it succeeds or not, so a failed slot stays false
		// and every Cache or Show on it returns early.
		numCreated++;
	}
	
	void TextImageEventCallback(InterstitialAdEvents adEvent, string eventMessage)
	{
		Debug.Log("********************TextImageEventCallback***********************");
		Debug.Log(adEvent);
		
		if (adEvent == InterstitialAdEvents.Cached)
			isTextImageAdCached = true;

		// Declining or clicking both resume the game and raise OnAdClosed; an error resumes
		// without raising it.
		if (adEvent == InterstitialAdEvents.CloseNoThanks)
		{
			ResumeGame();
			isTextImageAdCached = false;
			
			if (OnAdClosed != null)
				OnAdClosed();
		}

		if (adEvent == InterstitialAdEvents.Clicked)
		{
			ResumeGame();
			isTextImageAdCached = false;
			
			if (OnAdClosed != null)
				OnAdClosed();
		}
		
		if (adEvent == InterstitialAdEvents.CloseError)
		{
			ResumeGame();
			isTextImageAdCached = false;
			Debug.LogError(eventMessage);
		}
		
		// A shown ad counts as used, so it must be cached again before it can show again.
		if (adEvent == InterstitialAdEvents.Showing)
			isTextImageAdCached = false;
	}
	
	void VideoEventCallback(InterstitialAdEvents adEvent, string eventMessage)
	{
		Debug.Log("********************VideoEventCallback***********************");
		Debug.Log(adEvent);
		
		if (adEvent == InterstitialAdEvents.Cached)
			isVideoAdCached = true;
		
		// Cancelling and clicking raise different events, so listeners can reward them
		// differently.
		if (adEvent == InterstitialAdEvents.CloseNoThanks)
		{
			ResumeGame();
			isVideoAdCached = false;
			
			if (OnVideoAdCancelled != null)
				OnVideoAdCancelled();
		}
		
		if (adEvent == InterstitialAdEvents.Clicked)
		{
			ResumeGame();
			isVideoAdCached = false;
			
			if (OnVideoAdClicked != null)
				OnVideoAdClicked();
		}
		
		if (adEvent == InterstitialAdEvents.CloseError)
		{
			ResumeGame();
			isVideoAdCached = false;
			Debug.LogError(eventMessage);
		}
		
		if (adEvent == InterstitialAdEvents.Showing)
			isVideoAdCached = false;
	}
	#endregion

	#region Control Functions
	void ResumeGame()
	{
		// Volume comes from the saved preference, defaulting to 1.
		AudioListener.volume = PlayerPrefs.GetFloat("Volume", 1f);
        Time.timeScale = 1.0f;
	}

	void PauseGame()
	{
		AudioListener.volume = 0f;
        Time.timeScale = 0.0f;
	}
	#endregion

	#region Ad Functions
	public void CacheTextImageAd()
	{
		Debug.Log("********************CacheTextImageAd***********************");
		if (!isCreated[textImageAdNum])
			return;
		
		if (!isTextImageAdCached)
			ads[textImageAdNum].Cache();
	}

	public void CacheVideoAd()
	{
		Debug.Log("********************CacheVideoAd***********************");
		if (!isCreated[videoAdNum])
			return;
			
		if (!isVideoAdCached && videoTimer >= AdVideoTimerRate)
			ads[videoAdNum].Cache();
	}
	
	public bool ShowTextImageAd()
	{
		Debug.Log("********************ShowTextImageAd***********************");
		if (!isCreated[textImageAdNum])
			return false;
			
		// For example, an ad cached 10 seconds after the last show still returns false until
		// textImageTimer reaches 25.
		if (isTextImageAdCached && textImageTimer >= AdTimerRate)
		{
			PauseGame();
			
			textImageTimer = 0f;
			ads[textImageAdNum].Show();
			return true;
		}
	
		return false;
	}

	public bool ShowVideoAd()
	{
		Debug.Log("********************ShowVideoAd***********************");
		if (!isCreated[videoAdNum])
			return false;
			
		if (isVideoAdCached)
		{
			PauseGame();
			
			videoTimer = 0f;
			ads[videoAdNum].Show();
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Works like ShowTextImageAd without the 25 second gap, though it still resets the timer.
	/// </summary>
	public bool ShowAdShopping()
	{
		if (!isCreated[textImageAdNum])
			return false;
			
		if (isTextImageAdCached)
		{
			PauseGame();
			
			textImageTimer = 0f;
			ads[textImageAdNum].Show();
			return true;
		}
		
		return false;
	}
	#endregion
}

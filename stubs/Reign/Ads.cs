// Stand-in for the Reign plug-in's interstitial ads, written from the game's calls: every ad is
// created and caches at once; Show puts it on screen until the host closes or clicks it.
namespace Reign
{
	public enum InterstitialAdAPIs { AdMob }

	public enum InterstitialAdEvents { Cached, Showing, Clicked, CloseNoThanks, CloseError }

	public delegate void InterstitialAdEventCallbackMethod(InterstitialAdEvents adEvent, string eventMessage);

	public delegate void InterstitialAdCreatedCallbackMethod(bool success);

	public class InterstitialAdDesc
	{
		public bool Testing;
		public InterstitialAdEventCallbackMethod EventCallback;
		public InterstitialAdAPIs Android_AdAPI;
		public string Android_AdMob_UnitID;
	}

	public class InterstitialAd
	{
		private readonly InterstitialAdDesc desc;

		internal InterstitialAd(InterstitialAdDesc desc) { this.desc = desc; }

		public string UnitID { get { return desc.Android_AdMob_UnitID; } }

		public void Cache() { desc.EventCallback(InterstitialAdEvents.Cached, null); }

		public void Show()
		{
			InterstitialAdManager.OnScreen = this;
			desc.EventCallback(InterstitialAdEvents.Showing, null);
		}

		// The host's part: the player closes the ad on screen, or clicks it.
		public void Close() { Leave(InterstitialAdEvents.CloseNoThanks); }
		public void Click() { Leave(InterstitialAdEvents.Clicked); }

		private void Leave(InterstitialAdEvents adEvent)
		{
			InterstitialAdManager.OnScreen = null;
			desc.EventCallback(adEvent, null);
		}
	}

	public static class InterstitialAdManager
	{
		// The ad on screen, or null.
		public static InterstitialAd OnScreen { get; internal set; }

		public static InterstitialAd[] CreateAd(InterstitialAdDesc[] descs, InterstitialAdCreatedCallbackMethod createdCallback)
		{
			OnScreen = null;
			InterstitialAd[] ads = new InterstitialAd[descs.Length];
			for (int i = 0; i < descs.Length; i++)
				ads[i] = new InterstitialAd(descs[i]);
			for (int i = 0; i < descs.Length; i++)
				createdCallback(true);
			return ads;
		}
	}
}

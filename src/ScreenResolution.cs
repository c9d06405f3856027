/*
 * Once per app run, a persistent singleton lowers resolutions wider than 1280 pixels by a factor
 * of 1.5.
 */
using UnityEngine;

public class ScreenResolution : MonoBehaviour 
{
	private static ScreenResolution Singleton;

	void Awake()
	{
		if (Singleton != null)
		{
			Destroy(gameObject);
			return;
		}

		Singleton = this;
		DontDestroyOnLoad(gameObject);
		
		// For example, 1920 by 1080 becomes 1280 by 720, while 1280 wide is left alone.
		if (Screen.width > 1280)
		{
			int width = Mathf.RoundToInt((float)Screen.width / 1.5f);
			int height = Mathf.RoundToInt((float)Screen.height / 1.5f);
			Screen.SetResolution(width, height, true);
		}
	}
}

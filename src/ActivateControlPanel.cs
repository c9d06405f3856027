/*
 * Opens and closes a pause panel when its collider is clicked. Opening raises OnActivatePanel,
 * remembers the current song, plays NotReallyLost, enlarges the click area, freezes physics and
 * particles, and asks the ad singleton to cache a text/image ad. Closing reverses each step. The
 * isActive toggle means a close only ever follows an open, so velocities is already filled when
 * UnPauseGame reads it.
 */
using UnityEngine;

public class ActivateControlPanel : MonoBehaviour 
{
	public delegate void DefaultAction();
	public static DefaultAction OnActivatePanel;
	public static DefaultAction OnDeactivatePanel;
	
	public GameObject Restart;
	
	private bool isActive;
	
	/// <summary>
	/// Filled by PauseGame at the same index as each rigidbody found there; entries for
	/// TrouserDisplay bodies stay zero.
	/// </summary>
	private Vector3[] velocities;
	
	private BoxCollider boxCollider;
	private BoxCollider restartBoxCollider;
	
	/// <summary>
	/// The song that was playing when the panel opened, replayed on close.
	/// </summary>
	private SpinMasterDJ.Song previousSong;
	
	public bool IsActive { get { return isActive; } }
	
	void Start()
	{
		boxCollider = transform.GetComponent<BoxCollider>();
		restartBoxCollider = Restart.GetComponent<BoxCollider>();
		isActive = false;
	}
	
	void OnMouseUpAsButton()
	{
		if (isActive)
			ControlPanelDeactivate();
		else
			ControlPanelActivate();
	}
	
	void ControlPanelDeactivate()
	{
		if (OnDeactivatePanel != null)
			OnDeactivatePanel();

		// Only the five listed songs are replayed; any other value leaves NotReallyLost playing.
		switch (previousSong)
		{
		case SpinMasterDJ.Song.Intro:
			SpinMasterDJ.Instance.PlayIntro();
			break;
		case SpinMasterDJ.Song.FirmWalking:
			SpinMasterDJ.Instance.PlayFirmWalking();
			break;
		case SpinMasterDJ.Song.NotReallyLost:
			SpinMasterDJ.Instance.PlayNotReallyLost();
			break;
		case SpinMasterDJ.Song.FindingHome:
			SpinMasterDJ.Instance.PlayFindingHome();
			break;
		case SpinMasterDJ.Song.BackHome:
			SpinMasterDJ.Instance.PlayBackHome();
			break;
		}
	
		UnPauseGame();
	
		// Closed layout: both colliders are recentred and the button shrinks back to 6 by 2.
		restartBoxCollider.center = Vector3.zero;
		boxCollider.center = Vector3.zero;
		boxCollider.size = new Vector3(6f, 2f, .1f);
		isActive = false;
	}
	
	void ControlPanelActivate()
	{
		if (OnActivatePanel != null)
			OnActivatePanel();
	
		previousSong = SpinMasterDJ.Instance.CurrentSong;
		SpinMasterDJ.Instance.PlayNotReallyLost();
		// Open layout: a 21 by 6 box centred at (-7.5, 8.5) covers local x from -18 to 3 and y
		// from 5.5 to 11.5, so clicks anywhere in that area close the panel.
		boxCollider.center = new Vector3(-7.5f, 8.5f, 0f);
		boxCollider.size = new Vector3(21f, 6f, .1f);
		
		restartBoxCollider.center = new Vector3(-5f, 0f, 0f);
		
		PauseGame();
		isActive = true;
		
		AdvertisementInterstitial.Singleton.CacheTextImageAd();
	}
	
	void PauseGame()
	{
		// Bodies are frozen by making them kinematic rather than by changing Time.timeScale, so
		// FixedUpdate, and the camera with it, keeps running.
		Rigidbody[] allRigidbodies = FindObjectsOfType(typeof(Rigidbody)) as Rigidbody[];
		velocities = new Vector3[allRigidbodies.Length];

		for (int i = 0; i < allRigidbodies.Length; i++)
		{
			if (allRigidbodies[i].tag != "TrouserDisplay")
			{
				velocities[i] = allRigidbodies[i].velocity;
				allRigidbodies[i].isKinematic = true;
			}
		}
		
		ParticleSystem[] allParticles = FindObjectsOfType(typeof(ParticleSystem)) as ParticleSystem[];
		for (int i = 0; i < allParticles.Length; i++)
		{
			// Only playing systems are paused, so UnPauseGame's isPaused check resumes just these
			// and leaves stopped ones stopped.
			if (allParticles[i].isPlaying)
				allParticles[i].Pause();
		}
	}
	
	void UnPauseGame()
	{
		Rigidbody[] allRigidbodies = FindObjectsOfType(typeof(Rigidbody)) as Rigidbody[];
		
		for (int i = 0; i < allRigidbodies.Length; i++)
		{
			if (allRigidbodies[i].tag != "TrouserDisplay")
			{
				allRigidbodies[i].isKinematic = false;
				allRigidbodies[i].velocity = velocities[i];
			}
		}
		
		ParticleSystem[] allParticles = FindObjectsOfType(typeof(ParticleSystem)) as ParticleSystem[];
		for (int i = 0; i < allParticles.Length; i++)
			if (allParticles[i].isPaused)
				allParticles[i].Play();
	}
}

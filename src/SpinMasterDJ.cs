using UnityEngine;

/// <summary>
/// Persistent singleton that loops one song at a time on its AudioSource.
/// </summary>
public class SpinMasterDJ : MonoBehaviour
{
	public enum Song { Intro, FirmWalking, NotReallyLost, FindingHome, BackHome }

	public static SpinMasterDJ Instance { private set; get; }

	/// <summary>
	/// One clip for each Song, in the enum's order.
	/// </summary>
	public AudioClip[] Songs;

	public Song CurrentSong { private set; get; }

	/// <summary>
	/// A later copy destroys itself, so the music goes on across scene loads.
	/// </summary>
	void Awake()
	{
		if (Instance != null)
		{
			Destroy(gameObject);
			return;
		}

		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void OnEnable()
	{
		Player.OnFirstStep += PlayFirmWalking;
		SpermWhale.OnWin += PlayFindingHome;
	}

	void OnDisable()
	{
		Player.OnFirstStep -= PlayFirmWalking;
		SpermWhale.OnWin -= PlayFindingHome;
	}

	void Start()
	{
		PlayIntro();
	}

	void OnLevelWasLoaded(int level)
	{
		if (level == 0)
			PlayIntro();
	}

	public void PlayIntro() { Play(Song.Intro); }
	public void PlayFirmWalking() { Play(Song.FirmWalking); }
	public void PlayNotReallyLost() { Play(Song.NotReallyLost); }
	public void PlayFindingHome() { Play(Song.FindingHome); }
	public void PlayBackHome() { Play(Song.BackHome); }

	/// <summary>
	/// A song that is already playing goes on rather than starting over.
	/// </summary>
	void Play(Song song)
	{
		CurrentSong = song;
		AudioClip clip = Songs[(int)song];
		if (audio.clip == clip && audio.isPlaying)
			return;

		audio.clip = clip;
		audio.loop = true;
		audio.Play();
	}
}

using UnityEngine;

/// <summary>
/// Plays sound effects on this object's AudioSource.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public static AudioManager Instance { private set; get; }

	void Awake()
	{
		Instance = this;
	}

	public void PlayAudioClip(AudioClip clip, float pitch, float volume)
	{
		audio.pitch = pitch;
		audio.PlayOneShot(clip, volume);
	}
}

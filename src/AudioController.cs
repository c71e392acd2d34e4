using UnityEngine;

/// <summary>
/// The scene's "AudioController": plays the background music on its AudioSource. The "Music"
/// setting (PlayerPrefs, 0 on, 1 off) decides whether it plays.
/// </summary>
public class AudioController : MonoBehaviour
{
	public enum SoundToPlay
	{
		MENU_BACKGROUND,
		MATCH_BACKGROUND
	}

	public SoundToPlay backgroundMusic;

	public void LoadBackgroundMusic(SoundToPlay sound)
	{
		AudioSource source = GetComponent<AudioSource>();
		if (source == null)
		{
			source = gameObject.AddComponent<AudioSource>();
		}
		backgroundMusic = sound;
		source.clip = Resources.Load<AudioClip>(sound == SoundToPlay.MATCH_BACKGROUND ? "Audio/MatchBackground" : "Audio/MenuBackground");
		source.loop = true;
		if (PlayerPrefs.GetInt("Music") == 0)
		{
			source.Play();
		}
		else
		{
			source.Stop();
		}
	}
}

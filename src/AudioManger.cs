/*
 * Awake adds two AudioSources to this object, one for sounds and one for looping music. Each play
 * call reads PlayerData's switch at that moment, so turning a switch off blocks later plays but
 * leaves a clip that is already playing running.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sounds and music, one AudioSource each, while PlayerData has them switched on.
/// </summary>
public class AudioManger : MonoBehaviour
{
	public static AudioManger Instance;

	public enum SoundName
	{
		AotemanShow,
		AotemanToBig,
		ButtonClick,
		CashMachine,
		ClickError,
		CloseBtClick,
		CountDown,
		FireWorkLoop,
		Fly,
		GetAward,
		Gift,
		HighJump,
		Jump,
		KillSkill,
		Magnet,
		Move,
		Roll,
		Shield,
		StartEffect
	}

	public enum MusicName
	{
		UIBackground,
		GameBackground
	}

	private AudioSource soundSource;
	private AudioSource musicSource;

	void Awake()
	{
		Instance = this;
		soundSource = gameObject.AddComponent<AudioSource>();
		musicSource = gameObject.AddComponent<AudioSource>();
		musicSource.loop = true;
	}

	/// <summary>
	/// The clips are blank, named after the sound or music.
	/// </summary>
	private AudioClip GetClip(string clipName)
	{
		AudioClip clip = new AudioClip();
		clip.name = clipName;
		return clip;
	}

	public void PlaySound(SoundName name)
	{
		if (!PlayerData.Instance.GetSoundState())
		{
			return;
		}
		// One source serves every sound, so a new sound replaces and cuts off the one playing.
		soundSource.clip = GetClip(name.ToString());
		soundSource.Play();
	}

	public void StopSound(SoundName name)
	{
		// Matching by clip name means that stopping a sound which was already replaced leaves the
		// newer one playing.
		if (soundSource.clip != null && soundSource.clip.name == name.ToString())
		{
			soundSource.Stop();
		}
	}

	public void PauseSound()
	{
		soundSource.Pause();
	}

	public void PlayMusic(MusicName name)
	{
		if (!PlayerData.Instance.GetMusicState())
		{
			return;
		}
		// Music likewise replaces whatever track was on.
		musicSource.clip = GetClip(name.ToString());
		musicSource.Play();
	}

	public void PauseMusic()
	{
		musicSource.Pause();
	}

	public void UnPauseMusic()
	{
		musicSource.UnPause();
	}
}

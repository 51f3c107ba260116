using UnityEngine;

/// <summary>
/// Plays the clip for a sound id on its own source: game sounds, music and looping sounds.
/// Nothing plays while cat1_setting_sound (music: cat1_setting_music) is 1.
/// </summary>
public class AudioController : MonoBehaviour
{
	public AudioSource gamesound;
	public AudioSource music;
	public AudioSource sound;

	public void PlayGameSound(int id, float volume, bool loop)
	{
		if (CryptoPrefs.GetInt("cat1_setting_sound", 0) == 1) {
			return;
		}
		PlayClip(gamesound, "Sounds/sound_" + id, volume, loop);
	}

	public void PlayMusic(int id, float volume)
	{
		if (CryptoPrefs.GetInt("cat1_setting_music", 0) == 1) {
			return;
		}
		PlayClip(music, "Music/music_" + id, volume, true);
	}

	public void PlaySound(int id, bool loop)
	{
		if (CryptoPrefs.GetInt("cat1_setting_sound", 0) == 1) {
			return;
		}
		PlayClip(sound, "Sounds/sound_" + id, 1f, loop);
	}

	public void SoundStop()
	{
		sound.Stop();
	}

	void PlayClip(AudioSource source, string path, float volume, bool loop)
	{
		source.clip = Resources.Load<AudioClip>(path);
		source.volume = volume;
		source.loop = loop;
		source.Play();
	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VellaDor.Utils;

namespace VellaDor.Zombie
{
	/// <summary>
	/// Plays the game's sounds: one music source that cross-fades, one for the connection jingle,
	/// and a growing set of effect sources. Clips load from Resources/Sounds by their names.
	/// </summary>
	public class SoundEngine : MonoBehaviour, ISoundEngine
	{
		const string SOUND_FOLDER = "Sounds/";

		readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
		readonly List<AudioSource> sfxSources = new List<AudioSource>();
		AudioSource music;
		AudioSource connection;
		float musicVolume = 1f;
		float sfxVolume = 1f;
		bool sfxMuted;
		bool musicMuted;

		void Awake()
		{
			ServiceLocator.Set<ISoundEngine>(this);
			music = gameObject.AddComponent<AudioSource>();
			music.loop = true;
			connection = gameObject.AddComponent<AudioSource>();
		}

		AudioClip Clip(string clipName)
		{
			AudioClip clip;
			if (!clips.TryGetValue(clipName, out clip))
			{
				clip = Resources.Load<AudioClip>(SOUND_FOLDER + clipName);
				clips.Add(clipName, clip);
			}
			return clip;
		}

		public void Add(string clipName)
		{
			Clip(clipName);
		}

		/// <summary>
		/// Plays a clip as the background music.
		/// </summary>
		public void Play(SoundFxName clipName)
		{
			music.clip = Clip(clipName.ToString());
			music.volume = musicMuted ? 0f : musicVolume;
			music.Play();
		}

		public void CrossInMusic(float duration = 2f)
		{
			StartCoroutine(FadeMusic(musicVolume, duration));
		}

		public void CrossOutMusic(float duration = 2f)
		{
			StartCoroutine(FadeMusic(0f, duration));
		}

		// Muted music stays silent while it fades.
		IEnumerator FadeMusic(float to, float duration)
		{
			float from = music.volume;
			for (float t = 0; t < duration; t += Time.unscaledDeltaTime)
			{
				music.volume = musicMuted ? 0f : Mathf.Lerp(from, to, t / duration);
				yield return null;
			}
			music.volume = musicMuted ? 0f : to;
		}

		/// <summary>
		/// Plays the jingle that leads back into the music.
		/// </summary>
		public void PlayConnection(int trackNumber = 0)
		{
			connection.clip = Clip("Connection" + trackNumber);
			connection.volume = sfxVolume;
			connection.Play();
			CrossInMusic();
		}

		public void StopSoundConnection()
		{
			connection.Stop();
		}

		public AudioSource PlaySFX(SoundFxName clipName, bool loop = false, float volume = 1f)
		{
			return PlaySFX(clipName.ToString(), null, loop, volume);
		}

		public AudioSource PlaySFX(SoundFxName clipName, Action callback, bool loop = false, float volume = 1f)
		{
			return PlaySFX(clipName.ToString(), callback, loop, volume);
		}

		public AudioSource PlaySFX(string clipName, bool loop = false, float volume = 1f)
		{
			return PlaySFX(clipName, null, loop, volume);
		}

		/// <summary>
		/// Plays on a free effect source; the callback runs when a clip that does not loop ends.
		/// </summary>
		public AudioSource PlaySFX(string clipName, Action callback, bool loop = false, float volume = 1f)
		{
			AudioSource source = sfxSources.Find(s => !s.isPlaying);
			if (source == null)
			{
				source = gameObject.AddComponent<AudioSource>();
				sfxSources.Add(source);
			}
			source.clip = Clip(clipName);
			source.loop = loop;
			source.volume = sfxMuted ? 0f : volume * sfxVolume;
			source.Play();
			if (callback != null && !loop)
				StartCoroutine(AfterClip(source.clip, callback));
			return source;
		}

		IEnumerator AfterClip(AudioClip clip, Action callback)
		{
			yield return new WaitForSeconds(clip.length);
			callback();
		}

		public void StopSFX(AudioSource source)
		{
			source.Stop();
		}

		public void StopAllSFX()
		{
			foreach (var source in sfxSources)
				source.Stop();
		}

		/// <summary>
		/// Turns the music off, or back on.
		/// </summary>
		public void Mute()
		{
			musicMuted = !musicMuted;
			music.volume = musicMuted ? 0f : musicVolume;
		}

		public bool IsMuteMusic()
		{
			return musicMuted;
		}

		/// <summary>
		/// Turns the effects off, or back on.
		/// </summary>
		public void MuteSFX()
		{
			sfxMuted = !sfxMuted;
			foreach (var source in sfxSources)
				source.volume = sfxMuted ? 0f : sfxVolume;
		}

		public void SetVolume(float volume)
		{
			musicVolume = volume;
			music.volume = musicMuted ? 0f : volume;
		}

		public void SetSFXVolume(float volume)
		{
			sfxVolume = volume;
		}
	}
}

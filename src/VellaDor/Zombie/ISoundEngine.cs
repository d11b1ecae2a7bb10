/*
 * Defines the game's audio surface: music cross-fades that default to 2 seconds, muting and
 * volume, and sound effects chosen by SoundFxName or by string name. Every PlaySFX overload
 * defaults to no loop and volume 1.
 */
using UnityEngine;

namespace VellaDor.Zombie
{
    public interface ISoundEngine
    {
        void CrossInMusic(float duration = 2f);

        void CrossOutMusic(float duration = 2f);

        void Add(string clipName);

        void Play(SoundFxName clipName);

        void PlayConnection(int trackNumber = 0);

        /// <summary>
        /// Returns an AudioSource, and StopSFX accepts one, so keeping it lets a caller stop a
        /// looping effect.
        /// </summary>
        AudioSource PlaySFX(SoundFxName clipName, bool loop = false,float volume = 1f);

        AudioSource PlaySFX(SoundFxName clipName, System.Action callback, bool loop = false, float volume = 1f);

        AudioSource PlaySFX(string clipName, bool loop = false, float volume = 1f);

        AudioSource PlaySFX(string clipName, System.Action callback, bool loop = false, float volume = 1f);

        void StopSFX(AudioSource source);

        void Mute();

        bool IsMuteMusic();

        void MuteSFX();

        void StopAllSFX();

        void SetVolume(float volume);

        void SetSFXVolume(float volume);

        void StopSoundConnection();
    }
}

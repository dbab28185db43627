/*
 * Plays audio clips on a caller's AudioSource, either a random clip from one of four lists or a
 * given clip, falling back to this object's own AudioSource when none is passed.
 */
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.Tools;

public class AudioManager : Singleton<AudioManager>
{
    public List<AudioClip> SpawnSounds;
    public List<AudioClip> DeathSounds;
    public List<AudioClip> IdleSounds;
    public List<AudioClip> AttackSounds;
    public AudioClip bulletProofBreakSound;

    public void PlayRandomSoundFromList(List<AudioClip> sounds, AudioSource source)
    {
        // An empty list plays nothing and leaves the source untouched.
        if (sounds.Count == 0)
        {
            return;
        }
        if (source == null)
        {
            source = GetComponent<AudioSource>();
        }
        // Integer Random.Range excludes its upper bound, so with 3 clips the index is 0, 1 or 2.
        int randomIndex = Random.Range(0, sounds.Count);
        source.clip = sounds[randomIndex];
        source.Play();
    }

    public void PlayRandomSpawnSound(AudioSource source)
    {
        PlayRandomSoundFromList(SpawnSounds, source);
    }
    public void PlayRandomAttackSound(AudioSource source)
    {
        PlayRandomSoundFromList(AttackSounds, source);
    }
    public void PlayRandomDeathSound(AudioSource source = null)
    {
        PlayRandomSoundFromList(DeathSounds, source);
    }
    public void PlayRandomIdleSound(AudioSource source)
    {
        // Skips the idle sound while the source is still playing, so a running clip isn't cut off.
        if (!source.isPlaying)
        {
            PlayRandomSoundFromList(IdleSounds, source);
        }
    }
    public void PlaySound(AudioClip sound, AudioSource source)
    {
        if (source == null)
        {
            source = GetComponent<AudioSource>();
        }
        source.clip = sound;
        source.Play();
    }

}

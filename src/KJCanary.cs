/*
 * Plays clips loaded by name from Resources/Sounds on AudioSources made on first use, each on its
 * own persistent KJCanary object: one for sounds, one for music. Each looped sound adds a new
 * AudioSource to the sound object, so several loops can play at once, while PlayRenderedMusic
 * swaps the clip on its single source.
 */
using UnityEngine;

/// <summary>
/// Plays sounds and music found by name under Resources/Sounds, from a hidden persistent object.
/// </summary>
public static class KJCanary
{
    static AudioSource sound;
    static AudioSource music;

    static AudioSource Source(ref AudioSource source)
    {
        if (!source)
        {
            GameObject g = new GameObject("KJCanary");
            Object.DontDestroyOnLoad(g);
            source = g.AddComponent<AudioSource>();
        }
        return source;
    }

    public static void PlaySoundGameClips(string name, bool loop = false, float volume = 1f)
    {
        AudioClip clip = Resources.Load<AudioClip>("Sounds/" + name);
        if (loop)
        {
            AudioSource source = Source(ref sound).gameObject.AddComponent<AudioSource>();
            source.clip = clip;
            source.loop = true;
            source.volume = volume;
            source.Play();
            return;
        }
        Source(ref sound).PlayOneShot(clip, volume);
    }

    public static void PlayRenderedMusic(string name)
    {
        AudioSource source = Source(ref music);
        source.clip = Resources.Load<AudioClip>("Sounds/" + name);
        source.loop = true;
        source.Play();
    }
}

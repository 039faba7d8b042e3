/*
 * The game's sound manager. One object, kept across scene loads and made on first use, holds a
 * music source and an effects source. Mute states live on the sources, so they last across
 * scenes. A null clip is ignored.
 */
using UnityEngine;

public static class SoundManager
{
    private static AudioSource musicSource;
    private static AudioSource sfxSource;
    private static float bgmVolume = 1f;

    public static bool IsMusicMuted { get { return Music.mute; } }
    public static bool IsSFXMuted { get { return Sfx.mute; } }

    private static AudioSource Music
    {
        get
        {
            Init();
            return musicSource;
        }
    }

    private static AudioSource Sfx
    {
        get
        {
            Init();
            return sfxSource;
        }
    }

    private static void Init()
    {
        if (musicSource != null)
        {
            return;
        }
        GameObject manager = new GameObject("SoundManager");
        Object.DontDestroyOnLoad(manager);
        musicSource = CreateSource("BGM", manager);
        musicSource.loop = true;
        sfxSource = CreateSource("SFX", manager);
    }

    private static AudioSource CreateSource(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go.AddComponent<AudioSource>();
    }

    public static void PlayBGM(AudioClip clip)
    {
        if (clip == null)
        {
            return;
        }
        Music.clip = clip;
        Music.volume = bgmVolume;
        Music.Play();
    }

    public static void StopBGM()
    {
        Music.Stop();
    }

    public static void SetBGMVolume(float volume)
    {
        bgmVolume = volume;
        Music.volume = volume;
    }

    public static void PlaySFX(AudioClip clip, bool randomizePitch = false)
    {
        if (clip == null)
        {
            return;
        }
        Sfx.pitch = randomizePitch ? Random.Range(0.9f, 1.1f) : 1f;
        Sfx.PlayOneShot(clip);
    }

    public static void PlaySFXRandomized(AudioClip clip)
    {
        PlaySFX(clip, true);
    }

    public static void DisableMusicImmediate()
    {
        Music.mute = true;
    }

    public static void EnableMusicImmediate()
    {
        Music.mute = false;
    }

    public static void DisableSoundImmediate()
    {
        Sfx.mute = true;
    }

    public static void EnableSoundImmediate()
    {
        Sfx.mute = false;
    }
}

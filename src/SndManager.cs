/*
 * Plays sounds through named AudioSources that are created on demand on this object. Each name
 * maps to one source, so a new clip played under the same name replaces the one before. Effects
 * are gated by the Sfx flag and the theme by the Music flag, both in PersistenceData's SaveData.
 */
using UnityEngine;
using System.Collections.Generic;

public class SndManager : MonoBehaviourSingleton<SndManager>
{
    public enum THEME_TYPE
    {
        MENU
    }

    public AudioClip Click;
    public AudioClip MenuTheme;

    private Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();

    void Start()
    {
        // Nothing else starts the menu theme; Gameplay's SndManager has no theme clip.
        if (MenuTheme != null)
        {
            PlayTheme(THEME_TYPE.MENU);
        }
    }

    public void playSfx(AudioClip clip, string name, bool loop, float volume, float pitch)
    {
        // The flag is checked only at play time, so turning Sfx off does not stop a sound that is
        // already playing.
        if (PersistenceData.Instance.SaveData.Sfx)
        {
            Play(clip, name, loop, volume, pitch);
        }
    }

    public void PlayClick()
    {
        playSfx(Click, "Click", false, 1f, 1f);
    }

    public void PlayTheme(THEME_TYPE type)
    {
        if (PersistenceData.Instance.SaveData.Music)
        {
            // Plays MenuTheme on the looping "Theme" source; MENU is the enum's only value, and
            // type is not read.
            Play(MenuTheme, "Theme", true, 1f, 1f);
        }
    }

    public void ThemeSilence(THEME_TYPE type)
    {
        // Before any theme has played, this adds an empty "Theme" source and stops it.
        GetSource("Theme").Stop();
    }

    private void Play(AudioClip clip, string sourceName, bool loop, float volume, float pitch)
    {
        AudioSource source = GetSource(sourceName);
        source.clip = clip;
        source.loop = loop;
        source.volume = volume;
        source.pitch = pitch;
        source.Play();
    }

    private AudioSource GetSource(string sourceName)
    {
        AudioSource source;
        // The first request for a name adds and caches an AudioSource, so "Click" and "Theme"
        // become two sources, and Show lists each one while it plays.
        if (!sources.TryGetValue(sourceName, out source))
        {
            source = gameObject.AddComponent<AudioSource>();
            sources[sourceName] = source;
        }
        return source;
    }
}

// Stand-in for the audio toolkit's AudioController (not its code): written from the game's calls.
// Nothing sounds: it keeps what plays, the music and each category's volume. An item's category is
// what the host put in ItemCategories (none otherwise).
using System.Collections.Generic;
using UnityEngine;

public static class AudioController
{
    public static readonly List<AudioObject> Playing = new List<AudioObject>();
    public static readonly Dictionary<string, string> ItemCategories = new Dictionary<string, string>();
    public static readonly Dictionary<string, float> CategoryVolumes = new Dictionary<string, float>();
    public static AudioObject Music;
    public static bool MusicPaused;

    public static AudioObject Play(string audioID)
    {
        return Play(audioID, Vector3.zero);
    }

    /// <summary>
    /// worldPosition is ignored here, and nothing is placed or heard; the toolkit plays the sound
    /// at that point in the world.
    /// </summary>
    public static AudioObject Play(string audioID, Vector3 worldPosition)
    {
        string category;
        ItemCategories.TryGetValue(audioID, out category);
        var audio = new AudioObject(audioID, category);
        Playing.Add(audio);
        return audio;
    }

    public static AudioObject Play(string audioID, Transform parentObj)
    {
        return Play(audioID, parentObj.position);
    }

    public static AudioObject PlayMusic(string audioID)
    {
        if (Music != null)
            Music.Stop(0);
        Music = Play(audioID);
        MusicPaused = false;
        return Music;
    }

    /// <summary>
    /// fadeOut is ignored and only the paused flag is set; the toolkit fades the music out over
    /// that time and then pauses it.
    /// </summary>
    public static void PauseMusic(float fadeOut)
    {
        if (Music != null && Music.IsPlaying)
            MusicPaused = true;
    }

    public static void UnpauseMusic()
    {
        MusicPaused = false;
    }

    public static bool IsMusicPaused()
    {
        return MusicPaused;
    }

    public static void Stop(string audioID)
    {
        foreach (var audio in Playing.FindAll(a => a.AudioID == audioID))
            audio.Stop(0);
    }

    public static void StopCategory(string category)
    {
        foreach (var audio in Playing.FindAll(a => a.Category == category))
            audio.Stop(0);
    }

    public static void SetCategoryVolume(string category, float volume)
    {
        CategoryVolumes[category] = volume;
    }
}

// Stand-in for the audio toolkit's AudioObject (not its code): written from the game's calls.
using UnityEngine;

public class AudioObject
{
    public readonly string AudioID;
    public readonly string Category;
    public readonly Vector3 Position;
    public float FadeOut;

    public AudioObject(string audioID, string category, Vector3 position)
    {
        AudioID = audioID;
        Category = category;
        Position = position;
    }

    public bool IsPlaying
    {
        get { return AudioController.Playing.Contains(this); }
    }

    public void Stop(float fadeOut)
    {
        FadeOut = fadeOut;
        AudioController.Playing.Remove(this);
    }
}

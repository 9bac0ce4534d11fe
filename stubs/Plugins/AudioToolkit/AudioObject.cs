// Stand-in for the audio toolkit's AudioObject (not its code): written from the game's calls.

public class AudioObject
{
    public readonly string AudioID;
    public readonly string Category;

    public AudioObject(string audioID, string category)
    {
        AudioID = audioID;
        Category = category;
    }

    public bool IsPlaying
    {
        get { return AudioController.Playing.Contains(this); }
    }

    public void Stop(float fadeOut)
    {
        AudioController.Playing.Remove(this);
    }
}

// Stand-in for the Reporter log viewer (not its code): written from the game's calls.
// Nothing is drawn: it counts how often it was asked to draw.
using UnityEngine;

public class Reporter : MonoBehaviour
{
    public int DrawCount;

    public void OnGUIDraw()
    {
        DrawCount++;
    }
}

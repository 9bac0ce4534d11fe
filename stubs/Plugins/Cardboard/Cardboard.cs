// Stand-in for the Cardboard VR SDK (not its code): written from the game's calls.
using UnityEngine;

public class Cardboard : MonoBehaviour
{
    private static Cardboard _sdk;

    public bool VRModeEnabled = true;

    public static Cardboard SDK
    {
        get
        {
            if (_sdk == null)
                _sdk = FindObjectOfType<Cardboard>();
            if (_sdk == null)
                _sdk = new GameObject("Cardboard").AddComponent<Cardboard>();
            return _sdk;
        }
    }

    public void Recenter()
    {
    }
}

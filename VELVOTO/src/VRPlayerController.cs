using TorbeDor;
using UnityEngine;

/// <summary>
/// The player in VR scenes walked through doors (InteractableDoor).
/// </summary>
public class VRPlayerController : Singleton<VRPlayerController>
{
    void Awake()
    {
        RegisterSingleton(this);
    }

    /// <summary>
    /// Leaves the scene the way the back button does: gameplay to war room, war room to menu.
    /// </summary>
    public void ExitFromCurrentScene()
    {
        ScreenManager.GoBackSafe();
    }
}

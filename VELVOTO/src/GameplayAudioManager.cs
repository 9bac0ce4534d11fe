/*
 * Gameplay audio that starts the peace music and the ambient sound through the ATManager singleton
 * once an AudioListener exists, and switches music between the action and peace IDs when asked.
 */
using UnityEngine;
using TorbeDor;

public class GameplayAudioManager : ATManager
{
    public string ActionMusicID;
    public string PeaceMusicID;
    public string AmbientSfxID;

    protected override void OnAudioSourceAvailable()
    {
        base.OnAudioSourceAvailable();
        OnStartPeace();

        Singleton<ATManager>.Instance.PlayCustomSound(AmbientSfxID);
    }

    public void OnStartAction()
    {
        AudioController.PlayMusic(ActionMusicID);
    }

    public void OnStartPeace()
    {
        AudioController.PlayMusic(PeaceMusicID);
    }
}

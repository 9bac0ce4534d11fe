/*
 * Plays the main menu music ID through PlayCustomSound, so the SFX setting gates it.
 */
using UnityEngine;
using TorbeDor;

public class MainMenuAudioManager : ATManager
{
    public void PlayIntroSound()
    {
        Singleton<ATManager>.Instance.PlayCustomSound("Music_MainMenu");
    }
}

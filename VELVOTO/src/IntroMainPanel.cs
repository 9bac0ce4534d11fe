/*
 * On Start, plays the intro sound if the current ATManager instance is a MainMenuAudioManager,
 * then requests immersive mode and full screen.
 */
using TorbeDor;
using Prime31;
using UnityEngine;

public class IntroMainPanel : PanelBase
{
    
	private void Start ()
	{
        MainMenuAudioManager mmam = ATManager.Instance as MainMenuAudioManager;
        // The "as" cast gives null for any other manager type, and in that case the sound is
        // skipped.
        if (mmam)
        {
            mmam.PlayIntroSound();
        }
        EtceteraAndroid.enableImmersiveMode(true);
        Screen.fullScreen = true;
    }
}

/*
 * War room audio that, once an AudioListener exists, starts the music loop and, if SFX is enabled,
 * the ambient sound at AmbientPosition. PauseMusic pauses the music and stops the ambient;
 * ResumeMusic unpauses it and restarts the ambient. Both are also in the context menu.
 */
using UnityEngine;
using TorbeDor;

public class WarroomAudioManager : ATManager
{
	public Transform AmbientPosition;

	protected override void OnAudioSourceAvailable()
	{
		base.OnAudioSourceAvailable();
		AudioController.PlayMusic("Music_Warroom_loop");
		// The ambient goes straight to AudioController, so the SFX check is done here.
		if(IsSFXEnabled)
			AudioController.Play("Amb_Warroom", AmbientPosition);
	}

	[ContextMenu("Pause Music")]
	public void PauseMusic()
	{
		AudioController.PauseMusic(0.4f);
		AudioController.Stop("Amb_Warroom");
	}

	[ContextMenu("ResumeMusic")]
	public void ResumeMusic()
	{
		if (AudioController.IsMusicPaused())
		{
			AudioController.UnpauseMusic();
		}
		if(IsSFXEnabled)
			AudioController.Play("Amb_Warroom", AmbientPosition);
	}
}

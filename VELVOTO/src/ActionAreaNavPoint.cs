/*
 * Makes a point the player picks by hovering over it. Starting a hover shows a progress indicator
 * and runs a timed confirmation. Ending the hover hides the indicator and cancels the
 * confirmation. If the hover lasts the full confirmation time, the interaction runs: it moves the
 * player to MovementDestination, optionally turns the fighting positions, hides this point, fires
 * the "Next" transition and plays the beacon sound. Destinations lists further points that are
 * shown or hidden together.
 */
using UnityEngine;
using System.Collections.Generic;
using Navigation.Waypoints;
using TorbeDor;
using System.Collections;

public class ActionAreaNavPoint : BaseInteractableObject
{
	public Transform MovementDestination;
	public Transform FightingPositionsRotation;
	
	public List<ActionAreaNavPoint> Destinations = new List<ActionAreaNavPoint>();

	public override void OnBeginHover()
	{
		InGameUIManager.Instance.ShowTargetProgressIndicator();
		// The routine is started by name so that OnEndHover can stop it by the same string;
		// leaving early means no travel happens.
		StartCoroutine("WaitForConfirmation");
	}

	public override void OnEndHover()
	{
		InGameUIManager.Instance.HideTargetProgressIndicator();
		StopCoroutine("WaitForConfirmation");
	}

	private IEnumerator WaitForConfirmation()
	{
		// Real time is used, so the confirmation keeps its length even when Time.timeScale is
		// changed.
		float targTime = Time.realtimeSinceStartup + Constants.Gameplay.PlayerTravelConfirmationTime;

		while(Time.realtimeSinceStartup < targTime)
		{
			// Progress runs from 0 to 1 over the confirmation time; for example, with 2 s total
			// and 0.5 s left, 1 - 0.5/2 = 0.75.
			float progress = Mathf.Clamp01(1-(targTime-Time.realtimeSinceStartup)/Constants.Gameplay.PlayerTravelConfirmationTime);
			InGameUIManager.Instance.SetProgressValue(progress, Constants.Gameplay.PlayerTravelConfirmationTime);
			yield return null;
		}

		InteractionBehaviour_internal();
	}

	public override void InteractionBehaviour()
	{
		PlayerController.Instance.MoveTo(MovementDestination.position);
		if (FightingPositionsRotation != null)
		{
			PlayerController.Instance.OrientTheFightingPositions(FightingPositionsRotation.rotation);
		}
		// The point is deactivated once used, so it can't be hovered and chosen a second time.
		this.gameObject.SetActive(false);
		GameplayManager.Instance.TriggerTransitionWithName("Next");
		var gameplayAudioManager = ATManager.Instance;

		//Plays the sound for the action area beacon
		if(gameplayAudioManager)
		{
			gameplayAudioManager.PlayBeaconSound();
		}
	}

	public void ActivateChildDestinations()
	{
		foreach (var item in Destinations)
		{
			item.Show ();
		}
	}

	public void HideChildDestinations()
	{
		foreach (var item in Destinations)
		{
			item.Hide ();
		}
	}
}

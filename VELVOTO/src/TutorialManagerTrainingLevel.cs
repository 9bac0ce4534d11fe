/*
 * Drives the training level tutorial. On Awake it shows the first stage and moves global progress
 * from Warroom to BoosterFTUE. It also offers Inspector-callable actions for restarting, leaving
 * to the war room, keeping the super meter filled, stopping the super power and finishing the
 * tutorial.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class TutorialManagerTrainingLevel : TutorialManager {

	private Coroutine _powerMeter; 

	public override void Awake() {
		base.Awake ();
		if (GlobalStep == GlobalSteps.Warroom) {
			NextGlobalStep ();
		}
	}

	public void ActivateVRInput(){
		VRTargetingManager.Instance.ActivateVRInputModule ();
	}

	// This will use the same hard restart code as the gameover screen.
	public void RestartLevel() {
		GameplayManager.Instance.GameOver (FailureReason.RESTART);
	}

	public void ToWarRoom() {
		RiftFade.Instance.FadeOut (0.6f, 0, () => {
			VRTargetingManager.Instance.StopAllInput();
			InGameUIManager.Instance.GameHUDVisible = false;
            ScreenManager.Instance.TriggerTransitionWithName("WarRoom");
		});
	}

	[ContextMenu("Power Meter On")]
	public void PowerMeterStart() {
		// Guarded so only one refill loop runs at a time.
		if (_powerMeter == null) {
			_powerMeter = StartCoroutine (CheckPowerMeter ());
		}
	}

	private IEnumerator CheckPowerMeter() {
		while (true) {
			yield return new WaitForSeconds(1);

			// Once a second, an empty super meter is refilled, so while the loop runs the meter
			// never stays empty for more than about a second.
			if(GameplayManager.Instance.SuperMeterPoints == 0){
				GameplayManager.Instance.FillSuperMeter();
			}
		}
	}

	[ContextMenu("Power Meter Off")]
	public void PowerMeterStop() {
		if (_powerMeter != null) {
			StopCoroutine (_powerMeter);
			_powerMeter = null;
		}
	}

	public void StopSuperPowerOnPlayer() {
		PlayerController.Instance.StopSuperPower(); 
		// The refill loop is stopped as well; otherwise it would refill the meter within a second
		// after the power ends.
		PowerMeterStop();
		PlayerController.Instance.SuperMeterState = ESuperMeterState.Hidden;
	}

	public void ProceedToNextActionArea() {
		TutorialNavPointStateBehaviour instance = GameplayManager.Instance.CurrentGameplayState as TutorialNavPointStateBehaviour;
		// Unity's bool conversion is false for both a failed cast and a destroyed object, so other
		// gameplay states are ignored.
		if (instance) {
            instance.ProceedToNextActionArea();
        }
	}

	// When everything is done, call this on the tutorialmanager after fading out
	public void FinishTutorial() {
        InGameUIManager.Instance.ResetSuperMeter();
        InGameUIManager.Instance.InitializeWarroomUI();

        GameplayManager.Instance.ConsumeSuperMeter();
        VRTargetingManager.Instance.StopInteractibleSearch();

        VRTargetingManager.Instance.ActivateVRInputModule();

        InGameUIManager.Instance.DestroyGameplayUI();
    }
}

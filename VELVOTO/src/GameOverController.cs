/*
 * Sets up the game-over screen from ScreenManager's failure reason. Awake fills in the localized
 * header and body for OVERRUN or OUT_OF_TIME; any other reason leaves the texts unchanged. Start
 * hides the UI for RESTART and retries after one frame. For other reasons it shows the UI and, a
 * frame later, switches to the war room UI and VR input. Both buttons fade out for 0.2 s before
 * changing screens.
 */
using TorbeDor;
using UnityEngine;
using UnityEngine.UI;
using Screens;
using System.Collections;

public class GameOverController : MonoBehaviour
{
	[SerializeField]
	private Text _failureReason;

	[SerializeField]
	private GameObject _UIRoot;
	
	[SerializeField]
	private Text _gameOverHeader;

	[SerializeField]
	private string OverrunHeaderKey;

	[SerializeField]
	private string OverrunBodyKey;

	[SerializeField]
	private string OutOfTimeHeaderKey;

	[SerializeField]
	private string OutOfTimeBodyKey;

	public void Awake()
	{
		FailureReason reason = ScreenManager.Instance.GameplayFailureReason;

		switch(reason)
		{
			case FailureReason.OVERRUN:
				_gameOverHeader.text = Localization.Instance.GetString(OverrunHeaderKey);
				_failureReason.text = Localization.Instance.GetString(OverrunBodyKey);
				break;
			case FailureReason.OUT_OF_TIME:
				_gameOverHeader.text = Localization.Instance.GetString(OutOfTimeHeaderKey);
				_failureReason.text = Localization.Instance.GetString(OutOfTimeBodyKey);
				break;
		}
	}

	IEnumerator Start()
	{
		FailureReason reason = ScreenManager.Instance.GameplayFailureReason;

		if(reason == FailureReason.RESTART)
		{		
			_UIRoot.SetActive(false);
			// The retry waits one frame after the UI is hidden.
			yield return null;
			ScreenManager.Instance.TryAgain();
			InGameUIManager.Instance.InitializeGameplayUI();
		}
		else
		{
			_UIRoot.SetActive(true);
			yield return null;
			InGameUIManager.Instance.InitializeWarroomUI();
			VRTargetingManager.Instance.ActivateVRInputModule();
		}
	}

	public void OnTryAgain()
	{
		// The screen change and UI setup run in the fade's completion callback, only after the
		// fade-out ends.
		RiftFade.Instance.FadeOut(0.2f, 0, ()=>
		{
			ScreenManager.Instance.TryAgain();

			InGameUIManager.Instance.InitializeGameplayUI();
		});
	}

	public void OnReturnToWarRoom()
	{
		RiftFade.Instance.FadeOut(0.2f, 0, ()=>
		{
			ScreenManager.Instance.ReturnToWarRoom();

			InGameUIManager.Instance.InitializeWarroomUI();
		});
	}
}

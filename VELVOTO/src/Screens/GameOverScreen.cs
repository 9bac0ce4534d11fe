/*
 * A game-over screen. Entering loads _levelName without a loading screen unless it is already
 * active, then fades in over 0.5 s; exiting does nothing.
 */
using TorbeDor;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Screens
{
	public class GameOverScreen : BaseGameplayScreen
	{
		[SerializeField]
		private string _levelName;

		protected override void OnGameplayEnter()
		{
			if(SceneManager.GetActiveScene().name != _levelName)
			{
				Utilities.Instance.LoadlevelWithoutLoadingScreen(_levelName, () => DelayedGameplayEnter());
			}
			else
			{
				DelayedGameplayEnter();
			}
		}

		private void DelayedGameplayEnter()
		{
			RiftFade.Instance.FadeIn(0.5f, 0, null);
		}

		protected override void OnGameplayExit()
		{

		}
	}
}

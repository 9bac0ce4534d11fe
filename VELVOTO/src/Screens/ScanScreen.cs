/*
 * Gameplay screen for scanning that, on gameplay enter, loads the scene named by _levelName
 * through the menu loader when it is not already active, then calls DelayedGameplayEnter, directly
 * if it already is.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Screens
{
    public class ScanScreen : BaseGameplayScreen
    {
        [SerializeField]
        string _levelName = "VuforiaScene";

        protected override void OnGameplayEnter()
        {

            if (SceneManager.GetActiveScene().name != _levelName)
            {
                TorbeDor.PersistentSingleton<Utilities>.Instance.LoadMenuLevelAsync(_levelName, () =>
                {
                    DelayedGameplayEnter();
                });
            }
            else
            {
                DelayedGameplayEnter();
            }
        }

        protected override void OnGameplayExit()
        {
           
        }

        void DelayedGameplayEnter()
        {

        }

    }
}

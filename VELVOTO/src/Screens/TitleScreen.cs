/*
 * Title gameplay screen that, on gameplay enter, loads its scene with LoadLevelAsync rather than
 * the menu loader when that scene is not active, then calls DelayedGameplayEnter, directly if it
 * already is.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Screens
{
    public class TitleScreen : BaseGameplayScreen
    {
        [SerializeField]
        string _levelName = "TitleScreen";

        protected override void OnGameplayEnter()
        {

            if (SceneManager.GetActiveScene().name != _levelName)
            {
                TorbeDor.PersistentSingleton<Utilities>.Instance.LoadLevelAsync(_levelName, () =>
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

/*
 * A gameplay screen that runs a level through an Animator state machine. Entering loads _levelName
 * asynchronously unless it is already the active scene. It then enables the Animator under the
 * GameplayContainer, registers with GameplayManager and fires "Next"; exiting disables the
 * animator. The current animator state, set by BaseStateMachineBehaviour, receives travel point
 * updates. RestartGameplayLevel reloads the level through the same path.
 */
using TorbeDor;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Screens
{
    public class DefaultGameplayScreen : BaseGameplayScreen
    {
        [HideInInspector]
        public BaseStateMachineBehaviour CurrentGameplayState;

        [SerializeField] private string _levelName;
        public string NextLevelName;

        /*Info for paused menu transition into the text typography menu*/
        public ECharacterBios UnlockableBIO;
        public bool IsBossLevel;
        
        private Animator _animator;
        private GameObject _gameplayParent;

        protected override void OnGameplayEnter()
        {
            if (SceneManager.GetActiveScene().name != _levelName)
            {
                Utilities.Instance.LoadLevelAsync(_levelName, DelayedGameplayEnter);
            }
            else
            {
                DelayedGameplayEnter();
            }
        }

        private void DelayedGameplayEnter()
        {
            _gameplayParent = GameObject.FindWithTag("GameplayContainer");
			// Passing true lets the search find an Animator on an inactive child.
			_animator = _gameplayParent.GetComponentInChildren<Animator>(true);
			_animator.enabled = true;
            
            // Registration comes before the trigger, so states entered through "Next" find this
            // screen as the current one.
            GameplayManager.Instance.CurrentGameplayScreen = this;
            TriggerTransition("Next");
        }

        protected override void OnGameplayExit()
        {
            _animator.enabled = false;
        }

        public void TriggerTransition(string name)
        {
            // Triggers sent before the level has entered are dropped, because there is no animator
            // yet.
            if (_animator != null)
            {
                _animator.SetTrigger(name);
            }
        }
        
        public string GetCurrentLevelName()
        {
	        return _levelName;
        }
        
        public void HandleTravelPointUpdate(ActionAreaNavPoint travelPoint)
        {
            Debug.Log("HandleTravelPointUpdate");
	        // The cast requires the current state to be a GameplayActionAreaStateController; any
	        // other type throws InvalidCastException.
	        var currentEncounterData = (GameplayActionAreaStateController)CurrentGameplayState;
	        currentEncounterData.HandleTravelPointUpdate(travelPoint);
        }

        public void RestartGameplayLevel()
        {
	        Utilities.Instance.LoadLevelAsync(_levelName, DelayedGameplayEnter);
        }
    }
}

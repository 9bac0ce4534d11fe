/*
 * Starts a level as a gameplay state. On entry it registers itself with the screen. One frame
 * later it places the player at the first travel point, instantiating the character prefab when no
 * object tagged PlayerCharacter exists. It then hides all travel points except the first one's
 * destinations, fades in, prepares targeting, HUD and tonemapping, initializes tokens if present,
 * and resets level stats through GameplayManager. Exiting before that frame cancels the pending
 * setup.
 */
using UnityEngine;
using System.Collections;

using TorbeDor;
using Screens;

public class GameplayIntroState: BaseStateMachineBehaviour
{
    #region private members

    GameplayHelper _gameplayHelper = null;
    TokensHelper _tokensHelper = null;
    ActionAreaNavPoint _currentTravelPoint = null;
    Coroutine _delayedEnterRoutine = null;

    #endregion

    #region public methods
    protected override void OnGamepalyStateEnter()
    {
        // Registering here makes GameplayManager.CurrentGameplayState report this state.
        GameplayManager.Instance.CurrentGameplayScreen.CurrentGameplayState = this;
        _delayedEnterRoutine = StartCoroutine(DelayedEnter());
    }
    

    IEnumerator DelayedEnter()
    {
        yield return null;
        _gameplayHelper         = Constants.Scene.GetHelperInContent<GameplayHelper>();
        if (_gameplayHelper != null)
        {
            // Index 0 is the level's starting travel point.
            ActionAreaNavPoint tp       = _gameplayHelper.GetTravelPointByID(0);
            Vector3 pos                 = tp.MovementDestination.position;
            GameObject playerCharacter  = GameObject.FindGameObjectWithTag("PlayerCharacter");

            if(playerCharacter == null)
            {
                // An unset character falls back to the scene's default. Without a SceneHelper it
                // stays Unknown.
                if(GameplayManager.Instance.GetCurrentCharacter() == Character.Unknown)
                {
                	SceneHelper sceneHelper = Constants.Scene.GetHelperInContent<SceneHelper>();
					if(sceneHelper)
					{
						GameplayManager.Instance.SetCurrentCharacter(sceneHelper.DefaultSceneCharacter);
					}                    
                }
                // currentCharacter searches the character list by enum name. It gives null when
                // nothing matches, which leaves prefab null.
                CharacterData charData = GameplayManager.Instance.currentCharacter;

                GameObject prefab = null;
                if(charData)
                {
                    prefab = charData.characterPrefab;
                }                
                playerCharacter             = (GameObject)GameObject.Instantiate(prefab);
                MaterialControlVolume.AddUnassignedRenderer(playerCharacter.GetComponentInChildren<SkinnedMeshRenderer>());
            }

            // Moves the PlayerController and copies the travel point's local rotation, then
            // reparents the camera to the controller's camera parent.
            PlayerController.Instance.transform.position      = pos;
            PlayerController.Instance.transform.localRotation = tp.gameObject.transform.localRotation;
            PersistentCameraManager.Instance.UpdatedParent(PlayerController.Instance.cameraParent);
            _gameplayHelper.HideAllTravelPoints();
            _currentTravelPoint = tp;
            RiftFade.Instance.FadeIn(0.5f, 0f);
            // The hide-all above means only the starting point's destinations are visible.
            _currentTravelPoint.ActivateChildDestinations();
            VRTargetingManager.Instance.ActivateInteractibleSearch();
            VRTargetingManager.Instance.StopVRInputModule();
            BaseBehaviourSingleton<InGameUIManager>.Instance.GameHUDVisible = true;
            BaseBehaviourSingleton<InGameUIManager>.Instance.GameTime = 0.0f;
            BaseBehaviourSingleton<InGameUIManager>.Instance.InitializeGameplayUI();
            TonemappingManager.Instance.Initialize();
            TonemappingManager.Instance.UpdateLUT();
        }
        else
        {
            Debug.LogError("GameplayHelper can't be NULL");
        }

        // A TokensHelper is optional, and the level runs without it.
        _tokensHelper = Constants.Scene.GetHelperInContent<TokensHelper>();
        if(_tokensHelper!=null)
        {
            _tokensHelper.Initialize();
        }

        ScreenManager.Instance.LevelScreenType = ELevelScreenType.Gameplay;

        // Runs even when GameplayHelper was missing, so level stats are reset in every case.
        GameplayManager.Instance.InitializeLevelStats();
    }


    protected override void OnGamepalyStateExit()
    {
        if(_delayedEnterRoutine != null)
        {
            StopCoroutine(_delayedEnterRoutine);
            _delayedEnterRoutine    = null;
        }
    }

    #endregion
}

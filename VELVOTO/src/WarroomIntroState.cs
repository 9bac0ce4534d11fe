/*
 * Entering the intro state starts a coroutine that waits one frame and then does the setup. It
 * enables the material control volume's animator and fades in over 0.5 seconds. It switches VR
 * targeting to input without interactable search, then initialises the war-room UI, WarroomManager
 * and tonemapping. Exiting stops that coroutine and drops the cached references.
 */
using UnityEngine;
using TorbeDor;
using System.Collections;

public class WarroomIntroState : BaseStateMachineBehaviour
{
    private SceneHelper _sceneHelper;
    private Animator _mcvAnimator;

    private Coroutine _delayedEnterRoutine;

    protected override void OnGamepalyStateEnter()
    {
        _delayedEnterRoutine = StartCoroutine(DelayedEnter());
    }

    public IEnumerator DelayedEnter()
    {
        yield return null;
        
        _sceneHelper = Constants.Scene.GetHelperInContent<SceneHelper>();
        _mcvAnimator = _sceneHelper.MaterialControlVolumeObject.GetComponent<Animator>();
        _mcvAnimator.enabled = true;

        Singleton<RiftFade>.Instance.FadeIn(0.5f, 0f, null);

        Singleton<VRTargetingManager>.Instance.StopInteractibleSearch();
        Singleton<VRTargetingManager>.Instance.ActivateVRInputModule();

        InGameUIManager.Instance.InitializeWarroomUI();
        WarroomManager.Initialize();

        Singleton<TonemappingManager>.Instance.Initialize();
    }

    protected override void OnGamepalyStateExit()
    {
        // Stops the setup if the state is left before the delayed frame has passed.
        StopCoroutine(_delayedEnterRoutine);

        _sceneHelper = null;
        _mcvAnimator = null;
    }
}

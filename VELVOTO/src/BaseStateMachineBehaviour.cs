/*
 * Base for animator states that act as gameplay states. On entering, a state registers itself as
 * the current screen's gameplay state and gets a RoutineRunner from the owner's StateHelper, keyed
 * by the state's full path hash. Subclasses start and stop coroutines through that runner. On
 * exit, the subclass hook runs first, then the runner's object is destroyed, which ends its
 * coroutines, and the state is cleared.
 */
using UnityEngine;
using System.Collections;

using TorbeDor;

public abstract class BaseStateMachineBehaviour : StateMachineBehaviour
{
	private RoutineRunner _executor;
    protected GameObject _owner;
    
    public sealed override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameplayManager.Instance.CurrentGameplayScreen.CurrentGameplayState = this;
        _owner = animator.gameObject;
        StateHelper animHelper = _owner.GetComponent<StateHelper>();   
        _executor = animHelper.GetOrCreateStateWithHashName(stateInfo.fullPathHash, _owner);
        // The hook runs after the runner exists, so subclasses can start coroutines from it.
        OnGamepalyStateEnter();
    }

    public sealed override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The hook runs before the runner is destroyed, so it can still stop its own coroutines.
        OnGamepalyStateExit();
        _owner = null;
        Destroy(_executor.gameObject);
		GameplayManager.Instance.CurrentGameplayScreen.CurrentGameplayState = null;
	}
    
	protected Coroutine StartCoroutine(IEnumerator co)
    {
        return _executor.StartCoroutine(co);
    }
    
	protected void StopCoroutine(Coroutine co)
    {
        _executor.StopCoroutine(co);
    }



	protected abstract void OnGamepalyStateEnter();

	protected abstract void OnGamepalyStateExit();
}

/*
 * State behaviour for a navigation point. On entry it registers itself as the current gameplay
 * state. One frame later it fetches the travel point for ActionAreaID, hides all travel points and
 * activates that point's child destinations. Exit cancels the delayed step if it has not finished.
 */
using System.Collections;
using TorbeDor;
using UnityEngine;

public class NavPointStateBehaviour : BaseStateMachineBehaviour
{
    #region FIELDS
    [SerializeField]
    protected int ActionAreaID;
    protected ActionAreaNavPoint _currentTravelPoint;
    private Coroutine _delayedEnterRoutine;
    #endregion

    #region GETTERS & SETTERS
    #endregion

    protected override void OnGamepalyStateEnter()
    {
        GameplayManager.Instance.CurrentGameplayScreen.CurrentGameplayState = this;
        _delayedEnterRoutine = StartCoroutine(DelayedEnter());
    }

    IEnumerator DelayedEnter()
    {
        // Defers the lookup by one frame; leaving the state within that frame cancels it.
        yield return null;

        GameplayHelper gameplayHelper = Constants.Scene.GetHelperInContent<GameplayHelper>();
        ActionAreaNavPoint tp = gameplayHelper.GetTravelPointByID(ActionAreaID);

        _currentTravelPoint = tp;

        gameplayHelper.HideAllTravelPoints();
        
        // This comes after HideAllTravelPoints so these destinations are not hidden again.
        tp.ActivateChildDestinations();
    }

    protected override void OnGamepalyStateExit()
    {
        if (_delayedEnterRoutine != null)
        {
            StopCoroutine(_delayedEnterRoutine);
            _delayedEnterRoutine = null;
        }
    }
}

/*
 * On entering its state it registers itself as the current gameplay state. After one frame it
 * hides all travel points and stores the one matching ActionAreaID; half a second later it tells
 * the UI the action area started. A separate routine dispatches PlayerWentNavPointEvent after 0.5
 * seconds.
 */
using TorbeDor;
using System.Collections;
using UnityEngine;

public class TutorialNavPointStateBehaviour : BaseStateMachineBehaviour
{
    [SerializeField]
    protected int ActionAreaID;

    private ActionAreaNavPoint _currentTravelPoint;
    private Coroutine _delayedEnterRoutine;

    protected override void OnGamepalyStateEnter()
    {
        Singleton<GameplayManager>.Instance.CurrentGameplayScreen.CurrentGameplayState = this;

        // Only this handle is kept, so exiting can cancel it; AfterBlinkAction still sends its
        // message if the state exits within 0.5 seconds.
        _delayedEnterRoutine = StartCoroutine(DelayedEnter());
        StartCoroutine(AfterBlinkAction());


    }

    IEnumerator DelayedEnter()
    {
        yield return null;

        var gameplayHelper = Constants.Scene.GetHelperInContent<GameplayHelper>();
        var tp = gameplayHelper.GetTravelPointByID(ActionAreaID);

        gameplayHelper.HideAllTravelPoints();

        _currentTravelPoint = tp;

        yield return new WaitForSeconds(0.5f);

        BaseBehaviourSingleton<InGameUIManager>.Instance.NotifyActionAreaStart();
    }

    protected override void OnGamepalyStateExit()
    {
        if (_delayedEnterRoutine != null)
        {
            StopCoroutine(_delayedEnterRoutine);
            _delayedEnterRoutine = null;
        }
    }

    public void ProceedToNextActionArea()
    {
        BaseBehaviourSingleton<InGameUIManager>.Instance.NotifyActionAreaClear();

        // _currentTravelPoint is set only after DelayedEnter's first frame, so this must be called
        // after that.
        _currentTravelPoint.ActivateChildDestinations();
    }

    IEnumerator AfterBlinkAction()
    {
        yield return new WaitForSeconds(0.5f);

        DalvarenMessage.Dispatch<DalvarenMessageEvents.TutorialMessages>(new DalvarenMessageEvents.TutorialMessages.PlayerWentNavPointEvent(ActionAreaID));
    }
}

/*
 * Interactable an enemy shows briefly. Activate fades it in and starts a 3-second timer whose
 * expiry fades it out again. Awake points lookAtComponent at the main camera, and RandomizeParent
 * can move the object onto a random transform under a given root. Interaction stops the timer,
 * starts a time warp, invokes OnInteractionBehaviour and fades the object out.
 */
using UnityEngine;
using TorbeDor;

public class SpecialMeleeEnemyInteractable : InteractableObject {

    #region FIELDS
    [HideInInspector]
    public EnemyBase ownerEnemy;

    public System.Action OnInteractionBehaviour;

    public LookAt lookAtComponent;

    private Animator _animator;
    private Transform[] _parentTransfromsSet;
    private bool _isActive  = false;
    private GameTimer _timer;
    #endregion

    #region GETTERS & SETTERS
    public bool IsActive
    {
        get { return _isActive; }
    }
    #endregion

    #region METHODS
    public void Awake()
    {
        _animator = GetComponent<Animator>();
        // The timer's run-out event is wired to Deactivate, so an activation nobody uses ends by
        // itself.
        _timer = new GameTimer(this);
        _timer.OnTimerRanOut += Deactivate;
        lookAtComponent.target = TorbeDor.Singleton<PersistentCameraManager>.Instance.MainCamera.transform;
        // Sets the confirmation time, which is not declared in this class, to the special-melee
        // value.
        ConfirmationTime = Constants.Gameplay.SpecialMeleeConfirmationTime;
    }

    public void Activate()
    {
        _isActive = true;
        _animator.SetTrigger("FadeIn");
        // After 3 seconds the timer runs out and Deactivate is called.
        _timer.StartTimer(3.0f, true);
    }

    public void Deactivate()
    {
        _isActive = false;
        _animator.SetTrigger("FadeOut");
    }

    public void RandomizeParent(Transform root)
    {
        // The search includes root itself, so the object can end up parented directly to root.
        // The object leaves its parent first, so neither it nor its children are candidates.
        transform.SetParent(null);
        _parentTransfromsSet = root.GetComponentsInChildren<Transform>();

        // The int overload of Random.Range excludes the upper bound, so any found transform, root
        // included, can be picked.
        transform.SetParent(_parentTransfromsSet[Random.Range(0, _parentTransfromsSet.Length)]);
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
    }

    public override void InteractionBehaviour()
    {
        base.InteractionBehaviour();
        _timer.StopTimer();

        // Starts a time warp using the controller's own slow-motion curve.
        BaseBehaviourSingleton<TimeController>.Instance.StartTimeWarp(BaseBehaviourSingleton<TimeController>.Instance.sloMoFactorCurve,-1.0f, 1.0f);

        // The null check lets interaction run with no subscriber.
        if(OnInteractionBehaviour != null)
        {
            OnInteractionBehaviour.Invoke();
        }

        // Clears IsActive and fades out whether or not a subscriber ran.
        Deactivate();
    }
    #endregion
}

/*
 * Runs the tutorial for this scene. On Awake it registers a static instance, hides itself, and
 * enables or disables the character group depending on whether the tutorial is finished. It also
 * sets _pos from the global step. StartTutorial later reactivates the object through that
 * instance. A CharacterChanged message deactivates every beacon, and OnMustShowBoosterFTUE
 * advances the global step and attaches the booster hint to a beacon.
 */
using TorbeDor;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialManagerWarRoom : TutorialManager
{
    private static TutorialManagerWarRoom Instance = null;

    public InteractableGroup[] Beacons;
    public GameObject BoosterFTUE;

    public GameObject LookAroundFTUEVR;
    public GameObject LookAroundFTUEnonVR;

    [SerializeField]
    private InteractableGroup _characterInteractableGroup;

    public override void Awake()
    {
        // Instance must be set here because StartTutorial is static; it refers to the object that
        // awoke most recently.
        Instance = this;
        gameObject.SetActive(false);

        UpdateInteractables();

        if (TutorialManager.GlobalStep == GlobalSteps.Warroom)
        {
            // do nothing
        }
        else if (TutorialManager.GlobalStep == GlobalSteps.BoosterFTUE)
        {
            _pos = 2;
        }
        else
        {
            _pos = -10;
            gameObject.SetActive(false);
        }

        

        // base.Awake runs last, after _pos and the object's active state are set here.
        base.Awake();
    }

    /// <summary>
    /// Because Awake deactivates the object, Start runs only once the object is activated, for
    /// example by StartTutorial, and then shows the VR or non-VR look-around hint.
    /// </summary>
    void Start()
    {
        GameObject ctrl = ScreenManager.Instance.PlayInNonVR ? LookAroundFTUEnonVR : LookAroundFTUEVR;
        ctrl.SetActive(true);
    }

    protected override void UpdateInteractables()
    {
        if (TutorialManager.IsFinished())
            _characterInteractableGroup.EnableAll();
        else
            _characterInteractableGroup.DisableAll();
    }

    public void OnMustShowBoosterFTUE(GameObject beacon)
    {
        NextGlobalStep();

        // SetParent keeps the hint's world position by default, so it does not snap to the beacon.
        BoosterFTUE.transform.SetParent(beacon.transform);
        BoosterFTUE.SetActive(true);
    }

    public static new void StartTutorial()
    {
         Instance.gameObject.SetActive(true);
    }

    public static bool ShouldHideBeacons()
    {
       return TutorialManager.GlobalStep == TutorialManager.GlobalSteps.Warroom;
    }

    void DisableNonTutorialBeacons(DalvarenMessage e)
    {
        if(e is DalvarenMessageEvents.TutorialMessages.CharacterChanged)
        {
            foreach(var beacon in Beacons)
            {
                beacon.gameObject.SetActive(false);
            }
        }
    }

    public override void SubscribeForDalvarenMessages()
    {
        base.SubscribeForDalvarenMessages();
        DalvarenMessage.Subscribe<DalvarenMessageEvents.TutorialMessages.CharacterChanged>(DisableNonTutorialBeacons);
    }

    public override void UnsubscribeFromDalvarenMessages()
    {
        base.UnsubscribeFromDalvarenMessages();
        DalvarenMessage.Unsubscribe<DalvarenMessageEvents.TutorialMessages.CharacterChanged>(DisableNonTutorialBeacons);
    }
}

/*
 * Raises OnCollapse once _disappearTime seconds pass with no item being gazed at.
 * StartGazeCollapseTracking starts this timer, restarting it if one is already running.
 * IncrementGaze cancels the timer, counts one more gazed item, disables the environment's
 * interactables and puts the parent back on the layer it had in Awake. DecrementGaze re-enables
 * those interactables and starts the timer again once the count reaches zero.
 */
using System;
using UnityEngine;
using System.Collections;

public class VRStopGazeCollapseable : MonoBehaviour
{
    public Action OnCollapse;

    [SerializeField] private GameObject _currentInteractableParent;
    [SerializeField] private float _disappearTime = 5f;

    private Coroutine _disappearRoutine = null;
    private int _gazedItemsCount;
    private WarroomEnvironmentHelper _envHelper;
    private int _originalLayer;

    public void StartGazeCollapseTracking()
    {
        if (_disappearRoutine != null)
        {
            StopCoroutine(_disappearRoutine);
        }
        _disappearRoutine = StartCoroutine("DisappearTimer");
    }

    public void IncrementGaze()
    {
         if (_disappearRoutine != null)
        {
            StopCoroutine(_disappearRoutine);
            _disappearRoutine = null;
        }
        _gazedItemsCount++;

        _envHelper.DisableAllInteractables();
        _currentInteractableParent.layer = _originalLayer;
    }

    public void DecrementGaze()
    {
        _gazedItemsCount--;
        // Only releasing the last gazed item restarts the timer. With two items gazed, the first
        // decrement leaves 1 and the second reaches 0 and starts it.
        if (_gazedItemsCount == 0 && _disappearRoutine == null)
        {
            _disappearRoutine = StartCoroutine("DisappearTimer");
        }
        _envHelper.EnableAllInteractables();
    }

    private IEnumerator DisappearTimer()
    {
        yield return new WaitForSeconds(_disappearTime);
        if (OnCollapse != null)
        {
            OnCollapse();
        }
    }

    private void Awake()
    {
        _gazedItemsCount = 0;
        _envHelper = Constants.Scene.GetHelperInContent<WarroomEnvironmentHelper>();
        // Recorded once here, because IncrementGaze restores this layer on every gaze.
        _originalLayer = _currentInteractableParent.layer;
    }
}

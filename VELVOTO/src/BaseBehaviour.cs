using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Subscribes to Dalvaren messages while enabled. Declares no Awake or Start: subclasses bring
/// their own.
/// </summary>
public class BaseBehaviour : MonoBehaviour
{
    public virtual void OnEnable()
    {
        SubscribeForDalvarenMessages();
    }

    public virtual void OnDisable()
    {
        UnsubscribeFromDalvarenMessages();
    }

    public virtual void SubscribeForDalvarenMessages()
    {
    }

    public virtual void UnsubscribeFromDalvarenMessages()
    {
    }

    /// <summary>
    /// Runs the action after delay seconds of scaled time, unless this object is destroyed first.
    /// </summary>
    public void Invoke(Action action, float delay)
    {
        StartCoroutine(InvokeRoutine(action, delay));
    }

    private IEnumerator InvokeRoutine(Action action, float delay)
    {
        yield return new WaitForSeconds(delay);
        action();
    }
}

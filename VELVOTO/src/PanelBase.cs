/*
 * A base panel whose Show and Hide only activate or deactivate its GameObject, and subclasses
 * override them to add animation or locking.
 */
using Elnono;
using UnityEngine;


public class PanelBase : BaseState
{
    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }
}

/*
 * Base for hover-driven interactables. Subclasses supply the hover start and end handlers and call
 * InteractionBehaviour_internal once an interaction is confirmed. By default the confirmed
 * interaction makes the player attack this object.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public abstract class BaseInteractableObject : MonoBehaviour 
{	
	public abstract void OnBeginHover();
	public abstract void OnEndHover();

    /// <summary>
    /// The tutorial message goes out only while a goal listener is active, and it always goes out
    /// before the interaction itself.
    /// </summary>
    protected void InteractionBehaviour_internal()
    {
        if(GoalCollectionListener.ActiveListeners > 0)
        {
            DalvarenMessage.Dispatch<DalvarenMessageEvents.TutorialMessages>(new DalvarenMessageEvents.TutorialMessages.InteractableActivated(this));
        }
        InteractionBehaviour();
    }
    
    public virtual void InteractionBehaviour()
    {
        BaseBehaviourSingleton<PlayerController>.Instance.Attack(this);
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
    }
    
    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }

    public virtual Vector3 ShootingTargetPosition { get { return gameObject.transform.position; } }
}

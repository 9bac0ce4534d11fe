/*
 * Plays a door's destruction through its Animator. DestroyDoor stores an optional callback and
 * fires the Destroy trigger, and OnDoorDestroyed invokes that callback, clears it and turns the
 * door's collider off.
 */
using UnityEngine;

public class BossLevelDoorController : MonoBehaviour {

    public Transform Destination;

    [SerializeField]
    private Animator _animator;

    [SerializeField]
    private Collider _collider;    

    private System.Action _completion;

    public void DestroyDoor(System.Action completion = null)
    {
        _completion = completion;
        _animator.SetTrigger("Destroy");
    }

    private void OnDoorDestroyed()
    {
        if (_completion != null)
        {
            _completion();
        }
        _completion = null;
        _collider.enabled = false;
    }
}

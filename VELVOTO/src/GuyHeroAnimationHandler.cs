using UnityEngine;

////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Animation Event-driven controller to work in sync with CaptainController
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////
public class GuyHeroAnimationHandler : MonoBehaviour
{
    /// <summary>
    /// Each handler below is an animation event target, so method names must match the event names
    /// in the clips.
    /// </summary>
    [SerializeField]
    private CaptainController _captainController;

    ////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Move shield from left hand to right hand
    /// </summary>
    public void HandleShieldFromLeftToRight()
    {
        _captainController.MoveShieldFromLeftHandToRight();
    }

    ////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Spawn thrown shield prefab
    /// </summary>
    public void HandleThrowShield()
    {
        _captainController.ThrowShield_Internal();
    }

    ////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Show shield to prepare to throw
    /// </summary>
    public void PrepareThieldForThrow()
    {
        _captainController.PrepareShieldForThrow_Internal();
    }

    ////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Activate block when shield held up
    /// </summary>
    public void HandleBlockStarted()
    {
        _captainController.BlockStarted_Internal();
    }

    ////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Deactivate block when shield is down
    /// </summary>
    public void HandleBlockEnded()
    {
        _captainController.BlockEnded_Internal();
    }
}

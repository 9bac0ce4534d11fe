/*
 * Base MonoBehaviour for gameplay states, with empty virtual enter and exit hooks that subclasses
 * override.
 */
using UnityEngine;

public class GameplayState : MonoBehaviour
{
    #region GETTERS & SETTERS
    public virtual void OnStateEnter() { }
    public virtual void OnStateExit() { }
    #endregion
}

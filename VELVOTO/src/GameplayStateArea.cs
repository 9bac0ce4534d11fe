/*
 * Abstract GameplayState with a protected constructor, so it is used only through derived types.
 */
using UnityEngine;

public abstract class GameplayStateArea : GameplayState
{
    protected GameplayStateArea() { }
}

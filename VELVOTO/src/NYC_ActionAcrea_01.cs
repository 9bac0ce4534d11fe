/*
 * GameplayState subclass with no fields or overrides of its own.
 */
using TorbeDor;
using UnityEngine;

public class NYC_ActionAcrea_01 : GameplayState
{
    #region FIELDS
    #endregion

}

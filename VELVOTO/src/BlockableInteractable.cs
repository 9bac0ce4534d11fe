/*
 * Declares an interactable that adds no fields or behaviour to InteractableObject.
 */
using TorbeDor;
using UnityEngine;

public class BlockableInteractable : InteractableObject
{
  #region FIELDS
  #endregion

  #region GETTERS & SETTERS
  #endregion

  #region METHODS
  #endregion
}

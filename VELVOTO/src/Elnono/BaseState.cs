using UnityEngine;

namespace Elnono
{
    /// <summary>
    /// Base class for any type of state actor. Point of extension if e.g. we want to add like OnPanelShow event dispatched to all children.
    /// </summary>
    public abstract class BaseState : MonoBehaviour
    {
    }
}

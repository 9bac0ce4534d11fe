using UnityEngine;

namespace SimpleBehaviourTrees
{
    public interface Actor
    {
        /// <summary>
        /// Name of an actor
        /// </summary>
        /// <returns>name of an actor</returns>
        string Name();
    }

    /// <summary>
    /// state of a node
    /// </summary>
    public enum NodeState
    {
        /// <summary>
        /// STATE_TO_BE_STARTED is 0, so a node whose state was never set reads as not started.
        /// </summary>
        STATE_TO_BE_STARTED,
        STATE_WAITING,
        STATE_DISCARDED,
        STATE_EXECUTING,
        STATE_COMPUTE_RESULT,
        STATE_COMPLETED
    };
}

/*
 * Groups nodes with no action of its own: the tree instance runs Execute, which always returns
 * true, then ticks the children in order and returns the last child's result, or the first false
 * one.
 */
using System.Collections.Generic;

namespace SimpleBehaviourTrees
{
	/// <summary>
	/// Runs its children in order; a child that fails ends the sequence.
	/// </summary>
	public class SequencerNode:BehaviourTreeNode {

		private readonly List<BehaviourTreeNode> children;

		public SequencerNode(params BehaviourTreeNode[] children)
		{
			// The params array is copied, so later changes to the caller's array do not alter the
			// sequence.
			this.children = new List<BehaviourTreeNode>(children);
		}

		public override string ExecutionMethodName ()
		{
			return GetType().Name;
		}
		public override ExecutionResult Execute(BehaviourTreeInstance behaviourTreeInstance)
		{
			return new ExecutionResult(true);
		}

	    public override bool IsConditional()
	    {
	        return false;
	    }

	    public override List<BehaviourTreeNode> Children()
	    {
	        return children;
	    }
	}
}

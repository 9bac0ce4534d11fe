/*
 * Leaf node of a behaviour tree that runs a delegate against the tree instance and returns its
 * result unchanged. It has no children, reporting null rather than an empty list, and is never
 * conditional.
 */
using System;
using System.Collections.Generic;

namespace SimpleBehaviourTrees
{
	public class ActionNode:BehaviourTreeNode {
		
		private readonly Func<BehaviourTreeInstance, ExecutionResult> action;
		
		public ActionNode(Func<BehaviourTreeInstance,ExecutionResult> action)
		{
			this.action = action;
		}
		
		public override string ExecutionMethodName ()
		{
			return action.Method.Name;
		}
		public override ExecutionResult Execute(BehaviourTreeInstance behaviourTreeInstance)
		{
			return action(behaviourTreeInstance);
		}

	    public override bool IsConditional()
	    {
	        return false;
	    }

	    public override List<BehaviourTreeNode> Children()
	    {
	        return null;
	    }
	}
}

/*
 * Two-way branch for the behaviour tree. Execute only evaluates the condition. Because
 * IsConditional is true, BehaviourTreeInstance discards the child not chosen and ticks just the
 * other.
 */
using System;
using System.Collections.Generic;

namespace SimpleBehaviourTrees
{
	/// <summary>
	/// If/else node: runs the first child when the condition succeeds, the second when it fails.
	/// </summary>
	public class SelectorNode:BehaviourTreeNode {

		private readonly Func<BehaviourTreeInstance, ExecutionResult> condition;
		private readonly List<BehaviourTreeNode> children;

		public SelectorNode(Func<BehaviourTreeInstance,ExecutionResult> condition, BehaviourTreeNode ifTrue, BehaviourTreeNode ifFalse)
		{
			this.condition = condition;
			// The order is fixed: index 0 runs on true and index 1 on false.
			children = new List<BehaviourTreeNode> { ifTrue, ifFalse };
		}

		public override string ExecutionMethodName ()
		{
			// This is the condition method's own name, for example IsAlive.
			return condition.Method.Name;
		}
		public override ExecutionResult Execute(BehaviourTreeInstance behaviourTreeInstance)
		{
			return condition(behaviourTreeInstance);
		}

	    public override bool IsConditional()
	    {
	        return true;
	    }

	    public override List<BehaviourTreeNode> Children()
	    {
	        return children;
	    }
	}
}

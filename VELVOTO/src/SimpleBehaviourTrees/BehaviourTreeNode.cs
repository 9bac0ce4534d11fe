/*
 * Contract for tree nodes: execute against a tree instance, report conditionality, list children,
 * and name the executed method.
 */
using System;
using System.Collections.Generic;

namespace SimpleBehaviourTrees
{
	[Serializable]
	public abstract class BehaviourTreeNode
	{
		
		public abstract ExecutionResult Execute (BehaviourTreeInstance behaviourTreeInstance);
	    public abstract bool IsConditional();
	    public abstract List<BehaviourTreeNode> Children();
	    public abstract String ExecutionMethodName();

	}
}

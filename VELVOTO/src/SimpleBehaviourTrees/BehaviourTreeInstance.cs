using System;
using System.Collections.Generic;

namespace SimpleBehaviourTrees
{
	/// <summary>
	/// Runs a tree for one actor, one tick per ExecuteBehaviourTree call. A node that starts an
	/// asynchronous step through WaitUntil keeps the tree at that node until CompletedAsync; it is
	/// then executed once more with HasToComplete true. When the root completes, the next tick
	/// starts the tree over, until Completed is set.
	/// </summary>
	public class BehaviourTreeInstance
	{
		public readonly Actor actor;

		/// <summary>
		/// Set to stop the tree; ticks do nothing afterwards.
		/// </summary>
		public bool Completed;

		private readonly BehaviourTreeNode _root;
		private readonly Dictionary<BehaviourTreeNode, NodeState> _nodeStates = new Dictionary<BehaviourTreeNode, NodeState>();
		private BehaviourTreeNode _currentNode;
		private BehaviourTreeNode _waitingNode;

		public BehaviourTreeInstance(BehaviourTreeNode root, Actor actor)
		{
			_root = root;
			this.actor = actor;
		}

		public void ExecuteBehaviourTree()
		{
			if (Completed)
			{
				return;
			}
			if (Tick(_root) != null)
			{
				_nodeStates.Clear();
			}
		}

		/// <summary>
		/// True while the executing node runs for the first time.
		/// </summary>
		public bool HasToStart()
		{
			return StateOf(_currentNode) == NodeState.STATE_TO_BE_STARTED;
		}

		/// <summary>
		/// True when the executing node runs again after its asynchronous step completed.
		/// </summary>
		public bool HasToComplete()
		{
			return StateOf(_currentNode) == NodeState.STATE_COMPUTE_RESULT;
		}

		/// <summary>
		/// Puts the executing node to wait, then starts its asynchronous step.
		/// </summary>
		public void WaitUntil(Action action)
		{
			_waitingNode = _currentNode;
			_nodeStates[_waitingNode] = NodeState.STATE_WAITING;
			action();
		}

		/// <summary>
		/// Ends the wait of the waiting node, if any.
		/// </summary>
		public void CompletedAsync()
		{
			if (_waitingNode != null)
			{
				_nodeStates[_waitingNode] = NodeState.STATE_COMPUTE_RESULT;
				_waitingNode = null;
			}
		}

		private NodeState StateOf(BehaviourTreeNode node)
		{
			NodeState state;
			_nodeStates.TryGetValue(node, out state);
			return state;
		}

		/// <summary>
		/// Returns the node's result once it has completed, or null while it still runs.
		/// </summary>
		private ExecutionResult Tick(BehaviourTreeNode node)
		{
			NodeState state = StateOf(node);
			if (state == NodeState.STATE_COMPLETED)
			{
				// Only a sequencer meets a completed child again, and it went on past it on true.
				return new ExecutionResult(true);
			}
			if (state == NodeState.STATE_WAITING)
			{
				return null;
			}

			List<BehaviourTreeNode> children = node.Children();
			ExecutionResult result = new ExecutionResult(true);
			if (state != NodeState.STATE_EXECUTING)
			{
				_currentNode = node;
				result = node.Execute(this);
				_currentNode = null;
				if (StateOf(node) != state)
				{
					// WaitUntil was called: the node goes on after CompletedAsync.
					return null;
				}
				if (children == null)
				{
					_nodeStates[node] = NodeState.STATE_COMPLETED;
					return result;
				}
				if (node.IsConditional())
				{
					_nodeStates[children[result.BooleanResult ? 1 : 0]] = NodeState.STATE_DISCARDED;
				}
				_nodeStates[node] = NodeState.STATE_EXECUTING;
			}

			for (int i = 0; i < children.Count; i++)
			{
				if (StateOf(children[i]) == NodeState.STATE_DISCARDED)
				{
					continue;
				}
				result = Tick(children[i]);
				if (result == null)
				{
					return null;
				}
				if (node.IsConditional() || (result.Kind == ExecutionResult.KIND_OF_RESULT.BOOLEAN && !result.BooleanResult))
				{
					break;
				}
			}
			_nodeStates[node] = NodeState.STATE_COMPLETED;
			return result;
		}
	}
}

/*
 * A* search from the start node to the goal node held by the PathFinder base. Each step takes the
 * open node that CompareTo ranks lowest, closes it, and relaxes its outgoing edges. A route whose
 * cost would pass _maxPathLength is dropped, and the search stops after _maxPathfindingSteps
 * steps. On reaching the goal, the path is rebuilt by following parent links back to the start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Navigation.Graph;

namespace Navigation.Pathfinding
{
	/// <summary>
	/// A* over the graph's edges, with the straight distance to the goal as the estimate.
	/// </summary>
	[Serializable]
	public class AStarPathFinder : PathFinder
	{
		private bool _inProgress;
		private bool _isValid;

		public override bool InProgress
		{
			get { return _inProgress; }
		}

		public override bool IsValid
		{
			get { return _isValid; }
		}

		public override void Reset()
		{
			base.Reset();
			_inProgress = false;
			_isValid = false;
		}

		/// <summary>
		/// Without a start or goal node, or with no route within the step and length limits, it
		/// returns false and an empty path.
		/// </summary>
		public override bool ComputePath(out Path aPath)
		{
			aPath = new Path();
			_isValid = false;
			if (_startNode == null || _goalNode == null)
			{
				return false;
			}
			_inProgress = true;

			Dictionary<NavigationGraphNode, AStarNode> visited = new Dictionary<NavigationGraphNode, AStarNode>();
			HashSet<NavigationGraphNode> closed = new HashSet<NavigationGraphNode>();
			List<AStarNode> open = new List<AStarNode>();
			AStarNode start = CreateNode(_startNode);
			visited.Add(_startNode, start);
			open.Add(start);

			// The loop also ends when the open list runs dry, meaning the goal can't be reached.
			// In that case _isValid stays false and aPath stays empty.
			for (int step = 0; open.Count > 0 && step < _maxPathfindingSteps; step++)
			{
				AStarNode current = open[0];
				for (int i = 1; i < open.Count; i++)
				{
					if (open[i].CompareTo(current) < 0)
					{
						current = open[i];
					}
				}
				// The goal counts as found only when it is picked from the open list. A costlier
				// route that first reached it can still be replaced before then.
				if (current.graphNode == _goalNode)
				{
					List<NavigationGraphNode> nodes = new List<NavigationGraphNode>();
					for (AStarNode node = current; node != null; node = node.parent)
					{
						// Inserting at the front turns the goal-to-start walk into start-to-goal
						// order.
						nodes.Insert(0, node.graphNode);
					}
					aPath = new Path(nodes);
					_isValid = true;
					break;
				}
				open.Remove(current);
				closed.Add(current.graphNode);

				List<NavigationGraphEdge> edges = current.graphNode._edgesOut;
				for (int i = 0; i < edges.Count; i++)
				{
					NavigationGraphNode to = edges[i].toNode;
					float g = current.G + edges[i].Cost;
					// With _maxPathLength 10, a node at G 8 and an edge costing 3 gives 11, so
					// that edge is skipped.
					if (closed.Contains(to) || g > _maxPathLength)
					{
						continue;
					}
					AStarNode next;
					if (!visited.TryGetValue(to, out next))
					{
						next = CreateNode(to);
						visited.Add(to, next);
						open.Add(next);
					}
					else if (g >= next.G)
					{
						continue;
					}
					next.G = g;
					next.parent = current;
				}
			}

			_inProgress = false;
			return _isValid;
		}

		private AStarNode CreateNode(NavigationGraphNode aNode)
		{
			AStarNode node = new AStarNode(aNode);
			node.position = aNode.LocalPosition;
			// H is fixed when the node is created, as the straight distance to the goal's local
			// position.
			node.H = Vector3.Distance(node.position, _goalNode.LocalPosition);
			return node;
		}
	}
}

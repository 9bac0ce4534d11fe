/*
 * Base of the navigation graphs. It keeps the nodes in the order they were added, stores each
 * directed edge on both of its end nodes, finds the node nearest a position, and supplies the path
 * finder that searches the graph.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Navigation.Pathfinding;

namespace Navigation.Graph
{
	[Serializable]
	public abstract class NavigationGraph
	{
		public string graphName;

		protected List<NavigationGraphNode> _nodes = new List<NavigationGraphNode>();

		public void AddNode(NavigationGraphNode aNode)
		{
			_nodes.Add(aNode);
		}

		public NavigationGraphNode GetNode(int aIndex)
		{
			return _nodes[aIndex];
		}

		public NavigationGraphEdge AddEdge(NavigationGraphNode aFrom, NavigationGraphNode aTo, float aCost)
		{
			NavigationGraphEdge edge = new NavigationGraphEdge(aFrom, aTo, aCost);
			// Each edge is kept on both ends. AStarPathFinder follows only _edgesOut, so an edge
			// added solely to _edgesIn would never be walked.
			aFrom._edgesOut.Add(edge);
			aTo._edgesIn.Add(edge);
			return edge;
		}

		/// <summary>
		/// Returns the node nearest to the position, or null when the graph has none within
		/// aMaxDistance; a distance of 0 or less sets no limit.
		/// </summary>
		public virtual NavigationGraphNode QuantizeToNode(Vector3 aPosition, float aMaxDistance)
		{
			NavigationGraphNode nearest = null;
			float nearestDistance = float.MaxValue;
			for (int i = 0; i < _nodes.Count; i++)
			{
				// The distance is measured to the node's closest point as given by
				// NodeIntersection, not to LocalPosition.
				float distance = Vector3.Distance(aPosition, _nodes[i].NodeIntersection(aPosition));
				// The strict < keeps the earlier node on a tie. With two nodes both at distance 2,
				// the first one added wins.
				if (distance < nearestDistance && (aMaxDistance <= 0f || distance <= aMaxDistance))
				{
					nearest = _nodes[i];
					nearestDistance = distance;
				}
			}
			return nearest;
		}

		public virtual PathFinder CreatePathFinder()
		{
			return new AStarPathFinder();
		}
	}
}

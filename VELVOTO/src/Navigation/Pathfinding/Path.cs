using System.Collections.Generic;
using UnityEngine;
using Navigation.Graph;

namespace Navigation.Pathfinding
{
	/// <summary>
	/// Graph nodes from start to goal; an empty path has no waypoints.
	/// </summary>
	public class Path
	{
		private readonly List<NavigationGraphNode> _nodes;

		public Path()
		{
			_nodes = new List<NavigationGraphNode>();
		}

		public Path(List<NavigationGraphNode> aNodes)
		{
			_nodes = aNodes;
		}

		public int WaypointCount
		{
			get
			{
				return _nodes.Count;
			}
		}

		/// <summary>
		/// Position in the graph's local space.
		/// </summary>
		public Vector3 GetWaypointPosition(int aIndex)
		{
			return _nodes[aIndex].LocalPosition;
		}

		public NavigationGraphNode GetGraphNodeOfWaypoint(int aIndex)
		{
			return _nodes[aIndex];
		}
	}
}

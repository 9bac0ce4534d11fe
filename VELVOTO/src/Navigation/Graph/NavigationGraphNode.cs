using System;
using System.Collections.Generic;
using UnityEngine;

namespace Navigation.Graph
{
	[Serializable]
	public abstract class NavigationGraphNode
	{
		public NavigationGraph graph = null;

		/// <summary>
		/// Edges that end at this node
		/// </summary>
		public List<NavigationGraphEdge> _edgesIn = new List<NavigationGraphEdge>();

		/// <summary>
		/// Edges that start at this node
		/// </summary>
		public List<NavigationGraphEdge> _edgesOut = new List<NavigationGraphEdge>();

		protected NavigationGraphNode(NavigationGraph aGraph)
		{
			graph = aGraph;
		}

		/// <summary>
		/// Point of the node closest to the given position, in the graph's local space.
		/// </summary>
		public abstract Vector3 NodeIntersection(Vector3 aPosition);

		public abstract Vector3 LocalPosition
		{
			get;
		}
	}
}

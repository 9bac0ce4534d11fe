using System;
using UnityEngine;

namespace Navigation.Graph
{
	/// <summary>
	/// Graph of point nodes whose edges cost the distance between their ends.
	/// </summary>
	[Serializable]
	public class VectorPathGraph : NavigationGraph
	{
		public void AddTwoWayEdge(NavigationGraphNode aNodeOne, NavigationGraphNode aNodeTwo)
		{
			float cost = Vector3.Distance(aNodeOne.LocalPosition, aNodeTwo.LocalPosition);
			AddEdge(aNodeOne, aNodeTwo, cost);
			AddEdge(aNodeTwo, aNodeOne, cost);
		}
	}
}

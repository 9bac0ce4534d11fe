using System;
using UnityEngine;

namespace Navigation.Graph
{
	
	[Serializable]
	public class NavigationGraphEdge
	{
		/// <summary>
		/// Start node
		/// </summary>
		public NavigationGraphNode fromNode = null;

		/// <summary>
		/// End node
		/// </summary>
		public NavigationGraphNode toNode = null;

		/// <summary>
		/// Cost of traversing this edge
		/// </summary>
		public float staticCost = 0f;

		/// <summary>
		/// Minimum value the edge cost may take
		/// </summary>
		public float minimumCost = 0.001f;

		/// <summary>
		/// If > 0, overrides static edge cost.
		/// </summary>
		public float overrideCost = -1.0f;
		
		public NavigationGraphEdge(NavigationGraphNode aFrom, NavigationGraphNode aTo, float aCost)
		{
			fromNode = aFrom;
			toNode = aTo;
			// Field initialisers run before this body, so minimumCost is already 0.001 here; a
			// cost of 0 or -5 becomes 0.001.
			staticCost = Mathf.Max(aCost, minimumCost);
		}
		
		/// <summary>
		/// Returns the cost of traversing the edge. All cost calls should be done through this.
		/// </summary>
		/// <returns>The edge cost.</returns>
		public virtual float Cost
		{
			get
			{
				// Only a strictly positive override applies; the default -1, or 0, falls back to
				// staticCost.
				if (overrideCost > 0.0f)
				{
					return overrideCost;
				}
				return staticCost;
			}
		}
	}

}

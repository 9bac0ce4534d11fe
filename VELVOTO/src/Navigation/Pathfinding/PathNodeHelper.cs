using System;
using Navigation.Graph;

namespace Navigation.Pathfinding
{
	/// <summary>
	/// Search data a path finder keeps for one graph node.
	/// </summary>
	public abstract class PathNodeHelper : IComparable<PathNodeHelper>
	{
		public NavigationGraphNode graphNode;

		protected PathNodeHelper(NavigationGraphNode aNode)
		{
			graphNode = aNode;
		}

		public abstract int CompareTo(PathNodeHelper aHelper);
	}
}

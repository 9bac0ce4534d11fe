/*
 * Holds the A* costs for one graph node: G is the accumulated cost and H is the heuristic
 * estimate. F is their sum, CompareTo ranks nodes by ascending F, and parent links allow a path to
 * be walked back.
 */
using UnityEngine;
using Navigation.Graph;

namespace Navigation.Pathfinding
{
	public class AStarNode : PathNodeHelper
	{
		private float _g;
		private float _h;

		public float F
		{
			get
			{
				return _g + _h;
			}
		}

		public float G
		{
			get
			{
				return _g;
			}
			set
			{
				_g= value;
            }
		}

		public float H
		{
			get
			{
				return _h;
			}
			set
			{
				_h = value;
			}
		}

		public AStarNode parent;
		public Vector3 position;
		

		public AStarNode(NavigationGraphNode aNode) : base(aNode)
		{
			position = Vector3.zero;
		}

		public override int CompareTo(PathNodeHelper aHelper)
		{
			// The cast throws if the other helper is not an AStarNode. With this.F = 5 and a.F = 7
			// the result is -1, so this node sorts first. Equal F gives 0.
			AStarNode a = (AStarNode)aHelper;

			int result = 0;
			if (a.F > F)
			{
				return -1;
			}
			else if (a.F < F)
			{
				result = 1;
			}
			return result;
		}
	}
}

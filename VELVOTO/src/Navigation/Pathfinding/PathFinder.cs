using System;
using UnityEngine;
using Navigation.Graph;

namespace Navigation.Pathfinding
{
	[Serializable]
	public abstract class PathFinder
	{
		protected PathFinder()
		{
		}

		/// <summary>
		/// if pathfinding takes more than X steps, it fails
		/// So that we set a constraint to not waste CPU's pathfinding resources
		/// </summary>
		public int _maxPathfindingSteps = int.MaxValue;

		/// <summary>
		/// if pathfinding takes more than X meters, it fails
		/// </summary>
		public float _maxPathLength = float.MaxValue;

		/// <summary>
		/// Auto-property, so it is 0 until set; StartPath passes it when snapping the goal
		/// position.
		/// </summary>
		public float MaxYOffset
		{
            get;
            set;
		}

		public NavigationGraphNode _startNode;
		public NavigationGraphNode _goalNode;
		public NavigationGraph _graph;

		public virtual void StartPath(NavigationGraph aGraph,
		                              Vector3 aStartPosition,
		                              Vector3 aGoalPosition)
		{
			// Clears state from any previous search before the new graph and nodes are set; an
			// overriding Reset also runs here, before those assignments.
			Reset();

			_graph = aGraph;
			_startNode = aGraph.QuantizeToNode (aStartPosition, _maxPathLength);
			_goalNode  = aGraph.QuantizeToNode (aGoalPosition, MaxYOffset);
		}

		public virtual void Reset()
		{
			_graph = null;
			_startNode = null;
			_goalNode = null;
		}

		/// <summary>
		/// Computes the path
		/// </summary>
		/// <returns><c>true</c>, if path is computed, <c>false</c> otherwise.</returns>
		public abstract bool ComputePath(out Path aPath);
		
		/// <summary>
		/// true if path is currently being calculated
		/// </summary>
		public abstract bool InProgress {get;}

		/// <summary>
		/// true if there is a valid path
		/// </summary>
		public abstract bool IsValid {get;}
		
	}
}

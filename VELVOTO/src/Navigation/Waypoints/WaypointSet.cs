/*
 * A scene component that holds waypoints and the links between them, and builds a path graph and
 * path finder from them. Links refer to waypoints by their position in the list. Every change that
 * alters a list drops the cached graph, so ComputePath rebuilds it on next use. Awake builds the
 * first graph and the path finder. Removing a waypoint deletes its links and shifts higher indices
 * down by one. Adding a waypoint takes it out of any earlier set and links it to the previous last
 * waypoint.
 */
using System.Collections.Generic;
using UnityEngine;
using Navigation.Graph;
using Navigation.Pathfinding;

namespace Navigation.Waypoints
{
	public class WaypointSet : MonoBehaviour
	{
		public List<Waypoint> waypoints = new List<Waypoint>();
		
		public List<WaypointConnection> waypointConnections = new List<WaypointConnection>();
		
		private WaypointPathGraph _graph;
		
		private PathFinder pathFinder;
		
		public void AddConnection(int waypointIndexOne, int waypointIndexTwo, bool twoWay = true)
		{
			// Self-links are ignored.
			if(waypointIndexOne == waypointIndexTwo)
			{
				return;
			}
			WaypointConnection waypointConnection = new WaypointConnection(waypointIndexOne, waypointIndexTwo);			
			// Rejects a duplicate in either order, and drops the graph only when the list really
			// changes.
			if(!waypointConnections.Contains(waypointConnection))
			{
				waypointConnections.Add(waypointConnection);
				_graph = null;
			}
		}
		
		public void AddWaypoint(Waypoint waypoint)
		{
			_graph = null;
			
			if(waypoint.waypointSet != null)
			{
				waypoint.waypointSet.RemoveWaypoint(waypoint);
			}
			
			waypoint.waypointSet = this;
			waypoints.Add(waypoint);
			
			// Chains waypoints in the order they are added, so adding a third waypoint links index
			// 1 to index 2.
			if(waypoints.Count > 1)
			{
				AddConnection(waypoints.Count-2, waypoints.Count-1);
			}
		}
		
		public void RemoveWaypoint(Waypoint waypoint)
		{
			RemoveWaypointAt(waypoints.IndexOf(waypoint));
		}
		
		public void RemoveWaypointAt(int waypointIndex)
		{
			// Walks backwards so RemoveAt does not skip entries. For example, removing index 2
			// drops (1,2) and turns (3,4) into (2,3).
			for(int i=waypointConnections.Count-1; i >= 0; i--)
			{
				if(waypointIndex == waypointConnections[i].wpIndexOne || waypointIndex == waypointConnections[i].wpIndexTwo)
				{
					waypointConnections.RemoveAt(i);
				}
				else 
				{
					if(waypointConnections[i].wpIndexOne > waypointIndex)
					{
						waypointConnections[i].wpIndexOne--;
					}
					if(waypointConnections[i].wpIndexTwo > waypointIndex)
					{
						waypointConnections[i].wpIndexTwo--;
					}
				}
			}
			
			_graph = null;
			// Clears the back-reference before the waypoint leaves the list.
			waypoints[waypointIndex].waypointSet = null;
			waypoints.RemoveAt(waypointIndex);
		}
		
		public void RemoveConnection(int waypointIndexOne, int waypointIndexTwo)
		{
			WaypointConnection waypointConnection = new WaypointConnection(waypointIndexOne, waypointIndexTwo);
			
			if(waypointConnections.Contains(waypointConnection))
			{
				// IndexOf uses the same order-free equality, so the stored link is found whichever
				// way round it was added.
				waypointConnections.RemoveAt(waypointConnections.IndexOf(new WaypointConnection(waypointIndexOne, waypointIndexTwo)));
				_graph = null;
			}
		}
		
		public void GenerateWaypointSetGraph()
		{
			_graph = new WaypointPathGraph(this);
			
			_graph.graphName = gameObject.name;
		}
		
		/// <summary>
		/// Relies on Awake having built the path finder; a graph dropped by a change is built again.
		/// </summary>
		public bool ComputePath(Vector3 startPosition, Vector3 endPosition, out Path path)
		{
			if(_graph == null)
			{
				GenerateWaypointSetGraph();
			}
			pathFinder.StartPath(_graph, startPosition, endPosition);
			
			return pathFinder.ComputePath(out path);
		}
		
		public void Awake()
		{
			GenerateWaypointSetGraph();	
			
			pathFinder = _graph.CreatePathFinder();		
		}
	}
}

/*
 * Builds a path graph from a WaypointSet by adding one node per waypoint in list order and then a
 * two-way edge for each connection. A null set, or one with no waypoints, leaves the graph without
 * nodes.
 */
using Navigation.Waypoints;
using System;
using UnityEngine;

namespace Navigation.Graph
{ 
	[System.Serializable]
	public class WaypointPathGraph : VectorPathGraph
	{
		public WaypointPathGraph(Navigation.Waypoints.WaypointSet aWaypointSet)
		{	
			if(aWaypointSet != null)
			{	
				if(aWaypointSet.waypoints.Count == 0)
				{
					return;
				}
				Vector3[] waypointPositions = new Vector3[aWaypointSet.waypoints.Count];
				
				for(int i=0; i < waypointPositions.Length; i++)
				{
					AddNode(new VectorPathNode(this, i, aWaypointSet.waypoints[i].localPosition));
				}
			
				Waypoints.WaypointConnection waypointConnection;
				
				for(int i=0; i < aWaypointSet.waypointConnections.Count; i++)
				{
					waypointConnection = aWaypointSet.waypointConnections[i];
					
					// Connections store waypoint indices, and nodes were added in the same order,
					// so these lookups find the matching nodes.
					AddTwoWayEdge(GetNode(waypointConnection.wpIndexOne), GetNode(waypointConnection.wpIndexTwo));
				}
			}  
		}
	}
}

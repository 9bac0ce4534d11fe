/*
 * Serializable data for one waypoint: its name, the set that owns it, its local position and a
 * range.
 */
using System;
using UnityEngine;
using Navigation.Graph;

namespace Navigation.Waypoints
{
	[Serializable]
	public class Waypoint
	{
		public string waypointName;
		/// <summary>
		/// Set and cleared by WaypointSet when the waypoint is added or removed.
		/// </summary>
		public WaypointSet waypointSet;
		public Vector3 localPosition = Vector3.zero;
		public float range = 0.5f;
	}
}

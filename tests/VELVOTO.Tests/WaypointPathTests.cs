using Navigation.Pathfinding;
using Navigation.Waypoints;
using UnityEngine;
using Xunit;

namespace VELVOTO.Tests
{
	public class WaypointPathTests
	{
		[Fact]
		public void ComputePathFindsShortestRouteAndNoneToUnconnectedWaypoint()
		{
			Engine.Reset();
			var set = new GameObject("Waypoints").AddComponent<WaypointSet>();
			// Added in order, each waypoint is chained to the previous one: A-B-C-D-E-F-G.
			Vector3[] positions =
			{
				new Vector3(0, 0, 0), new Vector3(2, 0, 1), new Vector3(5, 0, 1.5f), new Vector3(8, 0, 1),
				new Vector3(10, 0, 0), new Vector3(50, 0, 50), new Vector3(0, 0, 20)
			};
			foreach (Vector3 position in positions)
			{
				set.AddWaypoint(new Waypoint { localPosition = position });
			}
			// F is left alone; G gives A and E a route of fewer but longer hops.
			set.RemoveConnection(4, 5);
			set.RemoveConnection(5, 6);
			set.AddConnection(0, 6);
			set.AddConnection(6, 4);
			set.GenerateWaypointSetGraph();

			Path path;
			Assert.True(set.ComputePath(new Vector3(0.2f, 0, -0.1f), new Vector3(10.3f, 0, 0.2f), out path));
			Assert.Equal(5, path.WaypointCount);
			for (int i = 0; i < 5; i++)
			{
				Assert.Equal(positions[i], path.GetWaypointPosition(i));
			}

			Assert.False(set.ComputePath(positions[0], positions[5], out path));
			Assert.Equal(0, path.WaypointCount);
		}
	}
}

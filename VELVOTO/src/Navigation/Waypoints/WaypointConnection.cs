/*
 * An undirected link between two waypoints, stored as their indices in the set's list. Equality
 * ignores order, so (2,5) equals (5,2), and List.Contains and IndexOf match a link either way
 * round.
 */
using System;

namespace Navigation.Waypoints
{
	[System.Serializable]
	public class WaypointConnection : IEquatable<WaypointConnection>
	{
		public int wpIndexOne;
		public int wpIndexTwo;
		
		public WaypointConnection(int waypointIndexOne, int waypointIndexTwo)
		{
			wpIndexOne = waypointIndexOne;
			wpIndexTwo = waypointIndexTwo;
		}
		
		public bool Equals(WaypointConnection other)
		{
			// A null connection never equals one that exists.
			if(other == null)
			{
				return false;
			}
			if(wpIndexOne == other.wpIndexOne && wpIndexTwo == other.wpIndexTwo)
			{
				return true;
			}
			if(wpIndexTwo == other.wpIndexOne && wpIndexOne == other.wpIndexTwo)
			{
				return true;
			}
			return false;
		}
	}
}

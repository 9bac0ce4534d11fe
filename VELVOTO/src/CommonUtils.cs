/*
 * Static helpers that build a Rect centred on a point and exchange two variables through
 * references.
 */
using UnityEngine;

public static class CommonUtils 
{
	// Usage: CommonUtils.Swap(ref variable1, ref variable2);

	public static class RectEx
	{
		public static Rect CenteredRect ( Vector2 point, float width, float height)
		{
			// For example, a 4-by-2 rect at (10,10) spans x 8–12 and y 9–11.
			return Rect.MinMaxRect ( point.x - width/2, point.y - height/2, point.x + width/2, point.y + height/2);
		}
	}
	
	public static void Swap<T> (ref T lhs, ref T rhs)
	{
		T temp;
		temp = lhs;
		lhs = rhs;
		rhs = temp;
	}
}

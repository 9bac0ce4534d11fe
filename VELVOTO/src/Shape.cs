/*
 * Base for 2D outlines. Subclasses supply points in local space and whether the outline closes,
 * and the base draws them as gizmos in world space, white always and red when selected.
 */
using UnityEngine;

[ExecuteInEditMode]
public abstract class Shape : MonoBehaviour {

	public abstract Vector2[] points {get;}
	public abstract bool isClosed {get;}

	public abstract void UpdateShape();

	private void DrawGizmo(Color color)
	{
		if (points == null || points.Length == 0) return;
		
		Color tmp = Gizmos.color;
		Gizmos.color = color;
		
		for (var i = 0; i < points.Length - 1; i++)
		{
			Gizmos.DrawLine(transform.TransformPoint(points[i]), transform.TransformPoint(points[i + 1]));
		}
		
		// Closed shapes get an extra segment from the last point back to the first.
		if (isClosed)
		{
			Gizmos.DrawLine(transform.TransformPoint(points[points.Length - 1]), transform.TransformPoint(points[0]));
		}
		
		Gizmos.color = tmp;
	}
	
	public void OnDrawGizmos()
	{
		DrawGizmo(Color.white);
	}
	
	public void OnDrawGizmosSelected()
	{
		DrawGizmo(Color.red);
	}
}

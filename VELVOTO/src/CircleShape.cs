using UnityEngine;


/// <summary>
/// Defines a closed planar 2D circle shape.
/// </summary>
[AddComponentMenu("Blots/CircleShape")]
[ExecuteInEditMode]
public class CircleShape : Shape
{

	#region PublicMembers
	/// <summary> Angle of rotation of the shape (in degrees). </summary>
	[Range(0, 360)]
	public float angle = 0;
	
	/// <summary> Radius of this circle shape. </summary>
	[Range(0.01f, 16)]
	public float radius = 1f;
	/// <summary> Actual circular sector of this circle shape (in degrees). </summary>
	[Range(0, 360)]
	public float sector = 360;
	/// <summary> Precision (number of segments) of this circle shape. </summary>
	[Range(3, 128)]
	public int precision = 32;
	#endregion
	
	/// <summary>
	/// Cached points are built lazily on first read and rebuilt on every UpdateShape.
	/// </summary>
	[SerializeField, HideInInspector] protected Vector2[] _points;
	#region PublicProperties
	/// <summary> List of all points part of the shape. </summary>
	public override Vector2[] points
	{
		get
		{
			if (_points == null) _points = CalculatePoints();
			return _points;
		}
	}
	
	public bool _isClosed = true;
	/// <summary> Is the shape closed. </summary>
	public override bool isClosed { get { return _isClosed; } }
	#endregion
	
	#region UnityCallbacks
	/// <summary>
	/// Runs every frame, also in the editor, and recomputes the points and notifies listeners.
	/// </summary>
	void Update()
	{
		UpdateShape();
	}
	#endregion

	public override void UpdateShape()
	{
		// Calculate the points of this shape
		_points = CalculatePoints();
		// Notify the observers that something have changed in this shape. See "BroadcastMessage" in the Unity Terminology
		BroadcastMessage("OnShapeChanged", this, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Calculates the points of this circle.
	/// </summary>
	/// <returns>Array of the calculated points, being vertices of this circle shape.</returns>
	public Vector2[] CalculatePoints()
	{
		// A closed shape forces a full circle and overrides any sector value.
		if (_isClosed) sector = 360;
		
		var isSector = sector != 360 ? 1 : 0;
		#region Geometry
		// A full circle gets one extra slot so that the last point repeats the first.
		var points = new Vector2[precision + (isSector == 0 ? 1 : 0)];
		for (var i = 0; i < precision; i++)
		{
			// The step spans the sector. For a partial sector, dividing by precision-1 puts the
			// last point on the sector end. For example, precision 4 and sector 90 give steps of
			// 30 degrees.
			var alpha = Utils.AngleToRadians(angle) + ((float)i / (precision - isSector) * (2 * Mathf.PI - Mathf.PI * (360 - sector) / 180));
			var x = radius * Mathf.Cos(alpha);
			var y = radius * Mathf.Sin(alpha);
			points[i].Set(x, y);
		}
		
		/// If it's a closed shape then add the last point as the first one
		if (isSector == 0) points[precision] = points[0].Clone();
		#endregion
		
		return points;
	}
}

using UnityEngine;

/// <summary>
/// Configures a BlotsLineRenderer and feeds it the points of a shape.
/// </summary>
[RequireComponent( typeof(BlotsLineRenderer) )]
[ExecuteInEditMode]
public class DecoSide : MonoBehaviour, IShapeChangeHandler {
	/// <summary>
	/// Default line style: width and U scale 0.2, manual UVs using division 15 of 16, and no shadow
	/// casting or receiving.
	/// </summary>
	public void InitWithDefaults () {

		// cache components
		BlotsLineRenderer blotsLineRenderer = gameObject.GetComponent<BlotsLineRenderer>();
		

		// apply blotsLineRenderer properties
		blotsLineRenderer.width = 0.2f;
		blotsLineRenderer.uScale = 0.2f;
		blotsLineRenderer.manualUV = true;
		blotsLineRenderer.manualUVDivisions = 16;
		blotsLineRenderer.manualUVSelectedDivision = 15;

		// shadows off
		GetComponent<Renderer>().castShadows = false;
		GetComponent<Renderer>().receiveShadows = false;

	}
    // shape change event handler, signature necessary to comply with IShapeChangeHandler protocol (for automatic wiring of notifications)
    public void OnShapeChanged(Shape shape) {
        // cache components
		BlotsLineRenderer blotsLineRenderer = gameObject.GetComponent<BlotsLineRenderer>();

        // Points and the closed flag must be set before ManualUpdate, which rebuilds the line from
        // them.
        blotsLineRenderer.points = shape.points;
        blotsLineRenderer.closed = shape.isClosed;

        blotsLineRenderer.ManualUpdate();
    }
}

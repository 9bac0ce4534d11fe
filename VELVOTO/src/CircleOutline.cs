using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Circle Outline")]
public class CircleOutline:ModifiedShadow {
	/// <summary>
	/// Inspector values are not clamped. The property setters enforce at least 1 circle, 2 first
	/// samples and an increment of 1.
	/// </summary>
	[SerializeField] private int m_circleCount = 2;
	[SerializeField] private int m_firstSample = 4;
	[SerializeField] private int m_sampleIncrement = 2;

	/// <summary>
	/// How many circles should be displayed
	/// </summary>
	public int circleCount {
		get { return this.m_circleCount; }
		set {
			this.m_circleCount = Mathf.Max(value, 1);

			// Marks the vertices dirty so the mesh is rebuilt with the new setting.
			if (this.graphic != null) {
				this.graphic.SetVerticesDirty();
			}
		}
	}
	/// <summary>
	/// How many points should be drawn in the first circle.
	/// </summary>
	public int firstSample {
		get { return this.m_firstSample; }
		set {
			this.m_firstSample = Mathf.Max(value, 2);
			
			if (this.graphic != null) {
				this.graphic.SetVerticesDirty();
			}
		}
	}
	/// <summary>
	/// How much should the sampletCount increase by after each circle is drawn.
	/// </summary>
	public int sampleIncrement {
		get { return this.m_sampleIncrement; }
		set {
			this.m_sampleIncrement = Mathf.Max(value, 1);
			
			if (this.graphic != null) {
				this.graphic.SetVerticesDirty();
			}
		}
	}

    public override void ModifyMesh(VertexHelper vh)
    {
        
    }
}

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Tints vertices by height: the lowest vertex gets bottomColor and the highest gets topColor.
/// Example: with bounds 0 to 100, a vertex at y 25 is coloured a quarter of the way to topColor.
/// </summary>
[AddComponentMenu("UI/Effects/VerticalGradient")]
public class VerticalGradient : BaseMeshEffect
{
    [SerializeField]
    Color32 topColor = Color.white;
        
    [SerializeField]
    Color32 bottomColor = Color.black;      

    Mesh mesh;
    
    public override void ModifyMesh(VertexHelper vh)
    {
        if (mesh == null)
            mesh = new Mesh();
        // The mesh copy, made once and refilled on every rebuild, is only used to read positions;
        // the new colours are written back through vh below.
        vh.FillMesh( mesh );

        int count = mesh.vertexCount;
        if (!IsActive() || count == 0)
            return;

        // modify mesh
        Vector3[] vertices = mesh.vertices;
        Color32[] colors = mesh.colors32;
        
        float bottomY = vertices[0].y;
        float topY = vertices[0].y; 
        
        for (int i = 1; i < count; i++)
        {
            if ( vertices[i].y > topY )
                topY = vertices[i].y;
            
            else if ( vertices[i].y < bottomY )
                bottomY = vertices [i].y;
        }
        
        float uiElementHeight = topY - bottomY;

        for (int i = 0; i < count; i++)
        {
            colors[i] = Color32.Lerp(bottomColor, topColor , 
                                     ( vertices[i].y - bottomY ) / uiElementHeight ); 
        }
            

        // now lets replace the original vertex colors with our new one
        for (int i = 0; i < count; i++)
        {
            UIVertex vertex = new UIVertex();
            vh.PopulateUIVertex(ref vertex, i);        
            vertex.color = colors[i];
            vh.SetUIVertex(vertex, i);
        }
    }
    
}

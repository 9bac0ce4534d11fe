/*
 * A Graphic that clears its mesh, so it draws nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[AddComponentMenu("UI/Helpers/Dalvaren Stupid Image")]
public class StupidImage : Graphic
{
    protected override void OnPopulateMesh(VertexHelper m)
    {
        m.Clear();
    }
}

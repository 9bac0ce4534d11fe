/*
 * A base shadow that appends a copy of each vertex from start to end onto the list, then turns the
 * originals into an offset, tinted shadow.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

public class ModifiedShadow : Shadow
{
	public ModifiedShadow()
	{}

	protected void ApplyShadow(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
	{
		UIVertex vt;
		
		var neededCpacity = verts.Count + end - start;
		if (verts.Capacity < neededCpacity)
			verts.Capacity = neededCpacity;
		
		for (int i = start; i < end; ++i)
		{
			vt = verts[i];
			verts.Add(vt);
			
			Vector3 v = vt.position;
			v.x += x;
			v.y += y;
			vt.position = v;
			var newColor = color;
			// With graphic alpha on, a colour alpha of 128 on a vertex alpha of 255 gives 128, and
			// on a vertex alpha of 128 gives 64.
			if (useGraphicAlpha)
				newColor.a = (byte)((newColor.a * verts[i].color.a) / 255);
			vt.color = newColor;
			verts[i] = vt;
		}
	}
}

/*
 * A concrete subclass of CylinderTargetAbstractBehaviour that adds nothing, so Unity can attach it
 * as a component.
 */
using UnityEngine;


namespace Vuforia
{

	public class CylinderTargetBehaviour : CylinderTargetAbstractBehaviour
	{
	}

}

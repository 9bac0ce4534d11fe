/*
 * A navigation graph node that holds a fixed position and the index it was created with.
 * NodeIntersection ignores the query position and returns that stored position, the same value
 * LocalPosition gives.
 */
using UnityEngine;

namespace Navigation.Graph
{
	[System.Serializable]
	public class VectorPathNode: NavigationGraphNode
	{
		/// <summary>
		/// Stays -1 only if the node is never built through the constructor.
		/// </summary>
		public int index = -1;
		public Vector3 localPosition = Vector3.zero;
		
        public VectorPathNode(VectorPathGraph aGraph, int index, Vector3 pos): base(aGraph)
        {
            this.index = index;
            localPosition = pos;
        }
        
        public override Vector3 NodeIntersection(Vector3 aPosition) 
        {
            return localPosition;
        }

        public override Vector3 LocalPosition
        {
        	get { return localPosition; }
        }
	}
}

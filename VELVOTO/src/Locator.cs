using UnityEngine;

/// <summary>
/// Holds only a size and a colour; the class has no behaviour of its own.
/// </summary>
public class Locator : MonoBehaviour
{
    public float	size=0.5f; 		//the size of the circle
    public Color 	color=Color.yellow;	//the color of the cirlce
}

/*
 * Each time the object is enabled, unpauses and plays the MobileMovieTexture on the same
 * GameObject.
 */
using UnityEngine;

public class MMTOnEnable : MonoBehaviour
{
	void OnEnable()
	{
		MMT.MobileMovieTexture mmt = GetComponent<MMT.MobileMovieTexture>();
		mmt.Pause = false;
		mmt.Play();
	}
}

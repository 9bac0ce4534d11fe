/*
 * A lamp that flickers when a projectile hits it. halo switches Halo on and Mask off together, or
 * the reverse. Disturbance flips it ten times at gaps of 0.2–0.8 s, pauses 0.1–2.6 s, then flips 1
 * to 9 more times quickly, since the int range excludes 10. It always ends with the halo on.
 */
using UnityEngine;

public class DisturbedLamp : MonoBehaviour, ProjectileImpactable
{
	public GameObject Halo;
	public GameObject Mask;

	void Awake()
	{
		halo = true;
	}

	public void ProjectileImpact()
	{
		StartCoroutine(Disturbance());
	}

	bool halo
	{
		get { return Halo.activeInHierarchy; }
		set
		{
			Halo.SetActive(value);
			Mask.SetActive(!value);
		}
	}

	System.Collections.IEnumerator Disturbance()
	{
		for(int i = 0; i < 10; i += 1)
		{
			yield return new WaitForSeconds(Random.Range(0.2f, 0.8f));
			halo = !halo;
		}

		yield return new WaitForSeconds(Random.Range(0.1f, 2.6f));

		int extraToggles = Random.Range(1, 10);
		for(int i = 0; i < extraToggles; i += 1)
		{
			yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
			halo = !halo;
		}

		halo = true;
	}
}

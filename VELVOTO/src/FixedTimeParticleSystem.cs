/*
 * Steps a particle system by hand in each fixed update while playing; enabling the object restarts
 * it from time zero.
 */
using UnityEngine;

public class FixedTimeParticleSystem : MonoBehaviour
{
	private ParticleSystem ps;
	private bool playing;

	void Awake()
	{
		ps = GetComponent<ParticleSystem> ();
		ps.Stop ();
	}

	public void OnEnable()
	{
		Restart ();
	}

	public void Restart()
	{
		ps.Simulate (0, true, true);
		playing = true;
	}

	public void Stop()
	{
		playing = false;
	}

	void FixedUpdate()
	{
		if (playing) 
		{
			// With fixedDeltaTime 0.02 and timeScale 0.5, each step simulates 0.04 seconds.
			ps.Simulate (Time.fixedDeltaTime / Time.timeScale, true, false);
		}
	}
}

/*
 * Holds the shield sound clips and registers itself as the singleton on Awake.
 */
using UnityEngine;
using TorbeDor;

public class SoundEffectsManager : Singleton<SoundEffectsManager>
{
	public AudioClip ShieldThrow;
	public AudioClip ShieldBack;
	public AudioClip ShieldCapture;

	void Awake(){
		RegisterSingleton (this);
	}
}

/*
 * Per-area tuning for an action area nav point: the three arrays default to three entries each,
 * alongside the waves that make up the area.
 */
using UnityEngine;
using TorbeDor;
using Navigation.Waypoints;

public class ActionArea : ActionAreaNavPoint
{
	public float[] TimeForClearingActionArea = new float[] { 90.0f, 60.0f, 30.0f };

	public float[] DelayBetweenWaves = new float[]{2.0f, 1.74f, 1.56f};

	public float[] SpawnTimeMultiplier = new float[] { 1.0f, 1.15f, 1.33f };

	public WaveInformation[] Waves;
	
	[HideInInspector]
	public int MaxEnemiesInSceneAtOnce = 6;


	public bool ValidateData()
	{
		return true;
	}
}

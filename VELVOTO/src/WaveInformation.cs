/*
 * Serializable data for one wave: a label plus arrays of spawn transforms, waypoint sets, enemy
 * prefabs, shooting positions, times and EnemyLUT entries.
 */
using UnityEngine;
using Navigation.Waypoints;

[System.Serializable]
public class WaveInformation
{
	public string WaveLabel;

	public Transform[] _spawnTransforms;

	public WaypointSet[] _waypointSets;

	public GameObject[] _enemyPrefabs;

	public ShootingPosition[] _shootingPositions;

	public float[] _time;
	
	public EnemyLUT[] _lut;
}

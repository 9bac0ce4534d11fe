/*
 * Holds scene transforms for boss jump-back positions and a single retreat point.
 */
using UnityEngine;
using Navigation.Waypoints;

public class BossFightNavigationHelperBase : MonoBehaviour
{
    public Transform[] jumpBackPositions;
    public Transform retreatPosition;
}

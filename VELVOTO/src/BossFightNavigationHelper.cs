/*
 * Adds barrel spawners to the base helper's jump-back and retreat transforms.
 */
using Navigation.Waypoints;

public class BossFightNavigationHelper : BossFightNavigationHelperBase
{
    public ObjectSpawner[] barrelSpawners;
}

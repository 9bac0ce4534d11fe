/*
 * Extends BossFightNavigationHelperBase with one public array of ranged-position transforms.
 */
using UnityEngine;

public class SpaceManHeroGuyBossNavigationHelper : BossFightNavigationHelperBase {

	public Transform[] rangedPositions;
}

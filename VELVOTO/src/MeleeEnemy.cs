/*
 * Caches MeleeCombatBehaviours for subclasses before base setup; its own behaviour tree is null.
 */
using SimpleBehaviourTrees;

public class MeleeEnemy : EnemyBase
{
	protected MeleeCombatBehaviours _mCB;

	public override void Awake()
	{
		_mCB = GetComponent<MeleeCombatBehaviours>();
		base.Awake();
	}

	protected override BehaviourTreeInstance CreateBehaviour()
	{
		return null;
	}
}

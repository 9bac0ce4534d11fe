/*
 * Adds end-of-punch, intro and taunt triggers to the henchman animator, hashing their names once
 * in Awake.
 */
using UnityEngine;

public class LargeHenchmenAnimationController : HenchmenAnimationController
{
	int _attackFinishId;
	int _intro;
	int _taunt;

	public void FinishAttack()
	{
		_animator.SetTrigger(_attackFinishId);
	}

	public override void FistsPunch()
	{
		base.FistsPunch();

		// Clearing EndPunch after a new punch starts keeps an earlier, unconsumed FinishAttack
		// from ending it early.
		_animator.ResetTrigger(_attackFinishId);
	}

	public void Intro()
	{
		_animator.SetTrigger(_intro);
	}

	public void PerformTaunt()
	{
		_animator.SetTrigger(_taunt);
	}

	protected override void Awake()
	{
		base.Awake();

		_attackFinishId = Animator.StringToHash("EndPunch");
		_intro          = Animator.StringToHash("Intro");
		_taunt          = Animator.StringToHash("Taunt");
	}
}

using SimpleBehaviourTrees;
using System;
using UnityEngine;

public class BossanovaEnemy : BossEnemy
{
    protected BossanovaRangedCombatBehaviours _bRCB;
    protected BossanovaMovementBehaviours _bMB;
    private Action _doorDestroyCallback;

    public void SetDestroyDoorCallback(Action callback)
    {
        _doorDestroyCallback = callback;
    }

    /// <summary>
    /// Before the final phase the whole tree is wrapped in an alive check, and the fallback branch
    /// makes the boss flee and be destroyed. The final-phase tree has no such branch.
    /// </summary>
    protected override BehaviourTreeInstance CreateBehaviour()
    {
        // Sequences are built first, so the behaviour components must already be fetched in Awake
        // before the tree is created.
        BehaviourTreeNode[] barrelMeleeAttackSequence =
        {
            new ActionNode(_bRCB.SelectFirstAvailibleBarrel),
            new ActionNode(_bRCB.Aim),
            new ActionNode(_bRCB.Throw)
        };

        BehaviourTreeNode[] meleeStageSwitchSequence =
        {
            new ActionNode(SwitchCombatStage),
            new ActionNode(_bMB.JumpBack)
        };

        BehaviourTreeNode[] bossFleeSequence =
        {
            new ActionNode(_bMB.JumpToClosestRetreatPosition),
            new ActionNode(_bRCB.Aim),
            new ActionNode(_bMB.PerformTaunt),
            new ActionNode(_bMB.RunToFleePositionAndDestroy)
        };

        BehaviourTreeNode[] finalPhaseTauntSequence =
        {
            new ActionNode(_bRCB.Aim),
            new ActionNode(_bMB.PerformTaunt),
            new ActionNode(_bMB.RunToFleePositionAndDestroy)
        };

        // In a selector, the condition picks the first child when it succeeds and the second child
        // when it fails.
        BehaviourTreeNode n;

        if (!IsInFinalPhase)
        {
            n =
                new SelectorNode(_bRCB.IsAlive, // Si esta vivo...
                    new SelectorNode(_mCB.IsRecoveringAfterDamage, // ...y esta recibiendo un enforced cooldown...
                        new ActionNode((instance) => new ExecutionResult(true)), // ...pues que no pase nada (a esperar toca).     
                        new SelectorNode(IsInMeleeStage, // Si no esta recibiendo un enforced cooldown y esta en modo melee... 
                            new SelectorNode(_bMB.IsInMeleeAttackPosition, // ...y esta en una posición Melee (por defecto siempre lo esta)...
                                new SelectorNode(HasReachedMeleeCyclesLimit, // ...y aun no ha hecho todos los mini ataques Melee...
                                    new SequencerNode(meleeStageSwitchSequence),
                                    new SelectorNode(_mCB.IsPlayerInAim, // Si no ha terminado los mini ataques Melee, y el jugador esta en punteria...
                                        new ActionNode(_mCB.BossSlomoMeleeCombat), // ...ejecutamos un ataque Melee más rapido (Ataque de verdad).
                                        new ActionNode(_mCB.Aim))), // Si no ha terminado los mini ataques Melee, y el jugador NO esta en punteria...
                                new ActionNode(_bMB.RunToArbitraryMeleePosition)),
                            new SelectorNode(_bMB.IsInFrontOfBarrels, // Si esta en modo ranged, y esta delante de los barriles...
                                new SelectorNode(_bRCB.AreBarrelsStillAvailible, // ...y aun quedan barriles...
                                    new SequencerNode(barrelMeleeAttackSequence), // ...atacamos con el primero de los barriles disponibles.  
                                    new ActionNode(SwitchCombatStage)), // ...y si se agotaron los barriles, volvemos a modo melee.                             
                                new SelectorNode(_bMB.HasBarrelGroupSelected,
                                    new ActionNode(_bMB.RunToSelectBarrelGroup), // Si tiene ya un grupo de barriles seleccionados, va hasta el
                                    new ActionNode(_bMB.GetRandomAvailibleBarrelGroup))))
                                                                              // Si no esta recibiendo un enforced cooldown y esta en modo ranged, no esta en frente de los barriles y le quedan barriles...
                                                                              // ...pero todavia no ha seleccionado un barril para ir.
                        ), new SelectorNode(_bMB.IsInMeleeAttackPosition, // Si no esta dentro de ninguna de las ranuras previas, y esta Spawneado...
                            new SequencerNode(bossFleeSequence), // ...le hace la animacion de taunt y corre hasta la puerta (da igual que estado sea).
                            new SequencerNode(finalPhaseTauntSequence)));
        }
        else
        {
            n =
                new SelectorNode(_mCB.IsRecoveringAfterDamage, // Si esta recibiendo un enforced cooldown...     
                new ActionNode((instance) => new ExecutionResult(true)), // ...pues que no pase nada (a esperar toca). 
                new SelectorNode(IsInMeleeStage, // Si no esta recibiendo un enforced cooldown y esta en modo melee... 
                    new SelectorNode(_bMB.IsInMeleeAttackPosition, // ...y esta en una posición Melee (por defecto siempre lo esta)...
                        new SelectorNode(HasReachedMeleeCyclesLimit, // ...y aun no ha hecho todos los mini ataques Melee...
                            new SequencerNode(meleeStageSwitchSequence),
                            new SelectorNode(_mCB.IsPlayerInAim, // Si no ha terminado los mini ataques Melee, y el jugador esta en punteria...
                                new ActionNode(_mCB.BossSlomoMeleeCombat), // ...ejecutamos un ataque Melee más rapido (Ataque de verdad).
                                new ActionNode(_mCB.Aim))), // Si no ha terminado los mini ataques Melee, y el jugador NO esta en punteria...
                        new ActionNode(_bMB.RunToArbitraryMeleePosition)),
                    new SelectorNode(_bMB.IsInFrontOfBarrels, // Si esta en modo ranged, y esta delante de los barriles...
                        new SelectorNode(_bRCB.AreBarrelsStillAvailible, // ...y aun quedan barriles...
                            new SequencerNode(barrelMeleeAttackSequence), // ...atacamos con el primero de los barriles disponibles.  
                            new ActionNode(SwitchCombatStage)), // ...y si se agotaron los barriles, volvemos a modo melee.                             
                        new SelectorNode(_bMB.HasBarrelGroupSelected,
                            new ActionNode(_bMB.RunToSelectBarrelGroup), // Si tiene ya un grupo de barriles seleccionados, va hasta el
                            new ActionNode(_bMB.GetRandomAvailibleBarrelGroup)))));
            // Si no esta recibiendo un enforced cooldown y esta en modo ranged, no esta en frente de los barriles y le quedan barriles... 
        }

        return new BehaviourTreeInstance(n, this);
    }

    public override void Awake()
    {
        _bRCB = GetComponent<BossanovaRangedCombatBehaviours>();
        _bMB = GetComponent<BossanovaMovementBehaviours>();

        // These overrides must come before base.Awake so that base setup sees the boss's own
        // values.
        _bMB.tauntWaitDuration = Constants.Animations.BossanovaTauntAnimationDurtaion;
        _bossIntroWaitTime = Constants.Animations.BossanovaIntroDuration;
        // The last health entry belongs to the final phase, so adding a phase means adding one
        // health value.
        _bossFinalPhase = Constants.Gameplay.BossanovaHealth.Length - 1;
        base.Awake();
        // Health is set after base.Awake so that the phase value from the health table is the one
        // that stays.
        healthPoints = Constants.Gameplay.BossanovaHealth[(int)bossPhase];
    }

    public void OnDestroyDoor()
    {
        if (_doorDestroyCallback != null)
        {
            _doorDestroyCallback();
        }
        // Cleared after the call, so the door callback runs at most once per registration.
        _doorDestroyCallback = null;
    }
}

/*
 * Message carrying the GameObject of an enemy that performs a melee attack.
 */
using UnityEngine;

namespace DalvarenMessageEvents
{
    public class EnemyMeleeAttackEvent : DalvarenMessage
    {
        public GameObject enemyGameObject;

        public EnemyMeleeAttackEvent( GameObject enemyGO )
        {
            enemyGameObject = enemyGO;
        }
    }
}

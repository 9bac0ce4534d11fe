/*
 * Groups tutorial messages under one abstract DalvarenMessage subtype, so a handler can accept any
 * tutorial message. Each nested class carries only the data its event needs, from a reference to
 * the object involved to a navigation point ID, or nothing at all.
 */
using UnityEngine;

namespace DalvarenMessageEvents
{
    public abstract class TutorialMessages : DalvarenMessage
    {
        public class InteractableActivated : TutorialMessages
        {
            public BaseInteractableObject Interactable;

            public InteractableActivated(BaseInteractableObject interactable) : base()
            {
                Interactable = interactable;
            }
        }

        public class EnemyDyingEvent : TutorialMessages
        {
            public EnemyBase Enemy;

            public EnemyDyingEvent(EnemyBase enemy) : base()
            {
                Enemy = enemy;
            }
        }

        public class PlayerWentNavPointEvent : TutorialMessages
        {
            public int NavPointID;
            public PlayerWentNavPointEvent(int navID) : base()
            {
                NavPointID = navID;
            }
        }

        public class GameObjectEnabled : TutorialMessages
        {
            public GameObject Target;

            public GameObjectEnabled(GameObject target) : base()
            {
                Target = target;
            }
        }

        /// <summary>
        /// Carries no data; the message type itself is the signal.
        /// </summary>
        public class CharacterChanged : TutorialMessages
        {
            public CharacterChanged() : base()
            {
                // nothing
            }
        }
    }
}

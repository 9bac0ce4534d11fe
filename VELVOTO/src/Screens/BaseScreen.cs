/*
 * Animator state behaviour that turns state enter and exit into screen callbacks. Entry first
 * registers this behaviour as the screen manager's current screen and stores the animator's
 * GameObject in _screenOwner, then calls OnScreenEnter; both overrides are sealed so subclasses
 * cannot skip this.
 */
using UnityEngine;
using TorbeDor;

namespace Screens
{
    public abstract class BaseScreen : StateMachineBehaviour
    {
        protected GameObject _screenOwner;

        abstract public void OnScreenEnter();

        abstract public void OnScreenExit();

        public sealed override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            PersistentSingleton<ScreenManager>.Instance.CurrentScreen = this;
            _screenOwner = animator.gameObject;

            OnScreenEnter();
        }

        public sealed override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            OnScreenExit();
        }
    }
}

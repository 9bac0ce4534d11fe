/*
 * Base for screens built from a group of UI panels. On screen enter it loads the configured scene
 * asynchronously if it is not the active one, then in OnDelayedInit gets the panel group, lets the
 * subclass fetch its panels, shows the group, subscribes events and runs subclass entry code. Exit
 * runs the reverse: leave hook, hide the group, unsubscribe, subclass exit code. Subclasses must
 * keep SetupEvents(true) and SetupEvents(false) symmetric.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TorbeDor;

namespace Screens
{
    public abstract class BaseUIScreen : BaseScreen 
    {
        [SerializeField]
        protected GameObject _panelGroupPrefab;

        [SerializeField]
        protected string _levelName;

        protected GameObject _panelGroup;
        protected ScreenHelper _screenHelper;

        /// <summary>
        /// Searched by tag on every access, so it reflects the currently loaded scene; it is null
        /// when no object has the tag.
        /// </summary>
        protected GameObject GetPanelsContainer { get { return GameObject.FindWithTag("PanelsContainer"); } }

        abstract protected void SetupEvents(bool bEnter);

        abstract protected void SetupPanels();
        abstract protected void OnScreenEnter_Internal();
        abstract protected void OnScreenExit_Internal();

        virtual protected void SetPanelGroupVisibility(bool visible)
        {
            if (_panelGroup != null)
            {
                _panelGroup.SetActive(visible);
            }
        }

        public sealed override void OnScreenEnter()
        {
            if (SceneManager.GetActiveScene().name != _levelName)
            {
                Utilities.Instance.LoadMenuLevelAsync(_levelName, () =>
                {
                    OnDelayedInit();
                });
            }
            else
            {
                OnDelayedInit();
            }
        }

        public sealed override void OnScreenExit()
        {
            DoBeforeLeave();
            SetPanelGroupVisibility(false);
            SetupEvents(false);
            OnScreenExit_Internal();
        }

        protected void OnDelayedInit()
        {
            // _screenOwner was set in BaseScreen.OnStateEnter before OnScreenEnter, so it is
            // available here even after an asynchronous load.
            _screenHelper = _screenOwner.GetComponent<ScreenHelper>();

            DoBeforeEnter();
            SetupPanels();
            SetPanelGroupVisibility(true);
            SetupEvents(true);
            OnScreenEnter_Internal();
        }

        virtual protected void DoBeforeEnter()
        {
            _panelGroup = _screenHelper.GetPanelGroupByName(GetPanelsContainer, _panelGroupPrefab.name, PanelOrder.Normal , true, _panelGroupPrefab);
        }
        virtual protected void DoBeforeLeave()
        {
            
        }

        protected T GetPanel<T>() where T : PanelBase
        {
            string pGroupName = _panelGroup.name;
            return _screenHelper.GetPanelByName<T>(GetPanelsContainer, pGroupName);
        }
    }
}

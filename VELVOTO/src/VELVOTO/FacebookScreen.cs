/*
 * Handles the two answers of the FBConnectivityPromptPanel. Confirm calls Authenticate on the
 * CALeaderboard singleton and then raises the "back" trigger; reject only raises "back". The panel
 * lookup and both subscriptions happen in Init, so Init must run before the prompt's buttons do
 * anything.
 */
using UnityEngine;
using TorbeDor.UISystem;
using VELVOTO.UI;

namespace VELVOTO 
{
	public class FacebookScreen : BaseScreen
	{
        #region PROPERTIES

        private FBConnectivityPromptPanel _fBConnectivityPrompt;
        #endregion PROPERTIES

        #region EVENTS

        protected override void OnBecomeActive()
        {
            base.OnBecomeActive();
        }

        protected override void OnBecomeInactive()
        {
            base.OnBecomeInactive();
        }

        protected override void OnBecomeIntro()
        {
            base.OnBecomeIntro();
        }

        protected override void OnBecomeOutro()
        {
            base.OnBecomeOutro();
        }

        #endregion EVENTS

        #region METHODS

        public override void Init()
        {
            base.Init();

            // The subscriptions below dereference this result, so the panel has to be found here.
            _fBConnectivityPrompt = this.GetPanel<FBConnectivityPromptPanel>();

            _fBConnectivityPrompt.OnFBConnectivetyPromptConfirmClicked += OnFBConnectivetyPromptConfirmClicked_handler;
            _fBConnectivityPrompt.OnFBConnectivetyPromptRejectClicked += OnFBConnectivetyPromptRejectClicked_handler;
        }

        void OnFBConnectivetyPromptConfirmClicked_handler()
        {
            // Authentication is started before the screen leaves through "back".
            TorbeDor.Singleton<CALeaderboard>.Instance.Authenticate();
            RaiseTrigger("back");
        }

        void OnFBConnectivetyPromptRejectClicked_handler()
        {
            RaiseTrigger("back");
        }		
        #endregion METHODS

        

        #region UNITY CALLBACKS

        void Start () 
		{
		
		}

		#endregion UNITY CALLBACKS
	}
}

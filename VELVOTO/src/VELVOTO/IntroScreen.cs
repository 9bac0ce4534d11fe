/*
 * Raises the "intro" trigger one second after the screen becomes active. LockLineHelper handling:
 * the LegalLineHelper is hidden when the intro transition starts and shown again when the screen
 * goes inactive. Init fetches that helper from the scene content and must run before these
 * callbacks.
 */
using UnityEngine;
using TorbeDor.UISystem;
using System.Collections;
using VELVOTO.UI;

namespace VELVOTO 
{
	using VELVOTO.UI;
	public class IntroScreen : BaseScreen 
	{
		#region PROPERTIES

		private IntroMainPanel _introMain;
		private LegalLineHelper _legalLineHelper;

		#endregion PROPERTIES

		#region EVENTS

        protected override void OnBecomeActive()
        {
            base.OnBecomeActive();
            // A new coroutine starts on every activation.
            StartCoroutine (ContinueToMainMenu ());
        }

        protected override void OnBecomeInactive()
        {
			base.OnBecomeInactive();

            _legalLineHelper.Show ();
        }

        protected override void OnBecomeIntro()
        {
            base.OnBecomeIntro();

            _legalLineHelper.Hide ();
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
			_introMain = this.GetPanel<IntroMainPanel>();

            _legalLineHelper = Constants.Scene.GetHelperInContent<LegalLineHelper>();
		}

		#endregion METHODS

		#region UNITY CALLBACKS

		void Start () 
		{
		
		}

        private IEnumerator ContinueToMainMenu()
        {
            // WaitForSeconds uses scaled time, so the delay stretches if Time.timeScale is
            // lowered.
            yield return new WaitForSeconds(1.0f);
            RaiseTrigger("intro");
        }

		#endregion UNITY CALLBACKS
	}
}

/*
 * Drives the help menu. The main panel's buttons Show one of five sub-panels over the screen, and
 * its back button raises the "back" trigger. Each sub-panel Hides itself from its own back button.
 * The scanning panel's Next opens the participating-products panel on top of it. How-to-play pages
 * with NextPanel and PreviousPanel and is reset whenever it is closed. Init must run before any of
 * these buttons respond, because it finds the seven panels and subscribes every handler.
 */
using UnityEngine;
using TorbeDor.UISystem;
using VELVOTO.UI;

namespace VELVOTO 
{
	public class HelpScreen : BaseScreen 
	{
		#region PROPERTIES

		private HelpMainPanel _helpMain;
		private UsingVRViewerPanel _usingVRViewer;
		private MotionSicknessPanel _motionSickness;
		private BestExperiencePanel _bestExperience;
		private ScanningPanel _scanning;
		private ScanParticipatingProductsPanel _scanProducts;
		private HowToPlayPanel _howToPlay;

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

			_helpMain = this.GetPanel<HelpMainPanel>();
			_usingVRViewer = this.GetPanel<UsingVRViewerPanel>();
			_motionSickness = this.GetPanel<MotionSicknessPanel>();
			_bestExperience = this.GetPanel<BestExperiencePanel>();
			_scanning = this.GetPanel<ScanningPanel>();
			_scanProducts = this.GetPanel<ScanParticipatingProductsPanel>();
			_howToPlay = this.GetPanel<HowToPlayPanel>();

			_helpMain.OnUsingViewerClicked += OnUsingViewerClicked_handler;
			_helpMain.OnBestExperienceClicked += OnBestExperienceClicked_handler;
			_helpMain.OnMotionSicknessClicked += OnMotionSicknessClicked_handler;
			_helpMain.OnHowToPlayClicked += OnHowToPlayClicked_handler;
			_helpMain.OnScanningClicked += OnScanningClicked_handler;
			_helpMain.OnBackClicked += OnBackClicked_handler;

			_usingVRViewer.OnUsingVRViewerBackClicked += OnUsingVRViewerBackClicked_handler;

			_motionSickness.OnMotionSicknessBackClicked += OnMotionSicknessBackClicked_handler;

			_bestExperience.OnBestExperienceBackClicked += OnBestExperienceBackClicked_handler;

			_scanning.OnScanningNextClicked += OnScanningNextClicked_handler;
			_scanning.OnScanningBackClicked += OnScanningBackClicked_handler;

			// The products panel's event is named OnScanningBackClicked, but it is bound to the
			// handler that hides the products panel, not the scanning panel.
			_scanProducts.OnScanningBackClicked += OnParticipatingProductsBackClicked_handler;

			_howToPlay.OnHowToPlayNextClicked += OnHowToPlayNextClicked_handler;
			_howToPlay.OnHowToPlayPreviousClicked += OnHowToPlayPreviousClicked_handler;
			_howToPlay.OnHowToPlayBackClicked += OnHowToPlayBackClicked_handler;
		}

		void OnUsingViewerClicked_handler()
		{
			_usingVRViewer.Show ();
		}

		void OnBestExperienceClicked_handler()
		{
			_bestExperience.Show ();
		}

		void OnMotionSicknessClicked_handler()
		{
			_motionSickness.Show ();
		}

		void OnHowToPlayClicked_handler()
		{
			_howToPlay.Show ();
		}

		void OnScanningClicked_handler()
		{
			_scanning.Show ();
		}

		void OnBackClicked_handler()
		{
			RaiseTrigger ("back");
		}

		void OnUsingVRViewerBackClicked_handler()
		{
			_usingVRViewer.Hide ();
		}

		void OnMotionSicknessBackClicked_handler()
		{
			_motionSickness.Hide ();
		}

		void OnBestExperienceBackClicked_handler()
		{
			_bestExperience.Hide ();
		}

		void OnScanningNextClicked_handler()
		{
			// Scanning is not hidden here, so closing the products panel leaves the scanning panel
			// showing.
			_scanProducts.Show ();
		}

		void OnScanningBackClicked_handler()
		{
			_scanning.Hide ();
		}

		void OnParticipatingProductsBackClicked_handler()
		{
			_scanProducts.Hide ();
		}

		void OnHowToPlayNextClicked_handler()
		{
			_howToPlay.NextPanel ();
		}

		void OnHowToPlayPreviousClicked_handler()
		{
			_howToPlay.PreviousPanel ();
		}

		void OnHowToPlayBackClicked_handler()
		{
			// Reset runs before Hide, so the next time How to Play opens it starts from its reset
			// state rather than the last page viewed.
			_howToPlay.Reset ();
			_howToPlay.Hide ();
		}

		#endregion METHODS

		#region UNITY CALLBACKS

		void Start () 
		{
		
		}

		#endregion UNITY CALLBACKS
	}
}

using UnityEngine;
using System;

namespace TorbeDor.UISystem {
	/// <summary>
	/// A menu screen made of the BasePanels below it. Opening shows its "default" panels through
	/// the PanelsGroup; the screen is Active once they are all open and Inactive once they are all
	/// closed. The ScreensManager calls Init once, then Open and Close.
	/// </summary>
	[RequireComponent (typeof (PanelsGroup))]
	public class BaseScreen : MonoBehaviour
	{
		PanelsGroup _panelsGroup;
		ScreenState _state = ScreenState.Inactive;

		// Raised by RaiseTrigger; the ScreensManager listens and moves to the next screen.
		public event Action<string> OnTriggerRaised;

		public ScreenState State {
			get { return _state; }
			private set {
				if (_state == value)
					return;
				_state = value;

				switch (value) {
				case ScreenState.Intro:
					OnBecomeIntro ();
					break;
				case ScreenState.Active:
					OnBecomeActive ();
					break;
				case ScreenState.Outro:
					OnBecomeOutro ();
					break;
				case ScreenState.Inactive:
					OnBecomeInactive ();
					break;
				}
			}
		}

		#region LIFECYCLE
		protected virtual void OnBecomeIntro ()
		{
		}

		protected virtual void OnBecomeActive ()
		{
		}

		protected virtual void OnBecomeOutro ()
		{
		}

		protected virtual void OnBecomeInactive ()
		{
		}
		#endregion

		#region PUBLIC METHODS
		public virtual void Init ()
		{
			_panelsGroup = GetComponent<PanelsGroup> ();
			_panelsGroup.OnPanelsOpened += OnPanelsOpened_handler;
			_panelsGroup.OnPanelsClosed += OnPanelsClosed_handler;
		}

		public void Open ()
		{
			// Activated first, so an inactive screen's PanelsGroup wakes (and hides every panel)
			// before the default panels are opened.
			gameObject.SetActive (true);
			State = ScreenState.Intro;
			_panelsGroup.OpenPanelsRequest ();
		}

		public void Close ()
		{
			State = ScreenState.Outro;
			_panelsGroup.ClosePanelsRequest ();
		}

		/// <summary>
		/// The screen's panel of type T, inactive ones included; null when it has none.
		/// </summary>
		public T GetPanel<T> () where T : BasePanel
		{
			return GetComponentInChildren<T> (true);
		}
		#endregion

		protected void RaiseTrigger (string trigger)
		{
			if (OnTriggerRaised != null) {
				OnTriggerRaised (trigger);
			}
		}

		void OnPanelsOpened_handler ()
		{
			// A late confirmation after a Close is ignored.
			if (State == ScreenState.Intro)
				State = ScreenState.Active;
		}

		void OnPanelsClosed_handler ()
		{
			if (State != ScreenState.Outro)
				return;
			gameObject.SetActive (false);
			State = ScreenState.Inactive;
		}
	}
}

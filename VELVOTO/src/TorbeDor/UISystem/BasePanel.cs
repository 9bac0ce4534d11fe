/*
 * A UI panel with an open and close cycle. Show or OpenRequest activates the object and enters
 * Intro, then either fires the animator trigger or confirms at once; ConfirmOpening moves the
 * panel to Active and raises OnOpened. Closing mirrors this through Outro to Inactive and
 * OnClosed. The State setter locks child Selectables during animated steps and unlocks them on
 * Active.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TorbeDor.UISystem {
	#region ENUMS
	// Menu Screen States
	public enum ScreenState {
		Active, // Default
		Inactive,
		Intro,
		Outro
	}
	#endregion
	[ExecuteInEditMode]
	public class BasePanel : MonoBehaviour
	{

		// declare a delegate prototype that will work for both Open() and Close()
		public delegate void OpenCloseDelegate(BasePanel panel);
		
		[SerializeField] protected Animator _animator;
		protected ScreenState _state = ScreenState.Inactive;

		// DECLARE the events
		public event OpenCloseDelegate OnOpened;
		public event OpenCloseDelegate OnClosed;

		[SerializeField]private string _type = "default";	// panel type


		// interactive methods of the canvas group
		protected bool _interactive = true;
		public bool Interactive
		{
			get { return _interactive; }
			set
			{
				// Skipping an unchanged value avoids walking every child, inactive ones included,
				// on each set.
				if (_interactive != value) {
					_interactive = value;
					var selectables = transform.GetComponentsInChildren<Selectable> (true);
					if (selectables != null) {
						for (int i = 0; i < selectables.Length; i++) {
							selectables [i].interactable = value;
						}
					}
				}
			}
		}
		
		// Screen-State Handler
		public ScreenState State { 
			get { return _state; }
			set{ 
				if (_state == value)
					return;
				_state = value;
					
				switch (value) {
				case ScreenState.Intro:
				case ScreenState.Outro:
					// Without an animator the step finishes in the same call, so the children are
					// not locked.
					if (_animator != null) {
						Interactive = false;
						
					}
					break;
				case ScreenState.Active:
					Interactive = true;
					break;
				}
			}
		}
		
		public string PanelType {
			get { return _type; }
		} 
		
		// Triggers
		public virtual string ShowTrigger { get { return "Activate"; } }
		public virtual string HideTrigger { get { return "Deactivate"; } }
		
		#region PUBLIC EVENTS DISPATCHERS - CALLED BY SCREEN-ANIMATION
		public virtual void OpenRequest ()
		{
			gameObject.SetActive (true);
			State = ScreenState.Intro;
			if (_animator != null) {
				_animator.SetTrigger (ShowTrigger);
			} else {
				ConfirmOpening ();
			} 
		}
		public virtual void CloseRequest ()
		{
			State = ScreenState.Outro;
			if (_animator != null) {
				_animator.SetTrigger (HideTrigger);
			} else {
				// The object is deactivated before ConfirmClosing, so OnClosed handlers see it
				// inactive.
				gameObject.SetActive (false);
				ConfirmClosing ();
			}
		}
		// INVOKED BY SCREEN ANIMATIONS
		protected void ConfirmOpening ()
		{
			// Ignores a confirmation that arrives after a close has begun, or a repeated one, so
			// OnOpened fires once per open.
			if (State != ScreenState.Intro)
				return;
			State = ScreenState.Active;
			if (OnOpened != null) {
				OnOpened (this);
			}
		}
		
		// INVOKED BY SCREEN ANIMATIONS
		protected void ConfirmClosing ()
		{
			if (State != ScreenState.Outro)
				return;
			State = ScreenState.Inactive;
			if (OnClosed != null) {
				OnClosed (this);
			}
		}
		
		protected void Disable ()
		{
			// This skips the Outro step and raises no OnClosed.
			if (State != ScreenState.Inactive)
				State = ScreenState.Inactive;
			gameObject.SetActive (false);
		}
		#endregion

		public void Show ()
		{
			if (_animator == null) {
				_animator = gameObject.GetComponent<Animator> ();
			}
			OpenRequest ();
		}
		
		public void Hide ()
		{
			// Only an Active panel plays its outro; any other state, including one mid-intro, is
			// switched off at once.
			if (State == ScreenState.Active) {
				CloseRequest ();
			} else {
				Disable ();
			}
		}
		
		void Awake ()
		{
			// Show repeats this lookup because Awake does not run on an object that starts
			// inactive.
			if (_animator == null) {
				_animator = gameObject.GetComponent<Animator> ();
			}
		}
	}
}

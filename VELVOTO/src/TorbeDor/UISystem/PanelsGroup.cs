using UnityEngine;
using System;

namespace TorbeDor.UISystem {
	public class PanelsGroup : MonoBehaviour
	{
		BasePanel[] _panels;
		int _panelsCounter;
		
		public event Action OnPanelsOpened;
		public event Action OnPanelsClosed;
		// PUBLIC METHODS	
		public void OpenPanelsRequest ()
		{
			if (_panels == null || _panels.Length == 0) {// ALBUM COULD BE DESTROYED
				if (OnPanelsOpened != null) {
					OnPanelsOpened ();
				}
				return;
			}
			
			// START LISTENING TO PANELS EVENTS
			// Starts at 1 until every panel is asked, so one that confirms at once does not
			// bring the count to 0 while others are still opening.
			_panelsCounter = 1;
			// Only panels whose type is "default" take part in a group open.
			for (int i = 0; i < _panels.Length; i++) {
				if (_panels [i].PanelType == "default") {
					// A panel without an Animator confirms inside OpenRequest, before the
					// increment. The check after the loop reports the case where every panel
					// finished that way.
					_panels [i].OnOpened += OnPanelOpened_handler;
					_panels [i].OpenRequest ();
					_panelsCounter++;
				}
			}
			
			if (--_panelsCounter == 0) {
				if (OnPanelsOpened != null) {
					OnPanelsOpened ();
				}
			}
			
			
		}
		
		
		
		public void ClosePanelsRequest ()
		{
			if (_panels == null || _panels.Length == 0) {// ALBUM COULD BE DESTROYED	
				if (OnPanelsClosed != null) {
					OnPanelsClosed ();
				}
				return;
			}
			
			// START LISTENING TO PANELS EVENTS
			_panelsCounter = 1;
			for (int i = 0; i < _panels.Length; i++) {
				// Only active panels are closed and counted.
				if (_panels [i].State == ScreenState.Active) {
					_panels [i].OnClosed += OnPanelClosed_handler;
					_panels [i].CloseRequest ();
					_panelsCounter++;
				}
			}
			
			if (--_panelsCounter == 0) {
				if (OnPanelsClosed != null) {
					OnPanelsClosed ();
				}
			}
		}
		
		
		void OnPanelOpened_handler (BasePanel panel)
		{
			_panelsCounter -= 1;
			
			if (panel != null) {
				// Unsubscribing after each event keeps repeated requests from stacking handlers.
				panel.OnOpened -= OnPanelOpened_handler;
			}
			
			if (_panelsCounter == 0) {// Notify All Opened
				if (OnPanelsOpened != null) {
					OnPanelsOpened ();
				}
			}
		}
		
		void OnPanelClosed_handler (BasePanel panel)
		{
			_panelsCounter -= 1;
			
			if (panel != null) {
				panel.OnClosed -= OnPanelClosed_handler;
			}
			
			if (_panelsCounter == 0) {// Notify All Closed
				if (OnPanelsClosed != null) {
					OnPanelsClosed ();
				}
			}
		}
		
		void Awake ()
		{
			Initialize ();
		}
		
		void Initialize ()
		{
			// Includes inactive children, and every panel starts hidden.
			_panels = gameObject.GetComponentsInChildren<BasePanel> (true);
			if (_panels == null)
				return;
			for (int i = 0; i < _panels.Length; i++) {
				_panels [i].Hide ();
			}
		}
	}

}

using UnityEngine;
using System;
using System.Collections.Generic;

namespace TorbeDor.UISystem {
	/// <summary>
	/// Runs the menu's BaseScreens: initialises them, opens the first one and, on each trigger a
	/// screen raises, closes it and opens the screen routed to that trigger. "back" returns to the
	/// screen shown before.
	/// </summary>
	public class ScreensManager : Singleton<ScreensManager>
	{
		const string BackTrigger = "back";

		[Serializable]
		public class ScreenRoute
		{
			public string trigger;
			public BaseScreen screen;
		}

		[SerializeField] BaseScreen[] _screens;	// the first one opens at start
		[SerializeField] ScreenRoute[] _routes;

		BaseScreen _current;
		Stack<BaseScreen> _history = new Stack<BaseScreen> ();

		// PUBLIC METHODS
		/// <summary>
		/// Stops following the screens' triggers, e.g. before the menu scene is left.
		/// </summary>
		public void Deinitialize ()
		{
			for (int i = 0; i < _screens.Length; i++) {
				_screens [i].OnTriggerRaised -= OnTriggerRaised_handler;
			}
			_history.Clear ();
			_current = null;
		}

		void Initialize ()
		{
			for (int i = 0; i < _screens.Length; i++) {
				_screens [i].Init ();
				_screens [i].OnTriggerRaised += OnTriggerRaised_handler;
			}
			if (_screens.Length > 0) {
				ShowScreen (_screens [0]);
			}
		}

		void OnTriggerRaised_handler (string trigger)
		{
			BaseScreen next = null;
			if (trigger == BackTrigger) {
				if (_history.Count == 0)
					return;
				next = _history.Pop ();
			} else {
				for (int i = 0; i < _routes.Length && next == null; i++) {
					if (_routes [i].trigger == trigger)
						next = _routes [i].screen;
				}
				if (next == null) {
					Debug.LogWarning ("[ScreensManager] No screen for trigger '" + trigger + "'");
					return;
				}
				_history.Push (_current);
			}
			ShowScreen (next);
		}

		void ShowScreen (BaseScreen screen)
		{
			if (_current != null) {
				_current.Close ();
			}
			_current = screen;
			_current.Open ();
		}

		void Awake ()
		{
			RegisterSingleton (this);
		}

		void Start ()
		{
			Initialize ();
		}
	}
}

/*
 * A paged tutorial built from an array of CanvasGroupTween subpanels with next and previous
 * buttons. Clicks on those buttons only raise events. Paging happens when a listener calls
 * NextPanel or PreviousPanel, which swap the visible page and then update which buttons show. Both
 * OpenRequest and Awake reset to the first page.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TorbeDor.UISystem;

namespace VELVOTO.UI
{
	public class HowToPlayPanel : BasePanel
	{
		[SerializeField]
		private Button _nextButton;
		[SerializeField]
		private Button _previousButton;
		[SerializeField]
		private Button _backButton;

		public event Action OnHowToPlayNextClicked;
		public event Action OnHowToPlayPreviousClicked;
		public event Action OnHowToPlayBackClicked;

		[SerializeField]
		private GameObject _subpanelsParent;
		
		[SerializeField]
		CanvasGroupTween[] _subPanels;

		int _currentPanel;

		public override void OpenRequest ()
		{
			base.OpenRequest ();
			Reset ();
		}
		
		/// <summary>
		/// On the last page nothing moves, but the buttons are still refreshed. With three pages,
		/// from index 1 page 1 hides, page 2 is activated and shown, the index becomes 2 and the
		/// next button disappears.
		/// </summary>
		public void NextPanel ()
		{
			int nextPanel = _currentPanel + 1;
			
			if (nextPanel < _subPanels.Length)
			{
                _subPanels[_currentPanel].Hide(() => { });
                _subPanels[nextPanel].gameObject.SetActive(true);
                _subPanels[nextPanel].Show();

                _currentPanel++;
			}
			
			PrepareButtons_internal ();
		}
		
		/// <summary>
		/// At index 0 nothing changes, and the length check keeps an empty array from being
		/// indexed.
		/// </summary>
		public void PreviousPanel ()
		{
			int prevPanel = _currentPanel - 1;

			if (_subPanels.Length > 0 && prevPanel >= 0)
			{
				_subPanels [_currentPanel].Hide (() => { });
				_subPanels [prevPanel].Show ();

				_currentPanel--;
			}

			PrepareButtons_internal ();
		}
		
		/// <summary>
		/// Every page is deactivated first, so only page 0 is active afterwards. With an empty
		/// array no page is shown, yet the next button stays visible until PrepareButtons_internal
		/// runs.
		/// </summary>
		public void Reset ()
		{
            Debug.Log("Reset");

            _previousButton.gameObject.SetActive (false);
			_nextButton.gameObject.SetActive (true);
			_currentPanel = 0;
			
			foreach (var vCanvas in _subPanels)
			{
				vCanvas.gameObject.SetActive(false);
			}			
			
			if (_subPanels.Length > 0)
			{
				_subPanels[0].gameObject.SetActive (true);
				_subPanels[0].Show();
			}

			_subpanelsParent.SetActive(true);
		}
		
		/// <summary>
		/// Next is visible while a later page exists, and previous whenever the index is above 0;
		/// with a single page both are hidden.
		/// </summary>
		private void PrepareButtons_internal ()
		{
			int nextPanel = _currentPanel + 1;
			
			if (nextPanel < _subPanels.Length)
			{				
				_nextButton.gameObject.SetActive (true);
			}
			else
			{				
				_nextButton.gameObject.SetActive (false);
			}
			
			// previous button
			if (_currentPanel == 0)
			{				
				_previousButton.gameObject.SetActive (false);
			}
			else
			{
				_previousButton.gameObject.SetActive (true);
			}
		}

        private void NextButtonClicked()
        {
            if (OnHowToPlayNextClicked != null)
                OnHowToPlayNextClicked();
        }

        private void PreviousButtonClicked()
        {
            if (OnHowToPlayPreviousClicked != null)
                OnHowToPlayPreviousClicked();
        }

        private void BackButtonClicked()
        {
            if (OnHowToPlayBackClicked != null)
                OnHowToPlayBackClicked();
        }

		private void Awake()
		{	
			if (_nextButton != null)
                _nextButton.onClick.AddListener(NextButtonClicked);

            if (_previousButton != null)
                _previousButton.onClick.AddListener(PreviousButtonClicked);
			
			if (_backButton != null)
                _backButton.onClick.AddListener(BackButtonClicked);

            // Putting the pages and buttons into the first-page layout here means the panel is
            // consistent before its first OpenRequest.
            Reset();
		}
	}
}

/*
 * A help menu whose six buttons each raise their own event. These lead to the viewer guide, best
 * experience, motion sickness, how to play, scanning and back. The panel opens nothing itself, so
 * the listeners of each event decide which panel follows.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TorbeDor.UISystem;

namespace VELVOTO.UI
{
	public class HelpMainPanel : BasePanel
	{
		[SerializeField]
		private Button _usingVirtualRealityViewerButton;
		[SerializeField]
		private Button _bestExperienceButton;
		[SerializeField]
		private Button _motionSicknessButton;
		[SerializeField]
		private Button _howToPlayButton;
		[SerializeField]
		private Button _scanningButton;
		[SerializeField]
		private Button _backButton;
		
		public event Action OnUsingViewerClicked;
		public event Action OnBestExperienceClicked;
		public event Action OnMotionSicknessClicked;
		public event Action OnHowToPlayClicked;
		public event Action OnScanningClicked;
		public event Action OnBackClicked;
		
		private void UsingVRViewerClicked()
		{
			if (OnUsingViewerClicked != null)
				OnUsingViewerClicked();
		}
		
		private void BestExperienceClicked()
		{
			if (OnBestExperienceClicked != null)
				OnBestExperienceClicked();
		}
		
		private void MotionSicknessClicked()
		{
			if (OnMotionSicknessClicked != null)
				OnMotionSicknessClicked();
		}
		
		private void HowToPlayClicked()
		{
			if (OnHowToPlayClicked != null)
				OnHowToPlayClicked();
		}
		
		private void ScanningClicked()
		{
			if (OnScanningClicked != null)
				OnScanningClicked();
		}
		
		private void BackButtonClicked()
		{
			if (OnBackClicked != null)
				OnBackClicked();
		}

		/// <summary>
		/// Each button is wired only if it is assigned. An unassigned button's event can still be
		/// raised by nothing else here, so it never fires.
		/// </summary>
		private void Awake()
		{	
			if (_usingVirtualRealityViewerButton != null)
				_usingVirtualRealityViewerButton.onClick.AddListener(UsingVRViewerClicked);
		
			if (_bestExperienceButton != null)
				_bestExperienceButton.onClick.AddListener(BestExperienceClicked);
			
			if (_motionSicknessButton != null)
				_motionSicknessButton.onClick.AddListener(MotionSicknessClicked);

			if (_howToPlayButton != null)
				_howToPlayButton.onClick.AddListener(HowToPlayClicked);
		
			if (_scanningButton != null)
				_scanningButton.onClick.AddListener(ScanningClicked);
			
			if (_backButton != null)
				_backButton.onClick.AddListener(BackButtonClicked);
		}
		
		private void OnEnable()
		{
			
		}
		private void OnDisable()
		{
			
		}
	}
}

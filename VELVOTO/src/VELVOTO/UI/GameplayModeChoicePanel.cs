/*
 * Maps three buttons to three events: VR, non-VR and back. Each button is wired in Awake only if
 * it is assigned, and each event fires only when it has subscribers. The panel records no choice
 * itself, so listeners must act on whichever mode was picked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TorbeDor.UISystem;

namespace VELVOTO.UI
{
	public class GameplayModeChoicePanel : BasePanel
	{
		[SerializeField]
		private Button _vRButton;
		[SerializeField]
		private Button _nonVRButton;
		[SerializeField]
		private Button _backButton;
		
		public event Action OnVRClicked;
		public event Action OnNonVRClicked;
		
		public event Action OnBackClicked;
		
		private void VRButtonClicked()
		{
			if (OnVRClicked != null)
				OnVRClicked();
		}
		
		private void NonVRButtonClicked()
		{
			if (OnNonVRClicked != null)
				OnNonVRClicked();
		}
		
		private void BackButtonClicked()
		{
			if (OnBackClicked != null)
				OnBackClicked();
		}
		
		private void Awake()
		{	
			if (_vRButton != null)
				_vRButton.onClick.AddListener(VRButtonClicked);
			
			if (_nonVRButton != null)
				_nonVRButton.onClick.AddListener(NonVRButtonClicked);
			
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

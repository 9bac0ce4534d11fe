/*
 * Turns two buttons into two events. Yes raises OnCameraPermissionConfirmed and no raises
 * OnCameraPersmissionRejected, and each button is wired in Awake only if it is assigned. The panel
 * decides nothing itself, so subscribers carry out the actual permission choice.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TorbeDor.UISystem;

namespace VELVOTO.UI
{
	public class CameraPermissionPanel : BasePanel
	{
		[SerializeField]
		private Button _yesButton;

		[SerializeField]
		private Button _noButton;
		
		public event Action OnCameraPermissionConfirmed;
		public event Action OnCameraPersmissionRejected;
		
		private void YesButtonClicked()
		{
			if (OnCameraPermissionConfirmed != null)
				OnCameraPermissionConfirmed();
		}
		
		private void NoButtonClicked()
		{
			if (OnCameraPersmissionRejected != null)
				OnCameraPersmissionRejected();
		}
		
		private void Awake()
		{	
			if (_yesButton != null)
				_yesButton.onClick.AddListener(YesButtonClicked);
			
			if (_noButton != null)
				_noButton.onClick.AddListener(NoButtonClicked);
		}
		
		private void OnEnable()
		{
			
		}
		private void OnDisable()
		{
			
		}
	}
}

/*
 * Its continue button, wired in Awake when assigned, raises OnContinueClicked, which leaves
 * whatever follows the warning to subscribers.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TorbeDor.UISystem;

namespace VELVOTO.UI
{
	public class HealthAndSafetyWarningPanel : BasePanel
	{
		[SerializeField]
		private Button _continueButton;
		
		public event Action OnContinueClicked;
		
		private void ContinueButtonClicked()
		{
			if (OnContinueClicked != null)
				OnContinueClicked();
		}
		
		private void Awake()
		{	
			if (_continueButton != null)
				_continueButton.onClick.AddListener(ContinueButtonClicked);
		}
	}
}

/*
 * Turns a yes and a no button into OnYesClicked and OnNoClicked. Each button is wired in Awake
 * only if it is assigned, and subscribers decide what confirming or declining the prompt does.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TorbeDor.UISystem;

namespace VELVOTO.UI
{
	public class NonVRModePopupPanel : BasePanel
	{
		[SerializeField]
		private Button _yesButton;
		[SerializeField]
		private Button _noButton;
		
		public event Action OnYesClicked;
		
		public event Action OnNoClicked;
		
		private void YesButtonClicked()
		{
			if (OnYesClicked != null)
				OnYesClicked();
		}
		
		private void NoButtonClicked()
		{
			if (OnNoClicked != null)
				OnNoClicked();
		}
		
		private void Awake()
		{	
			if (_yesButton != null)
				_yesButton.onClick.AddListener(YesButtonClicked);
			
			if (_noButton != null)
				_noButton.onClick.AddListener(NoButtonClicked);
		}
	}
}

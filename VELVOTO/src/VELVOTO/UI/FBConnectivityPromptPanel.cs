/*
 * Turns a yes and a no button into OnFBConnectivetyPromptConfirmClicked and
 * OnFBConnectivetyPromptRejectClicked. Each button is wired in Awake only if it is assigned, and
 * each event is null-checked, so subscribers alone decide what either answer does.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TorbeDor.UISystem;

namespace VELVOTO.UI
{
	public class FBConnectivityPromptPanel : BasePanel
	{
		[SerializeField]
		private Button _yesButton;
		[SerializeField]
		private Button _noButton;
		
		public event Action OnFBConnectivetyPromptConfirmClicked;
		public event Action OnFBConnectivetyPromptRejectClicked;
		
		private void YesButtonClicked()
		{
			if (OnFBConnectivetyPromptConfirmClicked != null)
				OnFBConnectivetyPromptConfirmClicked();
		}
		
		private void NoButtonClicked()
		{
			if (OnFBConnectivetyPromptRejectClicked != null)
				OnFBConnectivetyPromptRejectClicked();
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

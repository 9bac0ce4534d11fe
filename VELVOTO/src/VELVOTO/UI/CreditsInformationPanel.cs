/*
 * Its back button, wired in Awake when assigned, raises OnCreaditsInfoBackClicked. A click with no
 * subscribers, or an unassigned button, has no effect beyond the BasePanel behavior.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TorbeDor.UISystem;

namespace VELVOTO.UI
{
	public class CreditsInformationPanel : BasePanel
	{
		[SerializeField]
		private Button _backButton;
		
		public event Action OnCreaditsInfoBackClicked;
		
		private void BackButtonClicked()
		{
			if (OnCreaditsInfoBackClicked != null)
				OnCreaditsInfoBackClicked();
		}
		
		private void Awake()
		{	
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

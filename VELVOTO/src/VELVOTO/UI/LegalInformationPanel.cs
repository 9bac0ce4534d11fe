using System;
using UnityEngine;
using UnityEngine.UI;
using TorbeDor.UISystem;

namespace VELVOTO.UI
{
	/// <summary>
	/// Legal screen that raises OnLegalInfoBackClicked from its back button.
	/// </summary>
	public class LegalInformationPanel : BasePanel
	{
		[SerializeField]
		private Button _backButton;
		
		public event Action OnLegalInfoBackClicked;
		
		private void BackButtonClicked()
		{
			if (OnLegalInfoBackClicked != null)
				OnLegalInfoBackClicked();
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

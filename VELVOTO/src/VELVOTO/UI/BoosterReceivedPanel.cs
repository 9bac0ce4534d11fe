/*
 * Its OK button, wired in Awake when assigned, raises OnBoosterReceivedConfirmed. A click with no
 * subscribers, or an unassigned button, has no effect beyond the BasePanel behavior.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TorbeDor.UISystem;

namespace VELVOTO.UI
{
	public class BoosterReceivedPanel : BasePanel
	{
		[SerializeField]
		private Button _oKButton;
		
		public event Action OnBoosterReceivedConfirmed;
		
		private void OKButtonClicked()
		{
			if (OnBoosterReceivedConfirmed != null)
				OnBoosterReceivedConfirmed();
		}
		
		private void Awake()
		{	
			if (_oKButton != null)
				_oKButton.onClick.AddListener(OKButtonClicked);
		}
		
		private void OnEnable()
		{
			
		}
		private void OnDisable()
		{
			
		}
	}
}

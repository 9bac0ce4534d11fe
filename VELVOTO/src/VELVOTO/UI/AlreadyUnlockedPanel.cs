/*
 * Its OK button, wired in Awake when assigned, raises OnAlreadyUnlockedConfirmed. A click with no
 * subscribers, or an unassigned button, has no effect beyond the BasePanel behavior.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TorbeDor.UISystem;

namespace VELVOTO.UI
{
	public class AlreadyUnlockedPanel : BasePanel
	{
		[SerializeField]
		private Button _oKButton;
		
		public event Action OnAlreadyUnlockedConfirmed;
		
		private void OKButtonClicked()
		{
			if (OnAlreadyUnlockedConfirmed != null)
				OnAlreadyUnlockedConfirmed();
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

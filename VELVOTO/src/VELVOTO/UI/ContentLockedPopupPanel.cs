/*
 * A popup that shows a localized message and an image chosen by locked-content type, and raises
 * OnContentLockedPopupConfirmed when OK is clicked. Initialize must run before the popup is shown
 * to fill in the text and sprite.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TorbeDor;
using TorbeDor.UISystem;

namespace VELVOTO.UI
{
	public class ContentLockedPopupPanel : BasePanel
	{
		[SerializeField]
		private Button _okButton;

		[SerializeField]
		private Text _centerText;
		[SerializeField]
		private Image _centerImage;

		[SerializeField]
		private LockedContentData _data;

		[Serializable]
		public struct LockedContentData
		{
			[SerializeField]
			private Sprite[] Sprites;
			[SerializeField]
			private string[] TextKeys;
			
			/// <summary>
			/// The enum's integer value indexes both arrays, so their entries must follow the order
			/// of ELockedContentType. If either array is too short, the text and image keep their
			/// previous contents. For example, type value 2 needs at least three keys and three
			/// sprites.
			/// </summary>
			public void ApplyCustomization(ref Text text, ref Image image, ELockedContentType type)
			{				
				int index = (int)type;
				if (TextKeys.Length <= index || Sprites.Length <= index)
					return;
			
				text.text = PersistentSingleton<Localization>.Instance.GetString(TextKeys[index]);
				image.sprite = Sprites[index];
			}
		}
		
		public event Action OnContentLockedPopupConfirmed;

		public void Initialize(ELockedContentType type)
		{
			_data.ApplyCustomization(ref _centerText, ref _centerImage, type);
		}
		
		private void OkButtonClicked()
		{
			if (OnContentLockedPopupConfirmed != null)
				OnContentLockedPopupConfirmed();
		}
		
		private void Awake()
		{	
			if (_okButton != null)
				_okButton.onClick.AddListener(OkButtonClicked);
		}
		
		private void OnEnable()
		{
			
		}
		private void OnDisable()
		{
			
		}
	}
}

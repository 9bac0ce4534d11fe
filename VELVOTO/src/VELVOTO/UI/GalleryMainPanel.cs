/*
 * Raises OnSelectWallpaper with the given id whenever other code calls SelectedWallpaper. It
 * raises OnGalleryBackClicked from the back button, which is wired in Awake when assigned.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TorbeDor.UISystem;

namespace VELVOTO.UI
{
	public class GalleryMainPanel : BasePanel
	{
		[SerializeField]
		private Button _backButton;
		
		public event Action<string> OnSelectWallpaper;
		
		public event Action OnGalleryBackClicked;

		public void SelectedWallpaper(string id)
		{
			if (OnSelectWallpaper != null)
				OnSelectWallpaper(id);
		}
						
		private void BackButtonClicked()
		{
			if (OnGalleryBackClicked != null)
				OnGalleryBackClicked();
		}
	
		private void Awake()
		{
			if (_backButton != null)
				_backButton.onClick.AddListener(BackButtonClicked);
		}
	}
}

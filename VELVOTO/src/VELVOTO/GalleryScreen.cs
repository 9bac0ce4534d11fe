/*
 * Runs the gallery flow. The main panel reports a chosen wallpaper ID, and LockedContentManager
 * decides whether the save prompt or the locked notice opens. Confirming the save hides the
 * prompt, shows the saved notice and writes the texture found for that ID through EtCeteraHelper.
 * The save panel's WallpaperID carries the choice from selection to confirmation. Init must run
 * first to find all four panels and subscribe to their events.
 */
using UnityEngine;
using TorbeDor.UISystem;
using VELVOTO.UI;

namespace VELVOTO 
{
	using VELVOTO.UI;
	public class GalleryScreen :BaseScreen 
	{
		#region PROPERTIES

		private GalleryMainPanel _galleryMain;
		private WallpaperLockedPanel _wallpaperLocked;
		private SaveWallpaperPanel _saveWallpaper;
		private SavedPromptPanel _savedPrompt;

		#endregion PROPERTIES

		#region EVENTS

        protected override void OnBecomeActive()
        {
            base.OnBecomeActive();
        }

        protected override void OnBecomeInactive()
        {
			base.OnBecomeInactive();

        }

        protected override void OnBecomeIntro()
        {
            base.OnBecomeIntro();
        }

        protected override void OnBecomeOutro()
        {
			base.OnBecomeOutro();
        }

		#endregion EVENTS

		#region METHODS

		public override void Init()
		{
			base.Init();

			_galleryMain = this.GetPanel<GalleryMainPanel>();
			_wallpaperLocked = this.GetPanel<WallpaperLockedPanel>();
			_saveWallpaper = this.GetPanel<SaveWallpaperPanel>();
			_savedPrompt = this.GetPanel<SavedPromptPanel>();

			_galleryMain.OnGalleryBackClicked += OnGalleryBackClicked_handler;
			_galleryMain.OnSelectWallpaper += OnSelectWallpaper_handler;
			_wallpaperLocked.OnWallpaperLockedConfirmed += OnWallpaperLockedConfirmed_handler;

			_saveWallpaper.OnSaveWallpaperConfirmClicked += OnSaveWallpaperConfirmClicked_handler;
			_saveWallpaper.OnSaveWallpaperRejectClicked += OnSaveWallpaperRejectClicked_handler;

			_savedPrompt.OnSavedPromptConfirmed += OnSavedPromptConfirmed_handler;
		}

		private void OnGalleryBackClicked_handler()
		{
			RaiseTrigger ("back");
		}

		private void OnSelectWallpaper_handler(string id)
		{
			// Only a return value of exactly 1 counts as unlocked; every other value shows the
			// locked notice.
			if(LockedContentManager.IsUnlocked(id) == 1) 
			{
				// Stored on the panel so the confirm handler can tell which wallpaper to save.
				_saveWallpaper.WallpaperID = id;
				_saveWallpaper.Show ();
			} 
			else 
			{
				_wallpaperLocked.Show ();
			}

		}

		private void OnWallpaperLockedConfirmed_handler()
		{
			_wallpaperLocked.Hide ();
		}

		private void OnSaveWallpaperConfirmClicked_handler()
		{
			_saveWallpaper.Hide ();
			// The saved notice is shown before the texture is looked up, so it appears even when
			// nothing gets written.
			_savedPrompt.Show ();
			Texture2D wallpaper = WallpaperContainerSO.GetProperties().GetTextureForID(_saveWallpaper.WallpaperID);

			// If no texture exists for the ID, the save is skipped without any message.
			if (wallpaper != null)
			{
				EtCeteraHelper.SaveWallpaper(wallpaper, _saveWallpaper.WallpaperID);
			}
		}

		private void OnSaveWallpaperRejectClicked_handler()
		{
			_saveWallpaper.Hide ();
		}

		private void OnSavedPromptConfirmed_handler()
		{
			_savedPrompt.Hide ();
		}	

		#endregion METHODS

		#region UNITY CALLBACKS

		void Start () 
		{
		
		}

		#endregion UNITY CALLBACKS
	}
}

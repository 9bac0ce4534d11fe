/*
 * Presents a yes/no choice for saving a wallpaper: Awake hooks each assigned button to a handler
 * that raises the matching confirm or reject event, and an unassigned button is left unwired.
 * WallpaperID is a public string, empty at start, that other code can set; nothing in this panel
 * reads it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TorbeDor.UISystem;

namespace VELVOTO.UI
{
    public class SaveWallpaperPanel : BasePanel
    {
        [SerializeField]
        private Button _yesButton;

        [SerializeField]
        private Button _noButton;

        [HideInInspector]
        public string WallpaperID = string.Empty;

        public event Action OnSaveWallpaperConfirmClicked;
        public event Action OnSaveWallpaperRejectClicked;

        private void YesButtonClicked()
        {
            if (OnSaveWallpaperConfirmClicked != null)
            {
                OnSaveWallpaperConfirmClicked();
            }
        }

        private void NoButtonClicked()
        {
            if (OnSaveWallpaperRejectClicked != null)
            {
                OnSaveWallpaperRejectClicked();
            }
        }

        /// <summary>
        /// Listeners are added once per component lifetime here, so re-enabling the panel does not
        /// add them twice.
        /// </summary>
        private void Awake()
        {
            if (_yesButton != null)
            {
                _yesButton.onClick.AddListener(YesButtonClicked);
            }

            if (_noButton != null)
            {
                _noButton.onClick.AddListener(NoButtonClicked);
            }
        }

        private void OnEnable()
        {
        }

        private void OnDisable()
        {
        }
    }
}

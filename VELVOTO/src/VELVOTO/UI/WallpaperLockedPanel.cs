/*
 * Shows a notice with one OK button: Awake wires it, if assigned, to raise
 * OnWallpaperLockedConfirmed, and the panel takes no other action on the click, with its enable
 * and disable hooks left empty.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TorbeDor.UISystem;

namespace VELVOTO.UI
{
    public class WallpaperLockedPanel : BasePanel
    {
        [SerializeField]
        private Button _oKButton;

        public event Action OnWallpaperLockedConfirmed;

        private void OKButtonClicked()
        {
            if (OnWallpaperLockedConfirmed != null)
            {
                OnWallpaperLockedConfirmed();
            }
        }

        private void Awake()
        {
            if (_oKButton != null)
            {
                _oKButton.onClick.AddListener(OKButtonClicked);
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

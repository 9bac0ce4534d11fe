/*
 * Fills three texts and an image for one secret-level type and forwards the back-button click. The
 * serialized SecretLevelData holds parallel arrays indexed by the enum's integer value, and
 * Initialize and the three context-menu methods each pass a type to ApplyCustomization, which
 * looks up localized strings and the sprite at that index. The context-menu entries run the same
 * setup from the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TorbeDor;
using TorbeDor.UISystem;

namespace VELVOTO.UI
{
    public class SecretLevelUnlockedPanel : BasePanel
    {
        [SerializeField]
        private Text _headerText;

        [SerializeField]
        private Text _middleText;

        [SerializeField]
        private Text _bottomText;

        [SerializeField]
        private Image _centerImage;

        [SerializeField]
        private Button _backButton;

        [SerializeField]
        private SecretLevelData _data;

        public event Action OnSecretLevelUnlockedBackClicked;

        /// <summary>
        /// The four arrays are parallel: entry i of each belongs to the level type whose enum value
        /// is i.
        /// </summary>
        [Serializable]
        public struct SecretLevelData
        {
            [SerializeField]
            private Sprite[] Sprites;

            [SerializeField]
            private string[] HeaderKeys;

            [SerializeField]
            private string[] CenterKeys;

            [SerializeField]
            private string[] BottomKeys;
            
            /// <summary>
            /// Only sets properties on the referenced components and never reassigns the references
            /// themselves.
            /// </summary>
            public void ApplyCustomization(ref Text header, ref Text middle, ref Text bottom, ref Image image, ELockedSecretLevelType levelType)
            {
                int index = (int)levelType;

                // If any array is too short for the index, the call returns with nothing changed,
                // so one missing entry leaves all four targets untouched; e.g. with three header
                // keys, type value 3 does nothing.
                if (HeaderKeys.Length <= index || BottomKeys.Length <= index || CenterKeys.Length <= index || Sprites.Length <= index)
                {
                    return;
                }

                // The texts receive the strings the Localization singleton returns for each key,
                // not the keys themselves.
                header.text = PersistentSingleton<Localization>.Instance.GetString(HeaderKeys[index]);
                bottom.text = PersistentSingleton<Localization>.Instance.GetString(BottomKeys[index]);
                middle.text = PersistentSingleton<Localization>.Instance.GetString(CenterKeys[index]);

                image.sprite = Sprites[index];
            }
        }

        public void Initialize(ELockedSecretLevelType levelType)
        {
            _data.ApplyCustomization(ref _headerText, ref _middleText, ref _bottomText, ref _centerImage, levelType);
        }

        [ContextMenu("Initialize HeroGuy")]
        public void InitializeHeroGuy()
        {
            _data.ApplyCustomization(ref _headerText, ref _middleText, ref _bottomText, ref _centerImage, ELockedSecretLevelType.HeroGuy);
        }

        [ContextMenu("Initialize SpaceMan")]
        public void InitializeSpaceMan()
        {
            _data.ApplyCustomization(ref _headerText, ref _middleText, ref _bottomText, ref _centerImage, ELockedSecretLevelType.SpaceMan);
        }

        [ContextMenu("Initialize Cougar")]
        public void InitializeCougar()
        {
            _data.ApplyCustomization(ref _headerText, ref _middleText, ref _bottomText, ref _centerImage, ELockedSecretLevelType.Cougar);
        }

        private void BackButtonClicked()
        {
            if (OnSecretLevelUnlockedBackClicked != null)
            {
                OnSecretLevelUnlockedBackClicked();
            }
        }

        private void Awake()
        {
            if (_backButton != null)
            {
                _backButton.onClick.AddListener(BackButtonClicked);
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

/*
 * Level beacon panel in the warroom, whose Animator triggers drive hover, selection and the play
 * and leaderboard sub-panels. _Showing blocks hover and fill updates while the panel is open.
 * Initialize sets the icon and the lock on secret levels, and Show reads saved progress under a
 * "Character.SceneName" key to fill time, stars, tokens and per-level-type visibility. Hide swaps
 * the colliders back and resets toggles. Pressing play either opens the booster choice or loads
 * the level through LevelInfoController.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Warroom
{
    public class LevelInfoMainPanel : MonoBehaviour
    {
        [SerializeField]
        private Collider _levelInfoCollider;

        [SerializeField]
        private Collider _mainCollider;

        [SerializeField]
        private Animator _animator;

        [SerializeField]
        private LevelInfoController _infoController;

        [SerializeField]
        private LevelInfoStarHelper _starHelper;

        [SerializeField]
        private Image _mainFillImage;

        [SerializeField]
		private Text _levelNumberText;
			
		[SerializeField]
        private Text _levelTime;

		[SerializeField]
        private Text _foundTokensCountText;

		[SerializeField]
        private Text _bestTimeText;

		[SerializeField]
        private Text _totalTokensCountText;

		[SerializeField]
        private GameObject _bioTokenIcon;

        [SerializeField]
        private CanvasGroup _levelInfo;

        [SerializeField]
        private CustomToggle _playButton;

        [SerializeField]
        private CustomToggle _leaderboardButton;

		[SerializeField]
		private Image _mainIconTarget;

        [SerializeField]
        private GameObject _lockedImage = null;

        [SerializeField]
        private GameObject _lockedHelpText = null;

        [SerializeField]
        private GameObject _scanProductToUnlockText = null;

        [SerializeField]
        private GameObject _alertIcon = null;

        [SerializeField]
        private GameObject _ratingPanelBG = null;

        /// <summary>
        /// _Showing is true between Show and Hide; _bShowHasBoosterPanel is set in Show and read by
        /// OnPlayButton.
        /// </summary>
        private bool _Showing = false;
        private bool _bShowHasBoosterPanel = false;

        /// <summary>
        /// Keys and texts are paired by index; _LocalizableTexts needs at least as many entries as
        /// _LocalizationKeys.
        /// </summary>
        [SerializeField]
        private string[] _LocalizationKeys = null;

        [SerializeField]
        private Text[] _LocalizableTexts = null;

        public void Awake()
        {
            // Lock icon starts hidden; Initialize turns it on only for locked secret levels.
            _lockedImage.SetActive(false);
        }

        /// <summary>
        /// Ignored while open so hover triggers do not disturb the selected state.
        /// </summary>
        public void HoverOn()
        {
            if (_Showing) return;

            _animator.SetTrigger("HoverOn");
        }

        public void HoverOff()
        {
            if (_Showing) return;

            _animator.SetTrigger("HoverOff");
        }

        /// <summary>
        /// A second call while open does nothing.
        /// </summary>
        public void Show()
        {
            if (_Showing) return;

            _Showing = true;

            _animator.SetTrigger("SelectCenter");

            string characterName = _infoController.CharacterType.ToString();

            // The progress key is the character name, a dot and the scene name;
            // CheckAlertIconVisibility builds the same key, and both must stay identical for saved
            // data to match.
            string levelName = TorbeDor.PersistentSingleton<ScreenManager>.Instance.GetSceneNameByLevelID(_infoController._levelID, _infoController.CharacterType);

            string levelId = null;

            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.Append(characterName);
            builder.Append(".");
            builder.Append(levelName);

            levelId = builder.ToString();

            float levelTime = PlayerProgress.GetLevelTiming(levelId);
            string timingString = null;

            // A negative timing means no recorded time and is shown as zeros. The third field
            // holds milliseconds in three digits, so 1.05 s prints 00:01:050.
            if (levelTime < 0)
            {
                System.TimeSpan time = System.TimeSpan.FromSeconds(0);
                timingString = string.Format("{0:D2}:{1:D2}:{2:D3}", time.Minutes, time.Seconds, time.Milliseconds);
            }
            else
            {
                // TimeSpan.Minutes drops whole hours, so 3725 s (1 h 2 min 5 s) prints 02:05:000.
                System.TimeSpan time = System.TimeSpan.FromSeconds(levelTime);
                timingString = string.Format("{0:D2}:{1:D2}:{2:D3}", time.Minutes, time.Seconds, time.Milliseconds);
            }

            // Stars are set only for a positive time; otherwise they keep their previous state,
            // which ResetStars can clear.
            if (levelTime > 0)
            {
                int count = TorbeDor.PersistentSingleton<ScreenManager>.Instance.GetStarCountForTiming(levelName, _infoController.CharacterType, levelTime);
                _starHelper.SetStarCount(count);
            }

            int numTokensFoundInLevel = PlayerProgress.GetFoundCollectibleCount(levelId);
            _foundTokensCountText.text = numTokensFoundInLevel.ToString();

            _bShowHasBoosterPanel = false;

            // The booster choice is offered only on gameplay levels and only when the player has a
            // booster.
            if (_infoController.LevelType == ELevelType.GAMEPLAY)
            {
                _bShowHasBoosterPanel = PlayerProgress.HasBooster();
            }
            else
            {
                _bShowHasBoosterPanel = false;
            }

            // bShow = false if tutorial
            bool bShow = true;

            if (_infoController.LevelType == ELevelType.TUTORIAL)
            {
                bShow = false;
            }

            _ratingPanelBG.SetActive(bShow);
            _levelTime.gameObject.SetActive(bShow);

            // This character's levels never show token counts; for others, tokens follow bShow, so
            // tutorials hide them.
            if (_infoController.CharacterType == Character.Cougar)
            {
                _foundTokensCountText.gameObject.SetActive(false);
                _totalTokensCountText.gameObject.SetActive(false);
                _bioTokenIcon.SetActive(false);
            }
            else
            {
                _foundTokensCountText.gameObject.SetActive(bShow);
                _totalTokensCountText.gameObject.SetActive(bShow);
                _bioTokenIcon.SetActive(bShow);
            }

            // Runs after the branch above, so secret levels always hide token counts.
            if (_infoController.LevelType == ELevelType.SECRET)
            {
                _foundTokensCountText.gameObject.SetActive(false);
                _totalTokensCountText.gameObject.SetActive(false);
                _bioTokenIcon.SetActive(false);
            }

            InitializeLocalization();

            _bestTimeText.gameObject.SetActive(bShow);
            _leaderboardButton.gameObject.SetActive(bShow);

            _levelNumberText.text = "LEVEL "+ _infoController._levelID;
            _levelNumberText.text = _infoController.LevelTypeHelper.DisplayingLevelName;
            _levelTime.text = timingString;
            _levelInfo.gameObject.SetActive(true);
            _levelInfo.alpha = 1;

            // While open, the main collider takes input and the level info collider is disabled
            // and deactivated; Hide swaps them back.
            _mainCollider.enabled = true;

            _levelInfoCollider.enabled = false;
            _levelInfoCollider.gameObject.SetActive(false);
        }

        /// <summary>
        /// Resets both toggles and the fill so SetMainFillProgress can drive it again.
        /// </summary>
        public void Hide()
        {
            _playButton.isOn = false;
            _leaderboardButton.isOn = false;

            _mainCollider.enabled = false;

            _levelInfoCollider.gameObject.SetActive(true);
            _levelInfoCollider.enabled = true;

            _mainFillImage.fillAmount = 0;

            _Showing = false;
        }

        public void ResetStars()
        {
            _starHelper.HideAll();
        }

        /// <summary>
        /// Ignored while open, so the fill stays as Show left it; SetProgressFilled has no such
        /// check.
        /// </summary>
        public void SetMainFillProgress(float val)
        {
            if(!_Showing)
                _mainFillImage.fillAmount = val;
        }

        public void SetProgressFilled()
        {
            _mainFillImage.fillAmount = 1f;
        }

        void InitializeLocalization()
        {
            for (int i = 0; i < _LocalizationKeys.Length; i++)
            {
                _LocalizableTexts[i].text = TorbeDor.PersistentSingleton<Localization>.Instance.GetString(_LocalizationKeys[i]);
            }
        }

        /// <summary>
        /// Toggle handler: when on and a booster is available, "PlayOn" opens the booster choice;
        /// without one the level loads at once with no booster. When off, "PlayOff" closes it.
        /// </summary>
        public void OnPlayButton(bool show)
        {
            if (show)
            {
                if(_bShowHasBoosterPanel)
                {
                    _animator.SetTrigger("PlayOn");
                }
                else
                {
                    OnPowerUpUsage(false);
                }
            }
            else
            {
                _animator.SetTrigger("PlayOff");
            }
        }

        public void OnLeaderboardButton(bool show)
        {
            if (show)
            {
                _animator.SetTrigger("LeaderboardOn");
            }
            else
            {
                _animator.SetTrigger("LeaderboardOff");
            }
        }

        /// <summary>
        /// The booster is spent before the load is requested, so the count already reflects the use
        /// when loading starts.
        /// </summary>
        public void OnPowerUpUsage(bool bUse)
        {
            if(bUse)
            {
                PlayerProgress.DecrementBooster();
            }

            _infoController.LoadGameLevel(bUse);
        }

        /// <summary>
        /// Shows the alert icon for levels never played, using the same progress key as Show.
        /// </summary>
        public void CheckAlertIconVisibility()
        {
            string characterName = _infoController.CharacterType.ToString();

            string levelName = TorbeDor.PersistentSingleton<ScreenManager>.Instance.GetSceneNameByLevelID(_infoController._levelID, _infoController.CharacterType);

            string levelId = null;

            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.Append(characterName);
            builder.Append(".");
            builder.Append(levelName);

            levelId = builder.ToString();

            bool bWasPlayed = PlayerProgress.WasLevelEverPlayed(levelId);

            _alertIcon.SetActive(!bWasPlayed);
        }

        public void HideAlertIcon()
        {
            _alertIcon.SetActive(false);
        }

        /// <summary>
        /// Only secret levels check unlock state; IsUnlocked returning 1 means unlocked, and any
        /// other value shows the lock and, if assigned, the help text. Other levels keep the lock
        /// as Awake left it.
        /// </summary>
        public void Initialize()
        {
            _mainCollider.enabled = false;
            _mainIconTarget.sprite = _infoController.BeaconSprite;

            string secretLevelKey = _infoController.CharacterType.ToString() + ".SECRET";

            if (_infoController.LevelType == ELevelType.SECRET)
            {
                int bUnlocked = LockedContentManager.IsUnlocked(secretLevelKey);
                _lockedImage.SetActive(bUnlocked != 1);

                if(_lockedHelpText != null)
                {
                    _lockedHelpText.SetActive(bUnlocked != 1);
                }
            }
        }
    }
}

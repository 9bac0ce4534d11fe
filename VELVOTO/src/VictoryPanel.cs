/*
 * The end-of-level results screen. Initialize copies the run time, best time, star count, unlocks,
 * character, token count and play mode from the managers and then resets the level stats, so it
 * must run before SetVisibility(true). SetVisibility(true) fills the time and token texts and
 * builds a queue of Animator trigger names. The first trigger fires at once, and each
 * OnAnimationFinished call fires the next, so the sequence moves on only as animations report
 * back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using TorbeDor;
using System;

public class VictoryPanel : MonoBehaviour
{
    [SerializeField] private Animator _animator;
    [SerializeField] private Text _itemsCollectedText;
    [SerializeField] private Text _levelTimeText;
    [SerializeField] private LevelInfoStarHelper _starHelper;
    [SerializeField] private GameObject _newRecordGroup;
    [SerializeField] private GameObject _tokenBG;
    [SerializeField] private Text _unlockedBIOText;
    [SerializeField] private Text _unlockedLevelText;
    [SerializeField] private Text _titleText;
    [SerializeField] private Text _accessText;

    private float _thisRunTime;
    private float _currentBestTime;
    private bool _timeIsBetter;
    private int _starCount;
    private ECharacterBios _unlockedBIO;
    private string _nextLevelPrettyName;
    private Character _unlockedChar;
    private bool _bPlayInNonVr;
    private Character _currentCharacter;
    private int _tokenCount;

    /// <summary>
    /// Holds trigger names in the order they should play.
    /// </summary>
    private Queue<string> _animationQueue = new Queue<string>();


    public void Initialize()
    {
		// Clearing here drops any triggers left over from an earlier showing.
		_animationQueue.Clear();
		
        //Retrieve level timing and criteria
        _thisRunTime = GameplayManager.Instance.TotalLevelGameplayTime;
        // Stars are based on this best time, which may come from an earlier run, while the record
        // check compares this run's time with PreviousBestTime.
        _currentBestTime = GameplayManager.Instance.GetLevelTiming();
        bool bTimeIsBetter = false;
        // The run is compared with the best time saved before it; zero or less means no record
        // yet, so any finish counts as a new record.
        if (GameplayManager.Instance.PreviousBestTime <= 0)
        {
            bTimeIsBetter = true;
        }
        else
        {
            bTimeIsBetter = _thisRunTime < GameplayManager.Instance.PreviousBestTime;
        }
        _timeIsBetter = bTimeIsBetter;
        TimingData timingData = ScreenManager.Instance.GetTimingData();
        _starCount = 0;
        // Thresholds are checked from the strictest down and each test is strict; with limits of
        // 60, 90 and 120 s, a best time of 75 s earns 2 stars and 120 s earns none.
        if (_currentBestTime < timingData.ThreeStarTiming) { _starCount = 3; }
        else if (_currentBestTime < timingData.TwoStarTiming) { _starCount = 2; }
        else if (_currentBestTime < timingData.OneStarTiming) { _starCount = 1; }

        //Content unlock info
        _unlockedBIO = InGameUIManager.Instance.UnlockedBIO;
        _nextLevelPrettyName = InGameUIManager.Instance.VictoryPanelNextLevelPrettyName;
        _unlockedChar = InGameUIManager.Instance.UnlockedCharacterWallpaper;

        _currentCharacter = GameplayManager.Instance.GetCurrentCharacter();
        _tokenCount = GameplayManager.Instance.HiddenCollectiblesFoundCount;
        _bPlayInNonVr = ScreenManager.Instance.PlayInNonVR;

        // Every value is copied into a field before this reset, and SetVisibility reads only those
        // copies.
        GameplayManager.Instance.ResetLevelStats();
    }

    public void SetVisibility(bool bVisible)
    {
        gameObject.SetActive(bVisible);
        if (bVisible)
        {
            // Intro is always the first trigger in the queue.
            _animationQueue.Enqueue("Intro");
			_starHelper.HideAll();

			//Time and Records
			TimeSpan t = TimeSpan.FromSeconds(_thisRunTime);
			// The third field is milliseconds, 0 to 999, in three digits; 75.25 s shows as
			// "01:15:250" and 1.05 s as "00:01:050". Hours are dropped.
			_levelTimeText.text = string.Format ("{0:D2}:{1:D2}:{2:D3}", t.Minutes, t.Seconds, t.Milliseconds); 
			if (_timeIsBetter)
			{
				_animationQueue.Enqueue("NewRecord");
			}

			//Stars and Trophies
            _animator.SetInteger("StarCount", _starCount);
            // The Animator integer is set even for zero stars, and only the ShowStars step is
            // skipped in that case.
            if (_starCount > 0)
            {
                _animationQueue.Enqueue("ShowStars");
            }

			//Cougar doesn't have tokens.
			if (_currentCharacter == Character.Cougar)
			{
				// For Character.Cougar the token background is hidden, and neither the TokensFound
				// step nor the token text is set.
				_tokenBG.SetActive(false);
			}
			else
			{
				_animationQueue.Enqueue("TokensFound");
            	// For example, 2 tokens found shows as "2/3".
            	_itemsCollectedText.text = string.Format("{0}/3", _tokenCount);
			}

			//In VR. Buttons and unlocks
			if (!_bPlayInNonVr)
			{
				// In VR, ButtonsAppear is queued before the unlock steps, while in non-VR it comes
				// after the popup.
				_animationQueue.Enqueue("ButtonsAppear");

				//unlock BIO
				if (_unlockedBIO != ECharacterBios.Unknown && _currentCharacter != Character.Cougar)
				{
					_animationQueue.Enqueue("UnlockBIO");
				}

				// unlock LEVEL
				string currentLevel = Application.loadedLevelName;
				// A next-level unlock is shown only when the loaded scene name does not contain
				// "BossFight", and boss fights may queue the wallpaper unlock instead.
				if (!string.IsNullOrEmpty(_nextLevelPrettyName) && !currentLevel.Contains("BossFight"))
				{
					_animationQueue.Enqueue("UnlockLevel");
				}

				//unlock WALLPAPER
				if (_unlockedChar != Character.Unknown && currentLevel.Contains("BossFight"))
				{
					_animationQueue.Enqueue("UnlockWallpaper");
				}
			}
			else
			{
				//unlock BIO
				if (_unlockedBIO != ECharacterBios.Unknown)
				{
					_animationQueue.Enqueue("UnlockBIO");
				}

				//show the non-VR popup
				_animationQueue.Enqueue("ShowNonVRPopup");
				
				//then animate the buttons. Ideally, they will appear while NonVR is focused.
				_animationQueue.Enqueue("ButtonsAppear");
			}

            // EnableButtons is always the last step. For example, a first VR clear with 2 stars on
            // a level that is not Cougar and has no unlocks queues Intro, NewRecord, ShowStars,
            // TokensFound, ButtonsAppear and EnableButtons.
            _animationQueue.Enqueue("EnableButtons");
            // Only the first trigger fires now, and the rest wait for OnAnimationFinished.
            RunAnimationFromQueue();
        }

    }

    private void RunAnimationFromQueue()
    {
		// The queue is never empty here: SetVisibility has just added items, and
		// OnAnimationFinished checks Count first.
		string nextAnim = _animationQueue.Dequeue ();
        _animator.SetTrigger(nextAnim);
        Debug.Log("Triggering: " + nextAnim);
    }

    //Button responses
    public void OnReturnToWarroom()
    {
        // The button handlers only forward to InGameUIManager.
        InGameUIManager.Instance.OnReturnToWarroom();
    }

    public void OnContinueToNextLevel()
    {
        InGameUIManager.Instance.OnContinueToNextLevel();
    }

    public void OnRestartLevel()
    {
        InGameUIManager.Instance.OnRestartLevel();
    }

    public void OnAnimationFinished()
    {
        // Finish callbacks that arrive after EnableButtons do nothing once the queue is empty.
        if (_animationQueue.Count > 0) RunAnimationFromQueue();
    }


    private string GetBIOText(ECharacterBios unlockedBIO)
    {
        string text = null;
        switch (unlockedBIO)
        {
            case ECharacterBios.BlackPanther: text = "BLACK PANTHER BIO"; break;
            case ECharacterBios.BlackWidow: text = "BLACK WIDOW BIO"; break;
            case ECharacterBios.CaptainAmerica: text = "CAPTAIN AMERICA BIO"; break;
            case ECharacterBios.Falcon: text = "FALCON BIO"; break;
            case ECharacterBios.IronMan: text = "IRON MAN BIO"; break;
            case ECharacterBios.ScarletWitch: text = "SCARLET WITCH BIO"; break;
            case ECharacterBios.WarMachine: text = "WAR MACHINE BIO"; break;
            case ECharacterBios.WinterSoldier: text = "WINTER SOLDIER BIO"; break;
            default: break;
        }

        return text;
    }
}

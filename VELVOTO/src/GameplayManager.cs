/*
 * Keeps level-wide gameplay state in one singleton: the main and bonus timers, the current
 * character, difficulty, collectible and timing stats, and a three-segment super meter.
 * OnEnemyDeath tells the action-area state about a kill, adds meter points and grants bonus time.
 * Bonus time pauses the main timer until it runs out, and the main timer then resumes with what it
 * had left. The main timer running out calls GameOver. Victory and ReportLevelStats close a
 * successful run and persist progress. InitializeLevelStats resets per-level values at level
 * start.
 */
using System.Collections;
using UnityEngine;
using System;
using TorbeDor;
using System.Text;
using Screens;

public class GameplayManager : TorbeDor.Singleton<GameplayManager>
{
	#region public members
    
    [HideInInspector]
    public Screens.DefaultGameplayScreen   CurrentGameplayScreen = null;
    /// <summary>
    /// Read from the current gameplay screen. It gives null when no screen is set.
    /// </summary>
    public BaseStateMachineBehaviour CurrentGameplayState
    {
        get
        {
            if (CurrentGameplayScreen)
                return CurrentGameplayScreen.CurrentGameplayState;

            return null;
        }
    }
    /// <summary>
    /// Stays Unknown until SetCurrentCharacter is called.
    /// </summary>
    Character CurrentCharacter = Character.Unknown; //initally undefined
   
    public CharacterList characters = null;
    
    public GameTimer GameTimer
    {
        get
        {
            return _gameTimer;
        }
    }
    
    /// <summary>
    /// Static shortcut to the instance's game timer.
    /// </summary>
    public static GameTimer MainGameTimer
    {
        get
        {
            return GameplayManager.Instance.GameTimer;
        }
    }

    public GameTimer BonustTimer
    {
        get
        {
            return _bonusTimer;
        }
    }

    /// <summary>
    /// The first bonus creates the bonus timer, starts it and pauses the main timer. A bonus that
    /// arrives while the timer runs extends it instead; for example, 3 s added with 1 s left gives
    /// 4 s.
    /// </summary>
    public void AddBonusTime(float amount)
    {
        if(_bonusTimer == null)
        {
            _bonusTimer = new GameTimer(this);
        }
        // The resume handler is attached only when none is attached. ResumeGameTimer detaches
        // itself, so the next bonus re-attaches it.
        if(_bonusTimer.OnTimerRanOut == null)
        _bonusTimer.OnTimerRanOut+= ResumeGameTimer;
        if (!_bonusTimer.IsRunning)
        {
            _bonusTimer.StartTimer(amount);
            _gameTimer.StopTimer();
        }
        else {
            _bonusTimer.AddTime(amount);
        }

    }

    /// <summary>
    /// The bonus timer exists only after the first bonus, hence the null checks.
    /// </summary>
    public void StopAllGameplayTimers()
    {
        if (_bonusTimer != null)
        {
            _bonusTimer.StopTimer();
        }
        if (_gameTimer != null)
        {
            _gameTimer.StopTimer();
        }
    }

    /// <summary>
    /// Restarts the main timer from its remaining value, so bonus time never consumes it, then
    /// unhooks itself.
    /// </summary>
    private void ResumeGameTimer()
    {
        _gameTimer.StartTimer(_gameTimer.TimeLeft);
        _bonusTimer.OnTimerRanOut -= ResumeGameTimer;
    }
    
    #region victory/gameover
    
    /// <summary>
    /// Notifies all the listeners that gameplay has been completed successfully
    /// and starts the outro.
    /// </summary>
    public void Victory()
    {
        // The order is: timers stopped, HUD reset, meter consumed, player stopped, then the
        // screen's "Outro" transition.
        StopAllGameplayTimers();
        MainGameTimer.StopTimer();
        BaseBehaviourSingleton<InGameUIManager>.Instance.ShowStunEffectOnHUD(false);
        BaseBehaviourSingleton<InGameUIManager>.Instance.ResetSuperMeter();
        BaseBehaviourSingleton<InGameUIManager>.Instance.InitializeWarroomUI();        
        ConsumeSuperMeter();
        StopAllGameplayTimers();
		BaseBehaviourSingleton<PlayerController>.Instance.StopGameplay();
        TriggerTransitionWithName("Outro");
    }

    public void GameOver(FailureReason reason)
    {
        // The flag makes repeat calls no-ops until InitializeLevelStats clears it, so a timeout
        // and another failure cannot both tear the level down.
        if(_isGameOver)
        {
            return;
        }
        _isGameOver = true;
        UsingBooster = false;
        string levelName = GetLongCharacterLevelName();
        FlurryUnifiedManager.OnGameOver(levelName, GetCurrentCharacter(), reason.ToString());
        BaseBehaviourSingleton<InGameUIManager>.Instance.ShowStunEffectOnHUD(false);
        // Teardown waits for a slow-motion warp and then a 0.2 s fade to finish before the screen
        // manager handles game over and the HUD, meter and timers are reset.
        TimeController.Instance.StartTimeWarp(TimeController.Instance.sloMoFactorCurve, -1f, 2f, null, () =>
        {
            RiftFade.Instance.FadeOut(0.2f, 0f, () =>
            {
                TorbeDor.PersistentSingleton<ScreenManager>.Instance.GameOver(reason);
                BaseBehaviourSingleton<InGameUIManager>.Instance.ResetSuperMeter();
                BaseBehaviourSingleton<InGameUIManager>.Instance.InitializeWarroomUI();
                BaseBehaviourSingleton<InGameUIManager>.Instance.DestroyGameplayUI();
                TonemappingManager.Instance.Shutdown();
                ConsumeSuperMeter();
                StopAllGameplayTimers();
                BaseBehaviourSingleton<PlayerController>.Instance.StopGameplay();
            });
        });
    }
    
    public void ReturnToWarRoom()
    {      
        
    }
    
    public void ContinueToNextLevel()
    {
        
    }
    
    #endregion
    
    /// <summary>
    /// Does nothing when no gameplay screen is set.
    /// </summary>
    public void TriggerTransitionWithName(string name)
    {
        if (CurrentGameplayScreen != null)
        {
            CurrentGameplayScreen.TriggerTransition(name);
        }
    }

    public void OnEnemyDeath(int enemyID)
    {
        // The current state must be the action-area controller; during any other state this cast
        // or the call throws.
        GameplayActionAreaStateController currAA = (GameplayActionAreaStateController)CurrentGameplayState;
        currAA.HandleEnemyDeath(enemyID);
        
        int scoreToAdd = UsingBooster? Constants.Gameplay.SuperMeter.PointsPerEnemyWithBooster: Constants.Gameplay.SuperMeter.PointsPerEnemy;
        AddScoreToSuperMeter(scoreToAdd);
        int filledSegments = BaseBehaviourSingleton<InGameUIManager>.Instance.filledSegments;
        float bonusTimerToAdd = Constants.Gameplay.TimeGrantedByEachKill;

        if (UsingBooster)
        {
            // Bonus = base time × multiplier indexed by filled segments; for example, base 2 with
            // multiplier 1.5 at one segment gives 3 s. Each multiplier array needs an entry for
            // every possible segment count.
            bonusTimerToAdd *= Constants.Gameplay.SuperMeterTimeMultiplierWithBooster[filledSegments];   
        }
        else
        {
            bonusTimerToAdd *= Constants.Gameplay.SuperMeterTimeMultiplier[filledSegments];
        }
        AddBonusTime(bonusTimerToAdd);
    }
    
    public void OnTravelPointUpdate(ActionAreaNavPoint travelPoint)
    {
        // Requires CurrentGameplayScreen to be set.
        CurrentGameplayScreen.HandleTravelPointUpdate(travelPoint);
    }
    
    public void OnHiddenCollectibleFound(int tokenID)
    {
        // tokenID must be 0–2, because the array has three slots; 1 marks a slot as found.
        HiddenCollectiblesFound[tokenID] = 1;
        HiddenCollectiblesFoundCount++;
        BaseBehaviourSingleton<InGameUIManager>.Instance.AddHiddenCollectible();
    }
    
    /// <summary>
    /// Resets per-level state. Difficulty is forced to EASY, and found collectibles are loaded from
    /// saved progress so earlier finds carry over. Levels whose long name contains SecretLevel or
    /// BossFight turn the super meter off.
    /// </summary>
    public void InitializeLevelStats()
    {

        string levelName = GetLongCharacterLevelName();
        FlurryUnifiedManager.OnLevelStart(levelName, GetCurrentCharacter());

        HasPerfectRun = true;
        GameDifficulty = Difficulty.EASY;//default for now
        HiddenCollectiblesFound = new int[3]{0,0,0};
        
        HiddenCollectiblesFoundCount = PlayerProgress.GetFoundCollectibleCount(levelName);
        PlayerProgress.GetFoundCollectiblesArray(HiddenCollectiblesFound, levelName);
        BaseBehaviourSingleton<InGameUIManager>.Instance.CollectibleCount = HiddenCollectiblesFoundCount;
        TotalLevelGameplayTime = 0;
        // Clears the guard so GameOver can run again in this level.
        _isGameOver = false;
        
        BaseBehaviourSingleton<InGameUIManager>.Instance.UnlockedBIO = ECharacterBios.Unknown;
        BaseBehaviourSingleton<InGameUIManager>.Instance.UnlockedCharacterWallpaper = Character.Unknown;
        BaseBehaviourSingleton<PlayerController>.Instance.SetSuperPowerButtonTracking(true);
        PlayerProgress.SetLevelEverPlayed(levelName);
        if(levelName.Contains("SecretLevel") || levelName.Contains("BossFight"))
            this._shouldUseSuperMeter = false;
        else
            this._shouldUseSuperMeter = true;
    }
    
    
    /// <summary>
    /// This method calls all neccessary Lockedcontent methods
    /// to unlock the content that user progressed to.
    /// </summary>
    public void ReportLevelStats()
    {
        Screens.DefaultGameplayScreen   currentLevelScreen = PersistentSingleton<ScreenManager>.Instance.CurrentScreen as Screens.DefaultGameplayScreen;;

        // Leaves without saving anything unless the current screen is a gameplay screen.
        if (currentLevelScreen == null)
        {
            return;
        }
        
        string characterID = CurrentCharacter.ToString();
        
        string shortLevelName = currentLevelScreen.GetCurrentLevelName();
        string levelName = GetLongCharacterLevelName();
        FlurryUnifiedManager.OnVictory(shortLevelName, GetCurrentCharacter());
       
        float bestTime = PlayerProgress.GetLevelTiming(levelName);
        PreviousBestTime = bestTime;
        // A time is saved when none is stored (≤ 0) or the run is faster. For example, stored 95
        // with a run of 80 saves 80, while a run of 100 keeps 95.
        if(bestTime <= 0 || TotalLevelGameplayTime < bestTime)
        {
            PlayerProgress.SetLevelTiming(levelName, (UsingBooster), TotalLevelGameplayTime);
        }
        UsingBooster = false;
        // Finding all three collectibles unlocks "BIO." plus the screen's bio.
        if(HiddenCollectiblesFoundCount == 3)
        {
            BaseBehaviourSingleton<InGameUIManager>.Instance.UnlockedBIO = currentLevelScreen.UnlockableBIO; 
            LockedContentManager.UnlockItem(String.Concat("BIO.", currentLevelScreen.UnlockableBIO),1);
        }
        
        PlayerProgress.SetFoundCollectibles(HiddenCollectiblesFound, levelName);
        
        this.ShowBossDefeatedCongratsWindow = false;
        if(currentLevelScreen.IsBossLevel)
        {
            // For Cougar the stored value counts boss defeats. From a stored 0, the first win
            // stores 1 with no congrats; the second stores 2 and shows the congrats window and a
            // wallpaper; after that the value 2 counts as seen. Other characters are seen once the
            // value is 1.
            string unlockName = String.Concat("BOSS.", characterID);
            bool seenAlready = false;
            if(CurrentCharacter == Character.Cougar)
            {
                seenAlready = LockedContentManager.IsUnlocked(unlockName) == 2;
            }
            else
            {
                seenAlready = LockedContentManager.IsUnlocked(unlockName) == 1;
            }
            if(!seenAlready)
            {
                // HeroGuy and SpaceMan also get a wallpaper on their first boss defeat.
                if(CurrentCharacter == Character.HeroGuy)
                {
                    LockedContentManager.UnlockItem("WallpaperCA",1);
                    BaseBehaviourSingleton<InGameUIManager>.Instance.UnlockedCharacterWallpaper = CurrentCharacter;
                }
                else if(CurrentCharacter == Character.SpaceMan)
                {
                    LockedContentManager.UnlockItem("WallpaperIM",1);
                    BaseBehaviourSingleton<InGameUIManager>.Instance.UnlockedCharacterWallpaper = CurrentCharacter;
                }

                if(CurrentCharacter == Character.Cougar)
                {
                    int bossSeenCount = LockedContentManager.IsUnlocked(unlockName);
                    bossSeenCount+=1;
                    LockedContentManager.UnlockItem(unlockName,bossSeenCount);
                    if(bossSeenCount == 2)
                    {
                        this.ShowBossDefeatedCongratsWindow = true; 
                        LockedContentManager.UnlockItem("WallpaperBP",1);
                        BaseBehaviourSingleton<InGameUIManager>.Instance.UnlockedCharacterWallpaper = CurrentCharacter;
                    }
                }
                else
                {
                    this.ShowBossDefeatedCongratsWindow = true; 
                    LockedContentManager.UnlockItem(unlockName,1);
                }
            }
        }
        
        string nextLevelName = PersistentSingleton<ScreenManager>.Instance.GetNextLevelName();
        // The next level, keyed "<character>.<next level>", is unlocked only outside non-VR play
        // and only when a next level exists.
        if (!PersistentSingleton<ScreenManager>.Instance.PlayInNonVR && !String.IsNullOrEmpty(nextLevelName))
        {
            StringBuilder characterAndLevelName = new StringBuilder();
            characterAndLevelName.Append(characterID);
            characterAndLevelName.Append(".");
            characterAndLevelName.Append(nextLevelName);
            PlayerProgress.UnlockLevel(characterAndLevelName.ToString());

            String prettyName = PersistentSingleton<ScreenManager>.Instance.GetPrettyNextLevelName(this.CurrentCharacter);
            BaseBehaviourSingleton<InGameUIManager>.Instance.VictoryPanelNextLevelPrettyName = prettyName;
        }
        
        PlayerProgress.Save();
    }
    
    
    /// <summary>
    /// Only the collectible count is reset here.
    /// </summary>
    public void ResetLevelStats()
    {
        HiddenCollectiblesFoundCount = 0;
    }
    
    public float GetLevelTiming()
    {
        string levelName = GetLongCharacterLevelName();
        return PlayerProgress.GetLevelTiming(levelName);
    }
    #endregion
    
    #region private members
    
    private GameTimer _gameTimer                = null;
    /// <summary>
    /// Null until the first AddBonusTime call.
    /// </summary>
    private GameTimer _bonusTimer               = null;

    [HideInInspector]
    public Difficulty GameDifficulty              = Difficulty.EASY;

    private int[] HiddenCollectiblesFound         = null;
    [HideInInspector]
    public int HiddenCollectiblesFoundCount       = 0;
    
    [HideInInspector]
    public float TotalLevelGameplayTime           = 0.0f;
    
    // The level's best time as saved before ReportLevelStats saved this run.
    [HideInInspector]
    public float PreviousBestTime                 = 0.0f;
    
    [HideInInspector]
    public int SuperMeterPoints                   = 0;
    
    [HideInInspector]
    public bool UsingBooster                      = false;

    [HideInInspector]
    public bool HasPerfectRun                     = true;
    
    [HideInInspector]
    public bool ShowBossDefeatedCongratsWindow    = false;
    
    private bool _isGameOver                      = false;

    /// <summary>
    /// Set per level by InitializeLevelStats; when false, meter scoring and filling are ignored.
    /// </summary>
    private bool _shouldUseSuperMeter             = true;

    /// <summary>
    /// Creates the main timer and routes its timeout to GameOver(OUT_OF_TIME).
    /// </summary>
    void Awake()
    {
        RegisterSingleton(this);        
        _gameTimer                          = new GameTimer(this);
        _gameTimer.OnTimerRanOut           += OnTimerRanOutHandler;
        
        HiddenCollectiblesFound = new int[3] {0,0,0};
        
    }
    
    void OnTimerRanOutHandler()
    {
        GameOver(FailureReason.OUT_OF_TIME);
    }
    
    /// <summary>
    /// Each call cancels any pending drain and, below the maximum, adds points and restarts the
    /// drain, so every kill pushes draining back by DrainDelay. At the maximum it only shows the
    /// meter. The string form of StopCoroutine stops only coroutines started by name, which is why
    /// both calls use the string.
    /// </summary>
    public void AddScoreToSuperMeter(int count)
    {
        if(_shouldUseSuperMeter)
        {		
            StopCoroutine("SuperMeterDrainRoutine");
            if(SuperMeterPoints == Constants.Gameplay.SuperMeter.MaxPointCount)
            {
                PlayerController.Instance.SuperMeterState   = ESuperMeterState.Showing;
            }
            else
            {
                SuperMeterAddScore_internal(count);
                if(SuperMeterPoints != 0 || SuperMeterPoints != Constants.Gameplay.SuperMeter.MaxPointCount)
                {
                    StartCoroutine("SuperMeterDrainRoutine");
                }
            }
        }
    }
    
    public void FillSuperMeter()
    {
        if(_shouldUseSuperMeter)
        {
            StopCoroutine("SuperMeterDrainRoutine");
            SuperMeterPoints = Constants.Gameplay.SuperMeter.MaxPointCount;
            PlayerController.Instance.SuperMeterState   = ESuperMeterState.Showing;
            
            float val           = (float)SuperMeterPoints / Constants.Gameplay.SuperMeter.MaxPointCount;
            BaseBehaviourSingleton<InGameUIManager>.Instance.SetSuperMeterValue(val);            
        }
    }
    
    /// <summary>
    /// After DrainDelay, one point drains per interval down to the floor of the current segment:
    /// 30, 15 or 0. For example, 22 points drain to 15, and 10 points drain to 0, which then resets
    /// the meter.
    /// </summary>
    IEnumerator SuperMeterDrainRoutine()
    {        
        yield return new WaitForSeconds(Constants.Gameplay.SuperMeter.DrainDelay);
        
        
        if(SuperMeterPoints == Constants.Gameplay.SuperMeter.MaxPointCount)
        {
            PlayerController.Instance.SuperMeterState   = ESuperMeterState.Showing;
            yield break;
        }
        
        int limit = 0;
        if(SuperMeterPoints >=30)
        {
            limit = 30;
        }
        else if(SuperMeterPoints >= 15)
        {
            limit = 15;
        }
        
        while(SuperMeterPoints > limit)
        {
            SuperMeterAddScore_internal(-1);
            yield return new WaitForSeconds(Constants.Gameplay.SuperMeter.TimeRequiredForDrainingOnePoint);
        }
        
        if(SuperMeterPoints == 0)
        {
            SuperMeterReset_internal();
        }
    }
    
    /// <summary>
    /// Clamps points to 0–MaxPointCount, then maps them into the fill bounds of their segment:
    /// 0–15, 16–30 or 31–max. For example, 15 lands at the end of the first segment's bounds and 16
    /// at the start of the second.
    /// </summary>
    void SuperMeterAddScore_internal(int count)
    {
        SuperMeterPoints   += count;
        SuperMeterPoints    = Mathf.Clamp(SuperMeterPoints, 0, Constants.Gameplay.SuperMeter.MaxPointCount);
        
        float val   = 0.0f;
        if(SuperMeterPoints >= 0 && SuperMeterPoints <= 15)
        {
            val = DalvarenMath.MapRange(SuperMeterPoints,
                                       0.0f,
                                       15.0f,
                                       Constants.Gameplay.SuperMeter.FirstSegmentFillBounds[0],
                                       Constants.Gameplay.SuperMeter.FirstSegmentFillBounds[1]);
        }
        else if(SuperMeterPoints > 15 && SuperMeterPoints <= 30)
        {
            val = DalvarenMath.MapRange(SuperMeterPoints,
                                       16.0f,
                                       30.0f,
                                       Constants.Gameplay.SuperMeter.SecondSegmentFillBounds[0],
                                       Constants.Gameplay.SuperMeter.SecondSegmentFillBounds[1]);                        
        }
        else if(SuperMeterPoints > 30 && SuperMeterPoints <= Constants.Gameplay.SuperMeter.MaxPointCount)
        {
            val = DalvarenMath.MapRange(SuperMeterPoints,
                                       31.0f,
                                       Constants.Gameplay.SuperMeter.MaxPointCount,
                                       Constants.Gameplay.SuperMeter.ThrirdSegmentFillBounds[0],
                                       Constants.Gameplay.SuperMeter.ThrirdSegmentFillBounds[1]);
        }
        BaseBehaviourSingleton<InGameUIManager>.Instance.SetSuperMeterValue(val);                                                                                     
    }
    
    /// <summary>
    /// Stops the drain before zeroing, so a running drain cannot change the points afterwards.
    /// </summary>
    void SuperMeterReset_internal()
    {
        StopCoroutine("SuperMeterDrainRoutine");
        SuperMeterPoints = 0;
        BaseBehaviourSingleton<InGameUIManager>.Instance.ResetSuperMeter();   
    }
    
    public void ConsumeSuperMeter()
    {
        SuperMeterReset_internal();
    }
    
    #endregion
    
    #region protected members
    public void SetCurrentCharacter(Character character)
    {
        CurrentCharacter    = character;
    }

    public Character GetCurrentCharacter()
    {
        return CurrentCharacter;
    }

    public CharacterData GetCharacter(Character character)
    {
        return GetCharacter(character.ToString());
    }
    
    /// <summary>
    /// Linear search by name. It gives null when the list is missing or nothing matches; the
    /// Character overload passes the enum's name.
    /// </summary>
    public CharacterData GetCharacter(string name)
    {        
        if(characters == null)
        {
            return null;
        }
        
        for (int i = 0; i < characters.characterList.Count; i++)
        {
            if(characters.characterList[i].characterName == name)
            {
                return characters.characterList[i];
            }
        }
        
        return null;
    }
    
    public CharacterData currentCharacter
    {
        get
        {
            return GetCharacter(CurrentCharacter);
        }
    }
   
    /// <summary>
    /// Builds the "&lt;character&gt;.&lt;level&gt;" key used for progress and reporting, such as
    /// "HeroGuy.L" for a level named L. It gives null outside a gameplay screen.
    /// </summary>
    public string GetLongCharacterLevelName()
    {
        Screens.DefaultGameplayScreen   currentLevelScreen = PersistentSingleton<ScreenManager>.Instance.CurrentScreen as Screens.DefaultGameplayScreen;
        if (currentLevelScreen == null)
            return null;

        string characterID  = CurrentCharacter.ToString();
        string levelName    = currentLevelScreen.GetCurrentLevelName();

        StringBuilder sb   = new StringBuilder();
        sb.Append(characterID);
        sb.Append(".");
        sb.Append(levelName);
        return sb.ToString();
    }
    #endregion
}

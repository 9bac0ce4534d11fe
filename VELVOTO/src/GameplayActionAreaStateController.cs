/*
 * Runs one combat area of a level as a gameplay state. One frame after entry it reads the area's
 * wave data for the current difficulty, starts the clearing timer and a HUD timer updater, and
 * launches a coroutine that spawns each wave's enemies on a schedule. A cap on living enemies
 * throttles spawning: the living count rises in SpawnEnemy and falls only in HandleEnemyDeath,
 * which GameplayManager calls for each kill. Once every wave is spawned and killed,
 * ProceedToNextActionArea stops the timers, adds the elapsed time to the level total and reveals
 * the next travel destinations. Leaving the state cancels the entry and spawn coroutines.
 */
using UnityEngine;
using TorbeDor;
using System.Collections;
using System.Text;

public class GameplayActionAreaStateController: BaseStateMachineBehaviour
{
    #region private members
    
    /// <summary>
    /// Index into GameplayHelper.ActionAreas that selects both this area's travel point and its
    /// wave data. It is also reported when the area activates.
    /// </summary>
    [SerializeField] protected int ActionAreaID;
    /// <summary>
    /// Handle kept so ProceedToNextActionArea can stop the HUD timer updates when the area is
    /// cleared.
    /// </summary>
    private Coroutine _timerUIUpdateRoutine;
    private SpawnPointHelper _spawnPointHelper = null;
    private GameplayHelper _gameplayHelper = null;
    private GameObject _enemyParentGroup = null;
    [HideInInspector]
    public int _waveCount = 0;
    [HideInInspector]
    public int _currentWave = 0;
    private int _enemiesInWave = 0;
    /// <summary>
    /// Enemies spawned so far in the current wave, reset for each wave. It also serves as the new
    /// enemy's EnemyID and name suffix.
    /// </summary>
    private int _spawnedEnemies = 0;

    /// <summary>
    /// Living enemies, used both to enforce the on-screen cap and to decide when a wave is over.
    /// </summary>
    private int _aliveEnemiesCount = 0;
    private float _delayBetweenWaves = 1.0f;
    
    private int _maxEnemiesInScene = 6;
    /// <summary>
    /// Scales the elapsed wave time before it is compared with the spawn schedule. With 2.0, an
    /// entry scheduled at 6 s spawns after about 3 s.
    /// </summary>
    private float _spawnTimeMultiplier = 1.0f;
    /// <summary>
    /// Travel point whose child destinations are revealed when the area clears.
    /// HandleTravelPointUpdate replaces it.
    /// </summary>
    ActionAreaNavPoint _currentTravelPoint = null;
    protected ActionArea _currentArea = null;

    #endregion
    
    #region public methods

    protected override void OnGamepalyStateEnter()
    {
        // Setup runs in a coroutine so it can wait a frame and then half a second. The handle lets
        // exit cancel it.
        _delayedEnterRoutine = StartCoroutine(DelayedEnter());
    }

   
    float _waveTime = 0;
    /// <summary>
    /// Time limit for clearing the area. It keeps this default until Initialize reads the
    /// per-difficulty value, and it is later used to compute the time spent.
    /// </summary>
    float _timeForClearingAA = Constants.Gameplay.DefaultTimerValue;
    float _actionAreaTime = 0;
    
    protected Coroutine _delayedEnterRoutine = null;
   
    IEnumerator DelayedEnter()
    {
        yield return null;
        Initialize();
        StartTimingRoutine();
        // The HUD notice and combat audio start half a second after the timers do.
        yield return new WaitForSeconds(0.5f);
        BaseBehaviourSingleton<InGameUIManager>.Instance.NotifyActionAreaStart();
        // The as-cast gives null when the audio manager is not a GameplayAudioManager, and the
        // call is then skipped.
        GameplayAudioManager sound = ATManager.Instance as GameplayAudioManager;
        if (sound)
            sound.OnStartAction();
        FlurryUnifiedManager.OnActionAreaActivate(GameplayManager.Instance.GetLongCharacterLevelName(),GameplayManager.Instance.GetCurrentCharacter(), ActionAreaID);
		PlayerController.Instance.SetSuperPowerButtonTracking(true);    
    }

    protected override void OnGamepalyStateExit()
    {
        // Both coroutines are stopped so no enemy spawns and no delayed start notice fires after
        // the state is left. Nulling the handles makes a repeated exit skip these calls.
        if (_timingRoutine != null)
        {
            StopCoroutine(_timingRoutine);
            _timingRoutine = null;
        }
        if (_delayedEnterRoutine != null)
        {
            StopCoroutine(_delayedEnterRoutine);
            _delayedEnterRoutine = null;
        }
        if (PlayerController.Instance.IsPerformingSuperPower)
            PlayerController.Instance.StopSuperPower();
        
		PlayerController.Instance.SetSuperPowerButtonTracking(false); 
    
    }
    
    #endregion

    #region protected members
    
    protected virtual void Initialize()
    {
        _gameplayHelper = Constants.Scene.GetHelperInContent<GameplayHelper>();
        _enemyParentGroup = Constants.Scene.GetEnemiesGroup();

        // ActionAreaID indexes the list directly, so it must be within range.
        ActionAreaNavPoint tp = _gameplayHelper.GetTravelPointByID(ActionAreaID);

        // Every travel point is hidden during combat. Only this area's children come back when it
        // clears.
        _gameplayHelper.HideAllTravelPoints();
        _currentTravelPoint = tp;

        // The same list entry read as area data. It must be an ActionArea, because the as-cast
        // would otherwise give null.
        ActionArea actionArea = _gameplayHelper.ActionAreas[ActionAreaID] as ActionArea;
        // The difficulty's enum value is used as an index, so each per-difficulty array below
        // needs an entry at this position.
        int currentDifficultyID = (int)GameplayManager.Instance.GameDifficulty;

        _waveCount = actionArea.Waves.Length;

        // With no waves, destinations open at once, and the cap, delay, multiplier and limit keep
        // their earlier values. TimingRoutine then has nothing to spawn and goes straight to
        // ProceedToNextActionArea.
        if (_waveCount == 0)
        {
            _currentTravelPoint.ActivateChildDestinations();
            return;
        }
        _maxEnemiesInScene           = actionArea.MaxEnemiesInSceneAtOnce;

        _delayBetweenWaves           = actionArea.DelayBetweenWaves[currentDifficultyID];
        _spawnTimeMultiplier         = actionArea.SpawnTimeMultiplier[currentDifficultyID];
        _timeForClearingAA           = actionArea.TimeForClearingActionArea[currentDifficultyID];
        _currentArea                 = actionArea;
    }

    
    /// <summary>
    /// Pushes the game timer's remaining time to the HUD every 0.1 s until it reaches zero or
    /// ProceedToNextActionArea stops this loop.
    /// </summary>
    IEnumerator UpdateTimerUIRoutine()
    {
        float timeLeft = GameplayManager.Instance.GameTimer.TimeLeft;
        
        while(timeLeft>0.0f)
        {
            timeLeft = GameplayManager.Instance.GameTimer.TimeLeft;            
            BaseBehaviourSingleton<InGameUIManager>.Instance.GameTime = timeLeft;
            yield return new WaitForSeconds(0.1f);
        }
    }
    Coroutine _timingRoutine = null;
    
    /// <summary>
    /// Any bonus time still running from an earlier kill is stopped as this area's own timer
    /// starts.
    /// </summary>
    protected void StartTimingRoutine()
    {
        _timingRoutine       = StartCoroutine(TimingRoutine());
        GameplayManager.Instance.GameTimer.StartTimer(_timeForClearingAA);
		
		if(GameplayManager.Instance.BonustTimer != null)
        {
            GameplayManager.Instance.BonustTimer.StopTimer();
        }
        _timerUIUpdateRoutine = StartCoroutine(UpdateTimerUIRoutine());
        _actionAreaTime       = Time.time;
    }
    
    /// <summary>
    /// Wave clock = (now − wave start − time spent blocked at the cap) × _spawnTimeMultiplier.
    /// Example: multiplier 1.5, 4 s since the wave started and 1 s blocked give 4.5, so an entry at
    /// 4.0 spawns and one at 5.0 waits. A wave ends when all its entries have spawned and none are
    /// alive; after DelayBetweenWaves the counters reset.
    /// </summary>
    IEnumerator TimingRoutine()
    {
        float _waitTime = 0;
        float _waveStartTime = Time.timeSinceLevelLoad;

        float _waveTime = 0;
        float dt = 0;
        int _currentWaveTimeID = 0;

        while (_currentWave < _waveCount)
        {
            // Entry count is the length of the wave's _time array, so _lut must hold one entry per
            // time.
            int waveEnemyCount = _currentArea.Waves[_currentWave]._time.Length;

            while (_spawnedEnemies < waveEnemyCount)
            {
                // While the cap is reached, the wave clock is paused. The blocked time goes into
                // _waitTime so the schedule resumes where it stopped.
                if (_aliveEnemiesCount >= _maxEnemiesInScene)
                {
                    float _timeOnWait = Time.timeSinceLevelLoad;

                    while (_aliveEnemiesCount >= _maxEnemiesInScene)
                    {
                        yield return new WaitForSeconds(0.6f);
                    }
                    _waitTime += (Time.timeSinceLevelLoad - _timeOnWait);
                }
                else
                {
                    dt = Time.timeSinceLevelLoad - _waveStartTime - _waitTime;
                    _waveTime = dt * _spawnTimeMultiplier;


                    WaveInformation lwi = _currentArea.Waves[_currentWave];

                    //Time to spawn the next enemy?
                    if (lwi._time[_currentWaveTimeID] < _waveTime)
                    {
                        // Each _lut entry supplies indexes into the wave's prefab, waypoint set,
                        // spawn transform and shooting position arrays.
                        int prefabID    = lwi._lut[_currentWaveTimeID].prefabID;
                        int wpsetid     = lwi._lut[_currentWaveTimeID].waypoitSetID;
                        int trid        = lwi._lut[_currentWaveTimeID].transformID;
                        int sPosID      = lwi._lut[_currentWaveTimeID].shootingPositionID;

                        EnemyBase enemy = SpawnEnemy(lwi._spawnTransforms[trid], lwi._waypointSets[wpsetid], lwi._enemyPrefabs[prefabID], lwi._shootingPositions[sPosID]);

                        // Entries are consumed strictly in order, so _time must be ascending or
                        // later entries wait behind earlier ones.
                        _currentWaveTimeID++;
                        if (enemy != null)
                        {
                            // The behaviour tree starts only after SpawnEnemy has assigned
                            // waypoints.
                            enemy.RunBehaviourTree();
                        }
                    }
                }

                // Polling at 0.6 s allows at most one spawn per poll.
                yield return new WaitForSeconds(0.6f);
            }

            // The wave is not over until every spawned enemy has reported its death.
            while (_aliveEnemiesCount > 0)
            {
                yield return new WaitForSeconds(0.6f);
            }

            yield return new WaitForSeconds(_delayBetweenWaves);

            // Resets the per-wave counters and clock and moves on to the next wave.
            if (_spawnedEnemies >= waveEnemyCount)
            {
                _waitTime               = 0;
                _waveStartTime          = Time.timeSinceLevelLoad;
                _spawnedEnemies         = 0;
                _currentWave            = _currentWave + 1;
                _currentWaveTimeID      = 0;
            }
        }

        while (_aliveEnemiesCount > 0)
        {
            yield return new WaitForSeconds(0.6f);
        }


        ProceedToNextActionArea();
    }


    /// <summary>
    /// Returns null once all waves are done. Otherwise it instantiates the prefab under the enemy
    /// group, names it, wires waypoints and counts it as alive and spawned.
    /// </summary>
    protected EnemyBase SpawnEnemy(Transform pos, Navigation.Waypoints.WaypointSet wpset, GameObject prefab, ShootingPosition shootPosition = null)
    {
        if (_currentWave < _waveCount)
        {
            Vector3 position            = pos.position;
            GameObject _enemy           = (GameObject)GameObject.Instantiate(prefab);

            if (_enemy == null)
                return null;

            _enemy.transform.SetParent(_enemyParentGroup.transform, true);
            
      
            _enemy.transform.localPosition   = position;
            _enemy.transform.rotation   = pos.rotation;

            // The name is the prefab name, an underscore and the index within the wave; for
            // example, the fourth enemy from prefab X is "X_3".
            StringBuilder _sb = new StringBuilder();
            _sb.Append(prefab.name);
            _sb.Append("_");
            _sb.Append(_spawnedEnemies.ToString());

            _enemy.name     = _sb.ToString();

            // The prefab must carry an EnemyBase on itself or on a child.
            EnemyBase _eb                   = _enemy.GetComponentInChildren<EnemyBase>();
            // The ID is the index within the wave, so IDs repeat from one wave to the next.
            _eb.EnemyID                     = _spawnedEnemies;
            _eb.SetupWaypointSet(wpset, shootPosition);
            MaterialControlVolume.AddUnassignedRenderer(_eb.SkinnedMeshRenderer);

            _aliveEnemiesCount              = _aliveEnemiesCount + 1;
            _spawnedEnemies                 = _spawnedEnemies + 1;


            return _eb;
        }

        return null;
    }


    /// <summary>
    /// The game timer is stopped before TimeLeft is read, so the value is fixed. Time spent = limit
    /// − time left; for example, limit 60 with 22.5 left adds 37.5 to the level total.
    /// </summary>
    void ProceedToNextActionArea()
    {
        BaseBehaviourSingleton<InGameUIManager>.Instance.NotifyActionAreaClear();
        PlayerController.Instance.SetSuperPowerButtonTracking(false);
        if(GameplayManager.Instance.BonustTimer != null)
        {
            GameplayManager.Instance.BonustTimer.StopTimer();
        }
        GameplayManager.Instance.GameTimer.StopTimer();
        StopCoroutine(_timerUIUpdateRoutine);
        _timerUIUpdateRoutine = null;
        _actionAreaTime = _timeForClearingAA - GameplayManager.Instance.GameTimer.TimeLeft;
        GameplayManager.Instance.TotalLevelGameplayTime += _actionAreaTime;
        // Reveals the next destinations so the player can move on.
        _currentTravelPoint.ActivateChildDestinations();
      	
      	GameplayAudioManager sound = ATManager.Instance as GameplayAudioManager;
        if (sound)
            sound.OnStartPeace();
    }

    #endregion

    #region public members

    /// <summary>
    /// Lowers the living count that TimingRoutine polls. enemyID is not used.
    /// </summary>
    public void HandleEnemyDeath(int enemyID)
    {
        _aliveEnemiesCount = _aliveEnemiesCount - 1;
    }

    /// <summary>
    /// Hides the old point's destinations before switching to the new point.
    /// </summary>
    public void HandleTravelPointUpdate(ActionAreaNavPoint travelPoint)
    {
        _currentTravelPoint.HideChildDestinations();
        _currentTravelPoint = travelPoint;
    }

    public void DeleteAllPendingEnemiesInActionArea()
    {
    }
    #endregion

}

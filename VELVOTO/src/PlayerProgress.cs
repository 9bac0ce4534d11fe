/*
 * Holds the player's saved progress in one static PlayerProgressEntry, stored as JSON under a
 * single PlayerPrefs key. The static constructor loads that entry on first use of the class or
 * falls back to defaults, and Save reserializes the whole entry. Per-level data lives in a list
 * searched linearly by level name; a setter that finds no entry appends a new one. Booster,
 * camera-permission and rating changes save at once, while several level setters change only
 * memory and rely on a later Save.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/*
 * Encapsulation of full progress snapshot.
 * The state should be read once at startup of the game and write changes everytime there is an update.
 */
 public static class PlayerProgress
 {
     [Serializable]
     public class LevelProgress
     {
         public string LevelName;
         public bool bIsLevelUnlocked = false;
         public bool bWasEverPlayed = false;
         /// <summary>
         /// -1 means no time is recorded; SetLevelTiming treats any value of zero or below as
         /// unset.
         /// </summary>
         public float ShortestTime = -1.0f;
         /// <summary>
         /// One slot per collectible, where 1 marks it found; new entries get three slots, which
         /// caps the input SetFoundCollectibles accepts for them.
         /// </summary>
         public int[] TokensFound = new int[3];
     }
     [Serializable]
    public class PlayerProgressEntry
     {
         public bool HasCameraPersmission = false;
         public List<LevelProgress> Levels = new List<LevelProgress>();
         public AppRating AppRatingData = new AppRating();
         public int BoosterCount = 1;
     }

     private const string PREFS_KEY = "PLAYER_PROGRESS";

     [Serializable]
     public class AppRating
     {
        public bool UserHasRatedApp = false;
        /// <summary>
        /// Dismissing resets the countdown to this value of 4, while a fresh record starts at 3.
        /// Example: three DecrementLaunchesUntilRating calls from 3 reach 0, and
        /// LaunchCountCondition turns true.
        /// </summary>
        public int DefaultLaunchesUntilRatingReminder = 4;
        public int CurrentLaunchesUntilRatingReminder = 3;

        public bool HasUserRatedApp
        {
            get
            {
                return UserHasRatedApp;
            }
        }

        public bool LaunchCountCondition
        {
            get
            {
                return CurrentLaunchesUntilRatingReminder <= 0;
            }
        }

        public void OnUserRatedApp()
        {
            UserHasRatedApp = true;
            // Calls the outer PlayerProgress.Save, which writes the whole progress entry, not just
            // the rating data.
            Save();
        }

        public void OnUserDismissedRating()
        {
            CurrentLaunchesUntilRatingReminder = DefaultLaunchesUntilRatingReminder;
            Save();
        }

        public void DecrementLaunchesUntilRating()
        {
            // There is no floor, so further launches push the count below zero, and
            // LaunchCountCondition stays true.
            CurrentLaunchesUntilRatingReminder--;
            Debug.Log("CurrentLaunchesUntilRatingReminder " + CurrentLaunchesUntilRatingReminder);
            Save();
        }
     }

     private static PlayerProgressEntry _data;

     /// <summary>
     /// Runs before any member of the class is first used, so every accessor sees loaded or default
     /// data.
     /// </summary>
     static PlayerProgress()
     {
         if (!Load())
         {
             _data = new PlayerProgressEntry();
         }
     }

     // Booster
    public static int GetBoosterCount()
    {
        return _data.BoosterCount;
    }

     public static bool HasBooster()
     {
        // Any nonzero count reads as having a booster, including a negative one set through
        // SetBoosterCount.
        return _data.BoosterCount != 0;
     }

     public static void IncrementBooster()
     {
         _data.BoosterCount += 1;
         Save();
     }

     public static void DecrementBooster()
     {
         // At zero nothing changes and nothing is saved.
         if (_data.BoosterCount > 0)
         {
             _data.BoosterCount -= 1;
             Save();
         }
     }

     public static void SetBoosterCount(int count)
     {
        _data.BoosterCount = count;
        Save();
     }

    // AppRatingData
    public static AppRating AppRatingData
    {
        get
        {
            return _data.AppRatingData;
        }
    }

    /// <summary>
    /// Replaces the object, so an AppRating reference taken earlier from AppRatingData no longer
    /// reaches saved data.
    /// </summary>
    public static void ResetAppRatingData()
    {
        _data.AppRatingData = new AppRating();
        Save();
    }

    // Level Progress/Timing
    public static void SetLevelTiming(string levelName, bool isBoosterUsed, float time)
    {
        for (int i = 0; i < _data.Levels.Count; i++)
        {
            if (_data.Levels[i].LevelName == levelName)
            {
                // Only levels that already have an entry report to the leaderboard, and the
                // callback's result is ignored.
                TorbeDor.Singleton<CALeaderboard>.Instance.ReportScore(time, isBoosterUsed, levelName, (success) => { });
                // Keeps the lowest time. Example: stored 42.5 and new 40 gives 40; new 50 keeps
                // 42.5; a stored -1 takes the new time.
                if (_data.Levels[i].ShortestTime <= 0)
                    _data.Levels[i].ShortestTime = time;
                else
                    _data.Levels[i].ShortestTime = Mathf.Min(_data.Levels[i].ShortestTime, time);
                //Don't save here, we don't want more than one file write per level
                return;
            }
        }

        // A level seen for the first time is added with this time and no leaderboard report.
        LevelProgress newLevelProgress = new LevelProgress()
        {
            LevelName = levelName,
            ShortestTime = time
        };
        _data.Levels.Add(newLevelProgress);
    }

    public static float GetLevelTiming(string levelName)
    {
        // Unknown levels and levels with no recorded time both give -1.
        float levelTiming = -1.0f;
        for (int i = 0; i < _data.Levels.Count; i++)
        {
            if (_data.Levels[i].LevelName == levelName)
            {
                levelTiming = _data.Levels[i].ShortestTime;
                break;
            }
        }
        return levelTiming;
    }

    // Camera Permission
    public static bool HasCameraPersmission()
    {
        return _data.HasCameraPersmission;
    }

    public static void SetCameraPermission(bool val)
    {
        _data.HasCameraPersmission = val;
        Save();
    }

    // Levels Unlock States
    public static bool IsLevelUnlocked(string levelName)
    {
        for (int i = 0; i < _data.Levels.Count; ++i)
        {
            if (_data.Levels[i].LevelName == levelName)
            {
                return _data.Levels[i].bIsLevelUnlocked;
            }
        }
        return false;
    }

    /// <summary>
    /// The change stays in memory until the next Save.
    /// </summary>
    public static void UnlockLevel(string levelName)
    {
        for (int i = 0; i < _data.Levels.Count; i++)
        {
            if (_data.Levels[i].LevelName == levelName)
            {
                _data.Levels[i].bIsLevelUnlocked = true;
                return;
            }
        }
        LevelProgress newLevelProgress = new LevelProgress()
        {
            LevelName = levelName,
            bIsLevelUnlocked = true
        };
        _data.Levels.Add(newLevelProgress);
    }

    public static bool WasLevelEverPlayed(string levelName)
    {
        for (int i = 0; i < _data.Levels.Count; ++i)
        {
            if (_data.Levels[i].LevelName == levelName)
            {
                return _data.Levels[i].bWasEverPlayed;
            }
        }
        return false;
    }

    public static void SetLevelEverPlayed(string levelName)
    {
        for (int i = 0; i < _data.Levels.Count; i++)
        {
            if (_data.Levels[i].LevelName == levelName)
            {
                _data.Levels[i].bWasEverPlayed = true;
                return;
            }
        }

        LevelProgress newLevelProgress = new LevelProgress()
        {
            LevelName = levelName,
            bWasEverPlayed = true
        };
        _data.Levels.Add(newLevelProgress);
    }

    // Collectible Tokens
    public static void SetFoundCollectibles(int[] collectibles, string levelName)
    {
        for (int i = 0; i < _data.Levels.Count; i++)
        {
            if (_data.Levels[i].LevelName == levelName)
            {
                // Merges instead of overwriting: only 1s are copied, so a found token is never
                // cleared. Example: stored [1,0,0] with input [0,1,0] becomes [1,1,0].
                for (int j = 0; j < collectibles.Length; j++)
                {
                    if (collectibles[j] == 1)
                    {
                        _data.Levels[i].TokensFound[j] = collectibles[j];
                    }
                }
                 Save();
                return;
            }
        }
        LevelProgress newLevelProgress = new LevelProgress()
        {
            LevelName = levelName
        };
        // A new entry copies every value as given; input longer than three entries throws
        // IndexOutOfRangeException.
        for (int j = 0; j < collectibles.Length; j++)
        {
            newLevelProgress.TokensFound[j] = collectibles[j];
        }
        _data.Levels.Add(newLevelProgress);
    }

    public static int GetFoundCollectibleCount(string levelName)
    {
        int levelCollectiblesCount = 0;
        for (int i = 0; i < _data.Levels.Count; i++)
        {
            if (_data.Levels[i].LevelName == levelName)
            {
                for (int j = 0; j < _data.Levels[i].TokensFound.Length; j++)
                {
                    if (_data.Levels[i].TokensFound[j] == 1)
                    {
                        levelCollectiblesCount += 1;
                    }
                }
                break;
            }
        }
        return levelCollectiblesCount;
    }

    /// <summary>
    /// The caller's array must be at least as long as the stored TokensFound; with no entry for the
    /// level, this returns false and leaves the array untouched.
    /// </summary>
    public static bool GetFoundCollectiblesArray(int[] collectibles, string levelName)
    {
        for (int i = 0; i < _data.Levels.Count; i++)
        {
            if (_data.Levels[i].LevelName == levelName)
            {
                for (int j = 0; j < _data.Levels[i].TokensFound.Length; j++)
                {
                    collectibles[j] = _data.Levels[i].TokensFound[j];
                }
                return true;
            }
        }
        return false;
    }

    public static void Save()
    {
        // A null serialization leaves the previous stored value in place. SetString alone does not
        // flush to disk; Unity writes prefs on quit or on PlayerPrefs.Save.
        string serializedEntry = JSONDeserializer.Set(_data);
        if (serializedEntry != null)
        {
            PlayerPrefs.SetString(PREFS_KEY, serializedEntry);
        }
    }

    private static bool Load()
    {
        // A missing key gives Unity's default empty string rather than null, so the deserializer's
        // result decides whether data exists.
        string progressString = PlayerPrefs.GetString(PREFS_KEY);
        if (progressString != null)
        {
            PlayerProgressEntry loadedPlayerProgressEntry = JSONDeserializer.Get<PlayerProgressEntry>(progressString);
            if (loadedPlayerProgressEntry != null)
            {
                _data = loadedPlayerProgressEntry;
                return true;
            }
        }
        return false;
    }
 }

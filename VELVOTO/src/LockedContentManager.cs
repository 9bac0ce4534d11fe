/*
 * Keeps per-key unlock values and per-brand scan timers in one TimingInfo, stored as JSON in
 * PlayerPrefs under "LOCKED_INFO". The static constructor loads it, or creates and saves an empty
 * one, before any member runs. Each change rewrites the whole object. A brand scan succeeds only
 * when one of the brand's three slots has expired; that slot is then pushed one day ahead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using UnityEngine;

/*
 * All functionality for unlocking X-rewards is here
 * */

public static class LockedContentManager
{
    [Serializable]
    public class TimingInfo
    {
        /// <summary>
        /// Missing keys read as 0 through IsUnlocked; callers treat 1 as unlocked, and treat the
        /// Cougar boss key as fully unlocked only at 2.
        /// </summary>
        public Dictionary<string, int> ItemsStatus = new Dictionary<string, int>();
        public List<BrandTiming> Timings = new List<BrandTiming>();

        /// <summary>
        /// Finds or creates the brand's entry and tries to claim a slot. Only after a claim
        /// succeeds does it check whether every slot is now taken, and if so it schedules a
        /// notification for the earliest release.
        /// </summary>
        public bool OnBrandSetTimer(string brandID, out TimeSpan remaining)
        {
            BrandTiming info = null;

            for (int i = 0; i < Timings.Count; i++)
            {
                if (Timings[i].BrandID == brandID)
                {
                    info = Timings[i];
                }
            }

            if (info == null)
            {
                info = new BrandTiming(brandID);
                Timings.Add(info);
            }

            bool triggered = info.ApplyBrandTimer(out remaining);

            if (triggered)
            {
                DateTime when;
                bool full = info.AreAllTimersOccupied(out when);

                if (full)
                    EtCeteraHelper.ScheduleNotification(when, brandID);
            }

            return triggered;
        }
    }

    [Serializable]
    public class BrandTiming
    {
        public string BrandID;

        /// <summary>
        /// TimeStampsStr holds the slots as text for storage; _timeStamps is rebuilt from it by
        /// StringToDateTime, so both must change together.
        /// </summary>
        public string[] TimeStampsStr = new string[3];
        private DateTime[] _timeStamps = new DateTime[3];

        public BrandTiming()
        {

        }

        /// <summary>
        /// Creates an empty timing entry for the given brand.
        /// </summary>
        /// <param name="brandID"></param>
        public BrandTiming(string brandID)
        {
            BrandID = brandID;
        }

        public void StringToDateTime()
        {
            for (int i = 0; i < _timeStamps.Length; i++)
            {
                // A string that fails to parse, including a null one, leaves DateTime.MinValue,
                // which is always in the past, so that slot counts as free.
                DateTime.TryParse(TimeStampsStr[i], out _timeStamps[i]);
            }
        }

        /// <summary>
        /// Checks if can be unlocked because of Timer.
        /// </summary>
        /// <returns></returns>
        public bool ApplyBrandTimer(out TimeSpan remaining)
        {
            // Example: if the slots end in 3, 5 and 20 hours, none is free, so it returns false
            // with 3 hours remaining. If a slot had already ended, it would move to one day from
            // now and return true at once.
            DateTime now = DateTime.Now;
            TimeSpan bestRemainingTime = TimeSpan.MaxValue;

            for (int i = 0; i < _timeStamps.Length; i++)
            {
                // search available timer
                if (_timeStamps[i] < now)
                {
                    // assign OneDay
                    _timeStamps[i] = now + TimeSpan.FromDays(1);
                    TimeStampsStr[i] = _timeStamps[i].ToString();

                    remaining = TimeSpan.Zero;
                    return true;
                }

                TimeSpan difference = _timeStamps[i] - DateTime.Now;
                if (difference < bestRemainingTime)
                {
                    bestRemainingTime = difference;
                }
            }

            remaining = bestRemainingTime;
            return false;
        }

        /// <summary>
        /// Check for all timers
        /// </summary>
        public bool AreAllTimersOccupied(out DateTime when)
        {
            // Returns true with the earliest slot end when every slot is still in the future.
            // Returns false with the current time as soon as any slot has passed.
            bool occupied = false;
            DateTime when2 = DateTime.MaxValue;

            for (int i = 0; i < _timeStamps.Length; i++)
            {
                if (_timeStamps[i] < DateTime.Now)
                {
                    occupied = true;
                    break;
                }
                else
                {
                    if (_timeStamps[i] < when2)
                    {
                        when2 = _timeStamps[i];
                    }
                }
            }

            if (!occupied)
            {
                when = when2;
                return true;
            }

            when = DateTime.Now;
            return false;
        }
    }

    private static TimingInfo _info;
    private const string      dataKEY = "LOCKED_INFO";

    /// <summary>
    /// Runs once, before the first use of any member; if nothing stored can be parsed, a new empty
    /// TimingInfo is saved.
    /// </summary>
    static LockedContentManager() // Monosingletons shouldn't pass any logic in constructors, this class is NOT a singleton
    {
        if (!Load())
        {
            Debug.Log("No data unlockable. Creating new entry.");
            _info = new TimingInfo();
            Save();
        }
    }

    public static Int32 IsUnlocked(string key)
    {
        if (key == null)
            return 0;

        int result = 0;
        // TryGetValue sets result to 0 when the key is missing, so unknown keys read the same as
        // locked ones.
        _info.ItemsStatus.TryGetValue(key, out result);

        return result;
    }

    public static void UnlockItem(string key, int val = 1)
    {
        if (key == null)
            return;

        // for boss-battle-2, set value to 2 (second stage), "BOSS.Cougar"
        if (key == "BOSS.Cougar")
        {
            // OnUnlock is reported when a normal key leaves 0, or when the Cougar boss key leaves
            // 1; the value is stored either way.
            if (IsUnlocked(key) == 1)
            {
                FlurryUnifiedManager.OnUnlock(key);
            }
        }
        else
        {
            // unlock flurry event
            if (IsUnlocked(key) == 0)
            {
                FlurryUnifiedManager.OnUnlock(key);
            }
        }
        
        // val overwrites whatever is stored, so calling with 1 on a key that holds 2 lowers it.
        _info.ItemsStatus[key] = val;

        Save();
    }

    public static void LockItem(string key)
    {
        if (key == null)
            return;

        _info.ItemsStatus[key] = 0;

        Save();
    }

    /// <summary>
    /// Applies a scan of the brand to its timers and saves when it unlocked.
    /// </summary>
    /// <returns></returns>
    public static bool OnScannedBrand(string brandID, out TimeSpan remaining)
    {
        // remaining is zero on success; otherwise it is the time until the brand's soonest slot
        // frees up.
        bool unlocked = _info.OnBrandSetTimer(brandID, out remaining);

        if (unlocked)
        {
            Save();
        }
        else
        {
            // let info-panel warn user 
        }

        return unlocked;
    }

    public static bool AreSecretLevelsUnlocked(out bool levelCA, out bool levelIM)
    {
        // Both out values are always set, even when only one level is unlocked.
        bool unlockedCA = levelCA = (IsUnlocked("HeroGuy.SECRET") == 1);
        bool unlockedIM = levelIM = (IsUnlocked("SpaceMan.SECRET") == 1);
        return unlockedCA && unlockedIM;
    }

    /// <summary>
    /// Check if serialized data is there
    /// </summary>
    /// <returns></returns>
    private static bool Load()
    {
        string data = PlayerPrefs.GetString(dataKEY);

        if (data != null)
        {
            TimingInfo timingInfo = JSONDeserializer.Get<TimingInfo>(data);
            if (timingInfo != null)
            {
                _info = timingInfo;

                // Each brand rebuilds its DateTime slots from the stored strings before any timer
                // check uses them.
                foreach (BrandTiming brand in _info.Timings)
                {
                    brand.StringToDateTime();
                }

                return true;
            }

            return false;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// call on any change to the stored data
    /// </summary>
    private static void Save()
    {
        // If serialization returns null, nothing is written and the data stored earlier stays as
        // it was.
        string data = JSONDeserializer.Set(_info);

        if (data != null)
        {
            PlayerPrefs.SetString(dataKEY, data);
        }
    }
}

/*
 * Asset holding level tables per character. Each SceneLevelInfo has parallel lists of scene names,
 * transitions, display names and star timings, matched by index. Name lookups either search every
 * entry's Levels list or pick one entry. An entry is picked by the character's position in
 * CharacterTypes or by the enum value minus one.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TimingData
{
    /// <summary>
    /// Star thresholds for a level's completion time.
    /// </summary>
    public int OneStarTiming;
    public int TwoStarTiming;
    public int ThreeStarTiming;
}

[System.Serializable]
public class SceneLevelInfo
{
    /// <summary>
    /// The four lists are read at the same index, so they must keep the same length and order.
    /// </summary>
    public List<string> Levels;
    public List<string> Transitions;
    public List<string> LevelsPrettyName;
    public List<TimingData> CompletionTimeData;
}

[CreateAssetMenu(fileName = "SceneData", menuName = "Scene Data", order = 100)]
public class SceneScriptableObject : ScriptableObject
{

    #region FIELDS

    /// <summary>
    /// A character's position in this list selects its LevelData entry in the ByLevelID lookups.
    /// </summary>
    public List<Character> CharacterTypes;

    public List<SceneLevelInfo> LevelData;

    #endregion

    #region GETTERS & SETTERS

    #endregion

    #region METHODS

    /// <summary>
    /// Returns the transition paired with the first match, searching entries in LevelData order.
    /// Returns an empty string when no list holds the name.
    /// </summary>
    public string GetTransitionByLevelName(string name)
    {
        int idx=0;
        string transitionValue = string.Empty;

        for (int i = 0; i < LevelData.Count; i++)
        {
            idx = LevelData[i].Levels.IndexOf(name);

            if (idx >= 0)
            {
                transitionValue = LevelData[i].Transitions[idx];
                break;
            }
        }

        return transitionValue;
    }

    /// <summary>
    /// Same search as GetTransitionByLevelName, but returns null when the name is not found.
    /// </summary>
    public TimingData GetTimingDataBylevelName(string name)
    {
        int idx=0;
        TimingData retValue = null;

        for (int i = 0; i < LevelData.Count; i++)
        {
            idx = LevelData[i].Levels.IndexOf(name);

            if (idx >= 0)
            {
                retValue = LevelData[i].CompletionTimeData[idx];
                break;
            }
        }

        return retValue;
    }

    public TimingData GetTimingDataByLevelName(string levelName, Character charType)
    {
        TimingData data = null;
        // Subtracts one from the enum value, so a value of 2 reads LevelData[1]. The bound is
        // CharacterTypes.Count, so LevelData needs at least that many entries.
        int idx = ((int)charType) - 1;

        if (idx < CharacterTypes.Count)
        {
            var levelInfo = LevelData[idx];
            var levelDataIndex = levelInfo.Levels.IndexOf(levelName);

            if (levelDataIndex >= 0)
            {
                data = levelInfo.CompletionTimeData[levelDataIndex];
                return data;
            }
            else
            {
                return data;
            }
        }
        else
        {
            return data;
        }
    }

    public string GetTransitionByLevelID(int levelID, Character charType)
    {
        // levelID must lie within that character's Transitions list, or the access throws.
        int idx = CharacterTypes.IndexOf(charType);

        if (idx >= 0)
        {
            return LevelData[idx].Transitions[levelID];
        }
        else
        {
            return string.Empty;
        }
    }

    public string GetSceneNameByLevelID(int levelID, Character charType)
    {
        int idx = CharacterTypes.IndexOf(charType);

        if (idx >= 0)
        {
            // As in GetTransitionByLevelID, levelID must lie within the character's Levels list.
            return LevelData[idx].Levels[levelID];
        }
        else
        {
            return string.Empty;
        }
    }
    
    public string GetPrettyLevelNameByLevelName(string levelName, Character charType)
    {
        string result=null;
        // Uses the same enum-minus-one index as GetTimingDataByLevelName. Returns null, not an
        // empty string, when nothing matches.
        int idx = ((int)charType) - 1;

        if (idx < CharacterTypes.Count)
        {
            var levelInfo=LevelData[idx];
            var levelDataIndex=levelInfo.Levels.IndexOf(levelName);
            
            if(levelDataIndex>=0)
            {
                result = levelInfo.LevelsPrettyName[levelDataIndex];
            }
        }

        return result;
    }
    #endregion
}

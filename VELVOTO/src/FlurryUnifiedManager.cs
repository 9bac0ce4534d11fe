/*
 * Sends gameplay and app-lifecycle analytics events to Flurry through the Prime31 FlurryAnalytics
 * plugin. The static helpers, each named after a game moment, turn their arguments into a
 * string-to-string parameter dictionary under fixed event and key names. They then pass it through
 * the LogEvent overloads to the plugin. Unity lifecycle messages on the component log scene entry,
 * quit and pause with the active scene's name. Awake registers the singleton and starts the
 * session, so the component has to be in a scene for StartSession to run unless it is called
 * directly.
 */
using TorbeDor;
using Prime31;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FlurryUnifiedManager : Singleton<FlurryUnifiedManager>
{
    private const string API_KEY = "YOUR_FLURRY_API_KEY";

    /// <summary>
    /// Event names here and parameter keys below are the exact strings sent to Flurry, so changing
    /// one sends that event or parameter under a new name.
    /// </summary>
    private const string kOnEnterScene = "OnEnterScene";
    private const string kOnAppQuit = "OnAppQuit";
    private const string kOnAppPause = "OnAppPause";
    private const string kOnScanSuccess = "OnScanSuccess";
    private const string kOnUnlock = "OnUnlock";
    private const string kOnStartPlay = "OnStartPlay";
    private const string kOnLevelStart = "OnLevelStart";
    private const string kOnActionArea = "OnActionArea";
    private const string kOnGameOver = "OnGameOver";
    private const string kOnVictory = "OnVictory";
    private const string kOnTrailerStart = "OnTrailerStart";
    private const string kOnFacebookLogin = "OnFacebookLogin";

    private const string kSceneKey = "Scene";
    private const string kProductKey = "Product";
    private const string kUnlockableKey = "Unlockable";
    private const string kVRModeKey = "VRMode";
    private const string kCharacterKey = "Character";
    private const string kReasonKey = "Reason";
    private const string kActionAreaID = "ActionAreaID";

    public static void OnScanSuccess(string product)
    {
        LogEvent(kOnScanSuccess, kProductKey, product);
    }

    public static void OnUnlock(string itemID)
    {
        LogEvent(kOnUnlock, kUnlockableKey, itemID);
    }

    public static void OnStartPlaying(bool isVR)
    {
        // bool.ToString gives "True" or "False", which is the text recorded under VRMode.
        LogEvent(kOnStartPlay, kVRModeKey, isVR.ToString());
    }

    public static void OnLevelStart(string levelName, Character who)
    {
        // The character is sent as its ToString text.
        string characterParam = who.ToString();

        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add(kSceneKey, levelName);
        dict.Add(kCharacterKey, characterParam);
        LogEvent(kOnLevelStart, dict);
    }

    public static void OnActionAreaActivate(string levelName, Character who, int areaID)
    {
        string characterParam = who.ToString();

        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add(kSceneKey, levelName);
        dict.Add(kCharacterKey, characterParam);
        // The area ID is converted to text because every parameter value is a string.
        dict.Add(kActionAreaID, areaID.ToString());
        LogEvent(kOnActionArea, dict);
    }

    public static void OnGameOver(string levelName, Character who, string reason)
    {
        string characterParam = who.ToString();

        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add(kSceneKey, levelName);
        dict.Add(kCharacterKey, characterParam);
        dict.Add(kReasonKey, reason);
        LogEvent(kOnGameOver, dict);
    }

    public static void OnVictory(string levelName, Character who)
    {
        string characterParam = who.ToString();

        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add(kSceneKey, levelName);
        dict.Add(kCharacterKey, characterParam);
        LogEvent(kOnVictory, dict);
    }

    public static void OnTrailerStart()
    {
        LogEvent(kOnTrailerStart);
    }

    public static void OnFacebookLogin()
    {
        LogEvent(kOnFacebookLogin);
    }

    void Awake()
    {
        RegisterSingleton(this);
        StartSession();
    }

    /// <summary>
    /// Unity sends this after a scene load; the active scene's name is logged, not the level index
    /// passed in.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        string scene = SceneManager.GetActiveScene().name;
        LogEvent(kOnEnterScene, kSceneKey, scene);
    }

    void OnApplicationQuit()
    {
        string scene = SceneManager.GetActiveScene().name;
        LogEvent(kOnAppQuit, kSceneKey, scene);
    }

    void OnApplicationPause(bool state)
    {
        //Don't log "being resumed" since the app is switching scenes when this happens
        //causing a pointless flurry will never see in their reports.
        if (state)
        {
            string scene = SceneManager.GetActiveScene().name;
            LogEvent(kOnAppPause, kSceneKey, scene);
        }
    }

    /// <summary>
    /// A null key or value drops the parameter, but the event is still sent with an empty
    /// dictionary. Example: LogEvent("OnEnterScene", "Scene", null) reports OnEnterScene with no
    /// parameters.
    /// </summary>
    public static void LogEvent(string evnt, string paramKey, string paramValue)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();

        if (paramKey != null && paramValue != null)
        {
            dict.Add(paramKey, paramValue);
        }

        LogEvent(evnt, dict);
    }

    /// <summary>
    /// Every overload that carries parameters ends here, including the single-parameter one above.
    /// </summary>
    public static void LogEvent(string evnt, Dictionary<string, string> pars)
    {
        FlurryAnalytics.logEvent(evnt, pars);
    }

    public static void LogEvent(string evnt)
    {
        FlurryAnalytics.logEvent(evnt);
    }

    static void LogEvent(string evnt, bool timed)
    {
        FlurryAnalytics.logEvent(evnt, timed);
    }

    /// <summary>
    /// Ends a timed event, so the name must match the one it was started with.
    /// </summary>
    public static void EndTimedEvent(string evnt)
    {
        FlurryAnalytics.endTimedEvent(evnt);
    }

    /// <summary>
    /// Starts the Flurry session with the API key and turns on plugin logging; Awake calls this
    /// once per instance.
    /// </summary>
    public static void StartSession()
    {
        FlurryAnalytics.startSession(API_KEY, true);
        FlurryAnalytics.setLogEnabled(true);
    }
}

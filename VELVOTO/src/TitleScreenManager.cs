/*
 * Singleton that keeps the title screen's current state in a static field and, through the
 * CurrentState setter, drives the camera animator's StateScreen integer and enables only the
 * raycaster of the canvas for that state. Awake reapplies the stored state, so a new instance
 * picks up where the last one left off.
 */
using UnityEngine;
using UnityEngine.UI;
using TorbeDor;

public class TitleScreenManager : Singleton<TitleScreenManager>
{
    public enum ScreenStates { Intro, MainMenu, ScanMenu, SettingsMenu, FacebookMenu }

    /// <summary>
    /// Static, so the value outlives any one instance and is what Awake restores.
    /// </summary>
    private static ScreenStates _currentState = ScreenStates.Intro;

    public ScreenStates CurrentState
    {
        get
        {
            return _currentState;
        }

        set {
            _currentState = value;
            // The animator receives the enum's integer value, e.g. SettingsMenu as 3, so
            // reordering the enum changes the numbers it sees.
            CameraAnimator.SetInteger("StateScreen", (int)_currentState);
            CanvasMainMenu.enabled = ((_currentState == ScreenStates.MainMenu) || (_currentState == ScreenStates.Intro));
            CanvasScanMenu.enabled = (_currentState == ScreenStates.ScanMenu);
            CanvasSettings.enabled = (_currentState == ScreenStates.SettingsMenu);
            CanvasFacebook.enabled = (_currentState == ScreenStates.FacebookMenu);
        }
    }

    public Animator CameraAnimator;
    public GraphicRaycaster CanvasMainMenu, CanvasScanMenu, CanvasSettings,CanvasFacebook;

    /// <summary>
    /// Writes the field, not the property, so the animator and canvases are not updated now; the
    /// stored state takes effect when the setter next runs, as in Awake.
    /// </summary>
    public void LoadGameScene()
    {
        _currentState = ScreenStates.MainMenu;
        ScreenManager.Instance.TriggerTransitionWithName("MainMenu.Play");
    }

    public void LoadSceneScan()
    {
        _currentState = ScreenStates.ScanMenu;
        ScreenManager.Instance.TriggerTransitionWithName("MainMenu.Scan");
    }

    void Awake()
    {
        RegisterSingleton(this);
        CurrentState = _currentState;
    }
}

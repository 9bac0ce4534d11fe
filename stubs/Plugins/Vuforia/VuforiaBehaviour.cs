// Stand-in for the Vuforia SDK (not its code): written from the game's calls.
// The AR camera starts with the component and tells its listeners; pauses follow the application's.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public class VuforiaBehaviour : MonoBehaviour
    {
        private static VuforiaBehaviour _instance;
        private readonly List<Action> _started = new List<Action>();
        private readonly List<Action<bool>> _paused = new List<Action<bool>>();

        public bool IsStarted { get; private set; }

        public static VuforiaBehaviour Instance
        {
            get
            {
                if (_instance == null)
                    _instance = FindObjectOfType<VuforiaBehaviour>();
                return _instance;
            }
        }

        public void RegisterVuforiaStartedCallback(Action callback)
        {
            _started.Add(callback);
            if (IsStarted)
                callback();
        }

        public void RegisterOnPauseCallback(Action<bool> callback)
        {
            _paused.Add(callback);
        }

        private void Start()
        {
            IsStarted = true;
            foreach (var callback in _started.ToArray())
                callback();
        }

        private void OnApplicationPause(bool paused)
        {
            foreach (var callback in _paused.ToArray())
                callback(paused);
        }
    }

    public class CameraDevice
    {
        public enum FocusMode
        {
            FOCUS_MODE_NORMAL,
            FOCUS_MODE_CONTINUOUSAUTO
        }

        private static readonly CameraDevice _instance = new CameraDevice();

        public static CameraDevice Instance
        {
            get { return _instance; }
        }

        public FocusMode Mode { get; private set; }

        public bool SetFocusMode(FocusMode mode)
        {
            Mode = mode;
            // Always reports success and only records the mode here, whereas Vuforia's
            // SetFocusMode returns false when the camera does not support the requested mode.
            return true;
        }
    }
}

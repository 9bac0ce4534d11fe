// Stand-in for the Unity engine (not Unity's code): written from the game's calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	// Time is a clock the host steps, not the wall clock.
	public static class Time
	{
		static float _timeScale = 1f, _deltaTime, _unscaledDeltaTime;
		static bool _inFixed;
		/// <summary>
		/// Stays on the frame clock inside a fixed step, whereas Unity's Time.time returns
		/// fixedTime when read from FixedUpdate; only deltaTime switches here.
		/// </summary>
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; private set; }
		public static float fixedTime { get; private set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; private set; }
		public static float deltaTime => _inFixed ? fixedDeltaTime : _deltaTime;
		public static float unscaledDeltaTime => _unscaledDeltaTime;
		public static float timeScale { get { return _timeScale; } set { if (value < 0f || value > 100f) throw new ArgumentException("Time.timeScale is out of range."); _timeScale = value; } }

		internal static void ResetClock()
		{
			time = unscaledTime = realtimeSinceStartup = timeSinceLevelLoad = fixedTime = 0f;
			_deltaTime = _unscaledDeltaTime = 0f; _timeScale = 1f; fixedDeltaTime = 0.02f; frameCount = 0; _inFixed = false;
		}
		internal static void Advance(float step)
		{
			_unscaledDeltaTime = step;
			_deltaTime = step * _timeScale;
			time += _deltaTime; unscaledTime += step; realtimeSinceStartup += step; timeSinceLevelLoad += _deltaTime;
			frameCount++;
		}
		internal static void BeginFixed() { fixedTime += fixedDeltaTime; _inFixed = true; }
		internal static void EndFixed() { _inFixed = false; }
		internal static void LevelLoaded() { timeSinceLevelLoad = 0f; }
	}

	public enum SystemLanguage { English, French, German }

	public static class Application
	{
		/// <summary>
		/// Defaults to a folder under the system temp path, where Unity picks a per-platform app
		/// data folder.
		/// </summary>
		public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "velvoto-data");
		public static string streamingAssetsPath { get; internal set; } = "";
		public static string dataPath { get; internal set; } = "";
		/// <summary>
		/// Settable here, while in Unity it is read-only and reports the device's language.
		/// </summary>
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		/// <summary>
		/// Fixed values: Unity gives isEditor true, and isPlaying false when the editor is outside
		/// play mode.
		/// </summary>
		public static bool isEditor => false;
		public static bool isPlaying => true;
		public static bool isLoadingLevel => Engine.IsLoading;
		public static string loadedLevelName => Engine.ActiveScene.name;
		public static readonly List<string> OpenedURLs = new List<string>();
		/// <summary>
		/// Only logs the address and records it in OpenedURLs, where Unity hands it to the system
		/// to open.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); OpenedURLs.Add(url); }
	}

	public static class Debug
	{
		static void Write(string kind, object message) { Console.WriteLine(kind + (message == null ? "Null" : message.ToString())); }
		public static void Log(object message) { Write("", message); }
		/// <summary>
		/// The context object is dropped, whereas Unity uses it to highlight that object in the
		/// editor when the message is selected.
		/// </summary>
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
		public static void LogWarningFormat(string format, params object[] args) { Write("Warning: ", string.Format(format, args)); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		public static void LogErrorFormat(string format, params object[] args) { Write("Error: ", string.Format(format, args)); }
		public static void LogFormat(Object context, string format, params object[] args) { LogFormat(format, args); }
		public static void LogWarningFormat(Object context, string format, params object[] args) { LogWarningFormat(format, args); }
		public static void LogErrorFormat(Object context, string format, params object[] args) { LogErrorFormat(format, args); }
		public static void LogException(Exception exception) { Write("Exception: ", exception); }
	}

	// Kept in a file in the persistent data folder: written on Save() and on quit, read at start.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> _values = new Dictionary<string, object>();
		static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");
		internal static void Clear() { _values = new Dictionary<string, object>(); }
		internal static void Load()
		{
			_values = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) return;
			foreach (var p in JObject.Parse(File.ReadAllText(FilePath)).Properties())
				_values[p.Name] = p.Value.Type == JTokenType.Integer ? (object)p.Value.Value<int>() : p.Value.Type == JTokenType.Float ? p.Value.Value<float>() : (object)p.Value.Value<string>();
		}
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonConvert.SerializeObject(_values));
		}
		public static void SetInt(string key, int value) { _values[key] = value; }
		public static void SetFloat(string key, float value) { _values[key] = value; }
		public static void SetString(string key, string value) { _values[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return _values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return _values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return _values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return _values.ContainsKey(key); }
		public static void DeleteKey(string key) { _values.Remove(key); }
	}

	// Assets ship under the game's Resources folder as <path>.json: "$class" names the class, the rest are its serialized fields.
	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (Engine.ResourcesPath == null) return null;
			var file = Path.Combine(Engine.ResourcesPath, path + ".json");
			if (!File.Exists(file)) return null;
			var json = JObject.Parse(File.ReadAllText(file));
			var className = (string)json["$class"];
			json.Remove("$class");
			var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
			if (type == null || !systemTypeInstance.IsAssignableFrom(type)) return null;
			var asset = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : (Object)Activator.CreateInstance(type, true);
			asset.name = Path.GetFileName(path);
			var settings = new JsonSerializerSettings { ContractResolver = new SerializedFieldsResolver(), ObjectCreationHandling = ObjectCreationHandling.Replace };
			JsonConvert.PopulateObject(json.ToString(), asset, settings);
			return asset;
		}
		/// <summary>
		/// Frees nothing and returns an operation that is already done, where Unity unloads
		/// unreferenced assets over later frames.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { _done = true }; }

		class SerializedFieldsResolver : Newtonsoft.Json.Serialization.DefaultContractResolver
		{
			protected override List<System.Reflection.MemberInfo> GetSerializableMembers(Type objectType)
			{
				return Cloner.SerializedFields(objectType).Cast<System.Reflection.MemberInfo>().ToList();
			}
			protected override Newtonsoft.Json.Serialization.JsonProperty CreateProperty(System.Reflection.MemberInfo member, MemberSerialization memberSerialization)
			{
				var p = base.CreateProperty(member, memberSerialization);
				p.Readable = p.Writable = true;
				return p;
			}
		}
	}

	public enum KeyCode { Space = 32 }

	public static class Input
	{
		public static Vector3 acceleration { get; internal set; }
		// No keyboard on the device.
		public static bool GetKeyDown(KeyCode key) { return false; }
		internal static void ResetInput() { acceleration = new Vector3(0f, 0f, -1f); }
	}

	public static partial class Engine
	{
		// Device input: the acceleration that Input.acceleration reports.
		public static void SetAcceleration(Vector3 value) { Input.acceleration = value; }
	}

	public enum ScreenOrientation { Portrait = 1, LandscapeLeft = 3 }

	public static class Screen
	{
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
		public static bool fullScreen { get; set; }
		/// <summary>
		/// Width and height are fixed numbers the code may set, unlike Unity, where they are
		/// read-only and report the real screen or window size.
		/// </summary>
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal Scene(int handle, string name, int buildIndex) { this.handle = handle; this.name = name; this.buildIndex = buildIndex; }
		internal readonly int handle;
		public string name { get; }
		public int buildIndex { get; }
		public bool IsValid() { return handle != 0; }
	}

	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		public static int sceneCountInBuildSettings => Engine.SceneCount;
		public static Scene GetActiveScene() { return Engine.ActiveScene; }
		public static Scene GetSceneByName(string name) { return Engine.LoadedScenes.FirstOrDefault(s => s.name == name); }
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { LoadScene(Index(sceneName), mode); }
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) { Engine.QueueLoad(sceneBuildIndex, mode == LoadSceneMode.Additive, false); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { return LoadSceneAsync(Index(sceneName), mode); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) { return Engine.QueueLoad(sceneBuildIndex, mode == LoadSceneMode.Additive, true); }
		public static bool UnloadScene(string sceneName) { var s = GetSceneByName(sceneName); if (!s.IsValid()) return false; Engine.Unload(s); return true; }
		static int Index(string name)
		{
			int i = Engine.SceneIndex(name);
			if (i < 0) i = Engine.SceneIndex(System.IO.Path.GetFileNameWithoutExtension(name));
			return i;
		}
	}
}

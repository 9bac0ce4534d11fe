// Stand-in for the Unity engine (not Unity's code): the host side that the Unity player would be —
// the world of objects, frame stepping, lifecycle messages, coroutines, scenes. The game's code never calls it;
// tests and the Player use it to play the part of the missing scenes and assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static partial class Engine
	{
		/// <summary>
		/// Each Step advances time by exactly this amount, whereas the Unity player's frame time
		/// follows the real frame rate.
		/// </summary>
		public const float FrameTime = 0.02f;
		internal const int DontDestroyScene = -1, PrefabScene = -2;

		static readonly List<GameObject> _objects = new List<GameObject>();
		static readonly List<Coroutine> _routines = new List<Coroutine>();
		static readonly List<(Object obj, float at)> _destroyLater = new List<(Object, float)>();
		static readonly List<Object> _destroyQueue = new List<Object>();
		static readonly List<InvokeEntry> _invokes = new List<InvokeEntry>();
		static readonly List<(string name, Action<Scene> build)> _scenes = new List<(string, Action<Scene>)>();
		static readonly List<Scene> _loaded = new List<Scene>();
		static readonly List<(Scene scene, bool additive, AsyncOperation op)> _pendingLoads = new List<(Scene, bool, AsyncOperation)>();
		static int _nextSceneHandle, _building, _prefab;
		internal static int ActiveSceneHandle;
		static bool _inFrame;

		class InvokeEntry { public MonoBehaviour target; public string method; public float at; }

		public static void Reset()
		{
			foreach (var go in _objects.ToList()) go.destroyed = true;
			foreach (var go in _objects) foreach (var c in go.components) c.destroyed = true;
			_objects.Clear(); _routines.Clear(); _destroyLater.Clear(); _destroyQueue.Clear(); _invokes.Clear();
			_scenes.Clear(); _loaded.Clear(); _pendingLoads.Clear(); _unborn.Clear(); _building = 0; _prefab = 0; _inFrame = false;
			_nextSceneHandle = 0;
			var s = NewScene("Untitled", -1);
			_loaded.Add(s); ActiveSceneHandle = s.handle;
			Time.ResetClock();
			PlayerPrefs.Clear();
			Input.ResetInput();
			Random.Reseed(12345);
			Application.systemLanguage = SystemLanguage.English;
			ResetHosts?.Invoke();
		}
		// Other parts of the stand-in reset their own state here.
		internal static event Action ResetHosts;

		public static string PersistentDataPath { get { return Application.persistentDataPath; } set { Application.persistentDataPath = value; PlayerPrefs.Load(); } }
		public static string ResourcesPath { get; set; }
		public static string StreamingAssetsPath { get { return Application.streamingAssetsPath; } set { Application.streamingAssetsPath = value; } }
		public static string DataPath { get { return Application.dataPath; } set { Application.dataPath = value; } }

		// ---- scenes ----
		public static void SetBuildScenes(params string[] names)
		{
			var builds = _scenes.ToDictionary(s => s.name, s => s.build);
			_scenes.Clear();
			foreach (var n in names) _scenes.Add((n, builds.TryGetValue(n, out var b) ? b : null));
		}
		public static void RegisterScene(string name, Action build) { RegisterScene(name, s => build?.Invoke()); }
		public static void RegisterScene(string name, Action<Scene> build)
		{
			var i = _scenes.FindIndex(s => s.name == name);
			if (i < 0) _scenes.Add((name, build)); else _scenes[i] = (name, build);
		}
		public static void LoadScene(string name)
		{
			SceneManager.LoadScene(name);
			ProcessSceneLoads();
		}
		internal static int SceneCount => _scenes.Count;
		internal static int SceneIndex(string name) => _scenes.FindIndex(s => s.name == name);
		internal static string SceneName(int index) => index >= 0 && index < _scenes.Count ? _scenes[index].name : null;
		internal static Scene ActiveScene => _loaded.FirstOrDefault(s => s.handle == ActiveSceneHandle);
		internal static IEnumerable<Scene> LoadedScenes => _loaded;
		internal static bool IsLoading => _pendingLoads.Count > 0;
		static Scene NewScene(string name, int index) => new Scene(++_nextSceneHandle, name, index);

		internal static AsyncOperation QueueLoad(int index, bool additive, bool async)
		{
			var name = SceneName(index);
			if (name == null) { Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings"); return null; }
			var op = new AsyncOperation();
			_pendingLoads.Add((NewScene(name, index), additive, op));
			// When async is false and no Step is running, the scene is built before this returns,
			// whereas Unity's SceneManager.LoadScene only loads it in the next frame.
			if (!_inFrame && !async) ProcessSceneLoads();
			return op;
		}

		static void ProcessSceneLoads()
		{
			while (_pendingLoads.Count > 0)
			{
				var (scene, additive, op) = _pendingLoads[0];
				if (!op.allowSceneActivation) return;
				_pendingLoads.RemoveAt(0);
				if (!additive)
				{
					foreach (var go in _objects.Where(g => g.transform.parent == null && g.sceneHandle != DontDestroyScene).ToList())
						DestroyNow(go);
					_loaded.RemoveAll(s => s.handle != DontDestroyScene);
				}
				_loaded.Add(scene);
				if (!additive) { ActiveSceneHandle = scene.handle; Time.LevelLoaded(); }
				BuildInto(scene.handle, () => _scenes[scene.buildIndex].build?.Invoke(scene));
				op._done = true;
				foreach (var go in _objects.ToList())
					if (!go.destroyed && go.activeInHierarchy) SendMessageTo(go, "OnLevelWasLoaded", scene.buildIndex);
			}
		}
		internal static void Unload(Scene scene)
		{
			foreach (var go in _objects.Where(g => g.transform.parent == null && g.sceneHandle == scene.handle).ToList()) DestroyNow(go);
			_loaded.RemoveAll(s => s.handle == scene.handle);
			if (ActiveSceneHandle == scene.handle && _loaded.Count > 0) ActiveSceneHandle = _loaded[_loaded.Count - 1].handle;
		}

		// Builds objects as a scene would hold them: fields are set before Awake, then the new objects wake up.
		public static void Build(Action build) { BuildInto(ActiveSceneHandle, build); }
		static void BuildInto(int sceneHandle, Action build)
		{
			int active = ActiveSceneHandle;
			var outer = _unborn.ToList();
			ActiveSceneHandle = sceneHandle;
			_building++;
			try { build(); }
			finally { _building--; ActiveSceneHandle = active; }
			if (_building > 0) return;
			var born = _unborn.Except(outer).ToList();
			_unborn.Clear();
			foreach (var go in born)
				if (!go.destroyed && go.activeInHierarchy) foreach (var c in go.components.ToList()) Wake(c);
		}
		static readonly List<GameObject> _unborn = new List<GameObject>();
		// A prefab: built outside every scene; it never wakes, is never found, and is cloned by Instantiate.
		public static GameObject Prefab(string name, Action<GameObject> build)
		{
			_prefab++;
			try { var go = new GameObject(name); build(go); return go; }
			finally { _prefab--; }
		}

		internal static void Register(GameObject go, int sceneHandle)
		{
			if (_prefab > 0) { go.sceneHandle = PrefabScene; return; }
			go.sceneHandle = sceneHandle;
			_objects.Add(go);
			if (_building > 0) _unborn.Add(go);
		}
		internal static IEnumerable<GameObject> AllGameObjects => _objects.Where(g => !g.destroyed && g.sceneHandle != PrefabScene).ToList();

		// ---- lifecycle ----
		internal static void ComponentAdded(Component c)
		{
			var go = c.gameObject;
			if (go.sceneHandle == PrefabScene || _unborn.Contains(go)) return;
			if (go.activeInHierarchy) Wake(c);
		}
		static void Wake(Component c)
		{
			if (c.awoken || c.destroyed) return;
			c.awoken = true;
			c.EngineAwake();
			Send(c, "Awake");
			if (!c.destroyed && c.IsEnabled && c.gameObject.activeInHierarchy) Send(c, "OnEnable");
		}
		internal static void Awaken(GameObject root)
		{
			if (root.sceneHandle == PrefabScene || _unborn.Contains(root) || !root.activeInHierarchy) return;
			foreach (var c in root.components.ToList()) Wake(c);
			foreach (Transform child in root.transform) Awaken(child.gameObject);
		}

		internal static void ChangeActive(GameObject go, Action change)
		{
			var all = go.transform.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList();
			var before = all.Select(g => g.activeInHierarchy).ToList();
			change();
			if (go.sceneHandle == PrefabScene) return;
			for (int i = 0; i < all.Count; i++)
			{
				var g = all[i]; bool now = g.activeInHierarchy;
				if (now == before[i] || g.destroyed || _unborn.Contains(g)) continue;
				foreach (var c in g.components.ToList())
				{
					if (now) { if (!c.awoken) Wake(c); else if (c.IsEnabled) Send(c, "OnEnable"); }
					else if (c.awoken && c.IsEnabled) { Send(c, "OnDisable"); if (c is MonoBehaviour mb) StopRoutines(mb, r => true); }
				}
			}
		}

		internal static void DestroyLater(Object obj, float at) { _destroyLater.Add((obj, at)); }
		internal static void DestroyAtEndOfFrame(Object obj) { if (_inFrame) _destroyQueue.Add(obj); else DestroyNow(obj); }
		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				bool active = go.activeInHierarchy;
				foreach (var c in go.components.ToList()) DestroyComponent(c, active);
				go.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				_objects.Remove(go);
			}
			else if (obj is Component c)
			{
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				DestroyComponent(c, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}
		static void DestroyComponent(Component c, bool active)
		{
			if (c.destroyed) return;
			if (c.awoken && active && c.IsEnabled) Send(c, "OnDisable");
			if (c.awoken) Send(c, "OnDestroy");
			if (c is MonoBehaviour mb) { StopRoutines(mb, r => true); _invokes.RemoveAll(i => i.target == mb); }
			c.destroyed = true;
		}

		// ---- messages ----
		// An exception in a script's callback is logged, as the engine does, and the frame goes on.
		internal static void Guard(Action call)
		{
			try { call(); }
			catch (Exception e) { Debug.LogException(e); }
		}
		static readonly Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			lock (_methods)
			{
				if (_methods.TryGetValue((type, name, args), out var m)) return m;
				for (var t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
				if (m == null && args == 1) m = FindMethod(type, name, 0);
				return _methods[(type, name, args)] = m;
			}
		}
		internal static object Send(object target, string method, object arg = null, bool withArg = false)
		{
			var m = FindMethod(target.GetType(), method, withArg ? 1 : 0);
			if (m == null) return null;
			try { return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}
		// Calls the method by name on every script of the object, enabled or not, as the engine sends its messages;
		// an inactive object gets none.
		internal static bool SendMessageTo(GameObject go, string method, object arg)
		{
			bool any = false;
			foreach (var c in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (c.destroyed || !go.activeInHierarchy || FindMethod(c.GetType(), method, 1) == null) continue;
				any = true;
				var r = Send(c, method, arg, true);
				if (r is IEnumerator e && c.gameObject.activeInHierarchy) StartRoutine(c, e, null);
			}
			return any;
		}
		static IEnumerable<MonoBehaviour> Scripts(Func<MonoBehaviour, bool> where) =>
			_objects.ToList().Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).Where(c => !c.destroyed && c.awoken && c.enabled && where(c));

		// ---- frames ----
		public static void Step()
		{
			_inFrame = true;
			try
			{
				Time.Advance(FrameTime);
				foreach (var c in Scripts(c => !c.started)) { c.started = true; StartOf(c); }
				int steps = 0;
				while (Time.timeScale > 0f && Time.fixedTime + Time.fixedDeltaTime <= Time.time && steps++ < 50) FixedStep();
				foreach (var c in Scripts(c => c.started)) Send(c, "Update");
				RunRoutines(w => w == null || w is WaitForSeconds || w is Coroutine || w is AsyncOperation || w is CustomYieldInstruction || w is IEnumerator);
				foreach (var i in _invokes.Where(i => i.at <= Time.time).ToList()) RunInvoke(i);
				foreach (var go in _objects.ToList())
					if (!go.destroyed && go.activeInHierarchy)
						foreach (var c in go.components.ToList()) if (!c.destroyed && c.awoken && c.IsEnabled) c.EngineUpdate(Time.deltaTime);
				foreach (var c in Scripts(c => c.started)) Send(c, "LateUpdate");
				// OnGUI runs once per frame here, whereas Unity calls it once for each GUI event,
				// so at least for layout and for repaint in every frame.
				foreach (var c in Scripts(c => c.started)) Send(c, "OnGUI");
				RunRoutines(w => w is WaitForEndOfFrame);
				foreach (var d in _destroyLater.Where(d => d.at <= Time.time).ToList()) { _destroyLater.Remove(d); _destroyQueue.Add(d.obj); }
				while (_destroyQueue.Count > 0) { var o = _destroyQueue[0]; _destroyQueue.RemoveAt(0); DestroyNow(o); }
			}
			finally { _inFrame = false; }
			ProcessSceneLoads();
		}
		public static void Run(float seconds) { int n = (int)Math.Ceiling(seconds / FrameTime - 1e-4); for (int i = 0; i < n; i++) Step(); }
		public static bool RunUntil(Func<bool> done, float maxSeconds = 60f)
		{
			for (float t = 0; t < maxSeconds; t += FrameTime) { if (done()) return true; Step(); }
			return done();
		}
		static void StartOf(MonoBehaviour c)
		{
			var r = Send(c, "Start");
			if (r is IEnumerator e && !c.destroyed && c.gameObject.activeInHierarchy) StartRoutine(c, e, null);
		}
		static void FixedStep()
		{
			Time.BeginFixed();
			try
			{
				foreach (var go in _objects.ToList())
					if (!go.destroyed && go.activeInHierarchy)
						foreach (var c in go.components.ToList()) if (!c.destroyed && c.awoken && c.IsEnabled) c.EngineFixedUpdate(Time.fixedDeltaTime);
				foreach (var c in Scripts(c => c.started)) Send(c, "FixedUpdate");
				Physics.FixedStep();
				RunRoutines(w => w is WaitForFixedUpdate);
			}
			finally { Time.EndFixed(); }
		}
		public static void Pause(bool paused) { foreach (var c in Scripts(c => true)) Send(c, "OnApplicationPause", paused, true); }
		public static void Quit()
		{
			foreach (var c in Scripts(c => true)) Send(c, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		// ---- coroutines ----
		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			var co = new Coroutine { owner = owner, root = routine, methodName = methodName };
			co.stack.Push(routine);
			_routines.Add(co);
			Advance(co);
			return co;
		}
		internal static void StopRoutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (var co in _routines.Where(c => c.owner == owner && which(c)).ToList()) { co.Stop(); _routines.Remove(co); }
		}
		static void RunRoutines(Func<object, bool> kind)
		{
			foreach (var co in _routines.ToList())
			{
				if (co.done || !kind(co.waitingOn) || !Ready(co)) continue;
				Advance(co);
			}
			_routines.RemoveAll(c => c.done);
		}
		static bool Ready(Coroutine co)
		{
			switch (co.waitingOn)
			{
				case WaitForSeconds _: return Time.time >= co.waitUntil;
				case Coroutine other: return other.done;
				case AsyncOperation op: return op.isDone;
				case CustomYieldInstruction cy: return !cy.keepWaiting;
				default: return true;
			}
		}
		static void Advance(Coroutine co)
		{
			while (!co.done && co.stack.Count > 0)
			{
				if (co.owner == null || co.owner.destroyed) { co.Stop(); break; }
				var top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.Stop(); break; }
				if (co.done) break;
				if (!more) { co.stack.Pop(); co.waitingOn = null; continue; }
				var y = top.Current;
				if (y is WaitForSeconds ws) co.waitUntil = Time.time + ws.seconds;
				if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { co.stack.Push(nested); continue; }
				if (y is Coroutine other && other.done) continue;
				co.waitingOn = y;
				return;
			}
			co.done = true;
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour target, string method, float delay) { _invokes.Add(new InvokeEntry { target = target, method = method, at = Time.time + delay }); }
		static void RunInvoke(InvokeEntry i)
		{
			_invokes.Remove(i);
			if (i.target == null) return;
			Send(i.target, i.method);
		}
	}

	public static partial class Physics
	{
		static partial void OnFixedStep();
		internal static void FixedStep() { OnFixedStep(); }
	}
}

// Stand-in for the Unity engine (not Unity's code): written from the game's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public partial class Object
	{
		static int _nextId;
		readonly int _id = ++_nextId;
		string _name;
		internal bool destroyed;

		public string name { get { return _name ?? ""; } set { _name = value; } }
		public int GetInstanceID() { return _id; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override int GetHashCode() { return _id; }
		public override bool Equals(object other) { var o = other as Object; return ReferenceEquals(this, o) || (o == null && destroyed) || (other == null && destroyed); }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			if (t > 0f) Engine.DestroyLater(obj, Time.time + t); else Engine.DestroyAtEndOfFrame(obj);
		}
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			// Given a child, this marks its root to survive loads without a word, whereas Unity
			// warns that DontDestroyOnLoad only works for root objects.
			if (go != null) go.transform.root.gameObject.sceneHandle = Engine.DontDestroyScene;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, null, true, position, rotation); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		/// <summary>
		/// Only game objects and their components are searched here, so ScriptableObject instances
		/// are never found, whereas Unity's FindObjectsOfType returns every loaded object of the
		/// type.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new ArrayList();
			foreach (var go in Engine.AllGameObjects)
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (var c in go.components)
					if (type.IsInstanceOfType(c)) found.Add(c);
			}
			return (Object[])found.ToArray(type);
		}
	}

	// Instantiate: copies the fields the engine serializes (public or [SerializeField], not [NonSerialized]),
	// pointing references inside the cloned hierarchy at the clones.
	static class Cloner
	{
		internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
		{
			if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is ScriptableObject so)
			{
				var copy = (ScriptableObject)ScriptableObject.CreateInstance(so.GetType());
				CopyFields(so, copy, new Dictionary<object, object>());
				copy.name = so.name + "(Clone)";
				return copy;
			}
			if (!(original is GameObject) && !(original is Component))
			{
				var asset = (Object)Activator.CreateInstance(original.GetType(), true);
				for (var at = original.GetType(); at != typeof(Object); at = at.BaseType)
					foreach (var fi in at.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!fi.IsInitOnly) fi.SetValue(asset, fi.GetValue(original));
				asset.name = original.name + "(Clone)";
				return asset;
			}
			var srcGo = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var clone = CreateShell(srcGo, map);
			clone.name = srcGo.name + "(Clone)";
			var t = clone.transform;
			var src = srcGo.transform;
			if (position.HasValue)
			{
				t.SetParent(parent, false);
				t.position = position.Value; t.rotation = rotation.Value;
			}
			else
			{
				t.SetParent(parent, false);
				if (worldSpace) { t.position = src.position; t.rotation = src.rotation; }
			}
			foreach (var kv in map)
				if (kv.Key is Component sc) CopyFields(sc, kv.Value, map);
			foreach (var g in map.Values.OfType<GameObject>().ToList())
				Engine.Register(g, parent == null ? Engine.ActiveSceneHandle : parent.root.gameObject.sceneHandle);
			Engine.Awaken(clone);
			return original is GameObject ? clone : (Object)map[original];
		}

		static GameObject CreateShell(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name, false);
			map[src] = go;
			go.tag = src.tag; go.layer = src.layer; go.selfActive = src.activeSelf;
			var st = src.transform; var t = go.transform;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			map[st] = t;
			foreach (var c in src.components)
			{
				if (c is Transform) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				go.AttachRaw(nc);
				map[c] = nc;
			}
			foreach (Transform child in st)
			{
				var cg = CreateShell(child.gameObject, map);
				cg.transform.SetParent(t, false);
			}
			return go;
		}

		static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();
		internal static FieldInfo[] SerializedFields(Type type)
		{
			lock (_fields)
			{
				if (_fields.TryGetValue(type, out var f)) return f;
				var list = new List<FieldInfo>();
				for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				{
					if (t.Assembly == typeof(Object).Assembly && (t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(ScriptableObject))) continue;
					foreach (var fi in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (fi.IsNotSerialized || fi.IsInitOnly || fi.IsLiteral) continue;
						if (!fi.IsPublic && fi.GetCustomAttribute<SerializeField>() == null) continue;
						if (typeof(Delegate).IsAssignableFrom(fi.FieldType)) continue;
						list.Add(fi);
					}
				}
				return _fields[type] = list.ToArray();
			}
		}

		// The engine's serializer never leaves a serialized string, list, array or serializable class null
		// (also inside the game's serializable structs).
		internal static void InitSerialized(object obj, int depth = 0)
		{
			// Nesting deeper than seven levels is left alone here, whereas Unity's serializer goes
			// on to a depth of ten.
			if (depth > 7) return;
			foreach (var fi in SerializedFields(obj.GetType()))
			{
				var st = fi.FieldType;
				if (st.IsValueType && !st.IsPrimitive && !st.IsEnum && st.IsSerializable && st.Assembly != typeof(Object).Assembly && st.Assembly != typeof(object).Assembly)
				{ var sv = fi.GetValue(obj); InitSerialized(sv, depth + 1); fi.SetValue(obj, sv); continue; }
				if (fi.GetValue(obj) != null) continue;
				var ft = fi.FieldType;
				if (ft == typeof(string)) fi.SetValue(obj, "");
				else if (ft.IsArray) fi.SetValue(obj, Array.CreateInstance(ft.GetElementType(), 0));
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) fi.SetValue(obj, Activator.CreateInstance(ft));
				else if (ft.IsClass && !ft.IsAbstract && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				{
					var v = Activator.CreateInstance(ft, true);
					InitSerialized(v, depth + 1);
					fi.SetValue(obj, v);
				}
			}
		}

		internal static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			foreach (var fi in SerializedFields(src.GetType()))
				fi.SetValue(dst, CopyValue(fi.GetValue(src), map));
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			var type = v.GetType();
			if (type.IsPrimitive || type.IsEnum || v is string || v is decimal) return v;
			if (v is Array arr)
			{
				var na = Array.CreateInstance(type.GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) na.SetValue(CopyValue(arr.GetValue(i), map), i);
				return na;
			}
			if (v is IList list && type.IsGenericType)
			{
				var nl = (IList)Activator.CreateInstance(type);
				foreach (var e in list) nl.Add(CopyValue(e, map));
				return nl;
			}
			if (type.IsValueType && type.Namespace == "UnityEngine") return v;
			// A reference to a class not marked serializable is shared with the clone here,
			// whereas Unity does not serialize such a field and so does not carry it over.
			if (!type.IsSerializable && !type.IsValueType) return v;
			var copy = type.IsValueType ? v : Activator.CreateInstance(type, true);
			if (type.IsValueType) return v;
			CopyFields(v, copy, map);
			return copy;
		}
	}
}

// Stand-in for the Unity engine (not Unity's code): the host's side of the UI.
using System.Runtime.CompilerServices;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static partial class Engine
    {
        [ModuleInitializer]
        internal static void InitUI()
        {
            ResetHosts += () => { Social.Active = null; EventSystem.current = null; };
        }

        // A listener as a scene or prefab holds it: the target's method by name, kept by Instantiate.
        public static void AddPersistentListener(UnityEventBase e, Object target, string method) { e.AddPersistent(target, method); }

        // A click on go: every active and enabled pointer-click handler on it gets OnPointerClick.
        public static void Click(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return;
            var data = new PointerEventData(EventSystem.current);
            foreach (var c in go.GetComponents<Component>())
            {
                if (c is IPointerClickHandler h && (!(c is Behaviour b) || b.enabled))
                    Guard(() => h.OnPointerClick(data));
            }
        }
    }
}

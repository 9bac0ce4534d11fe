// Stand-in for the Unity engine (not Unity's code): written from the game's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        // Runtime listeners are not serialized: a clone made by Instantiate starts with none.
        [NonSerialized] List<Delegate> _calls;
        // Listeners set in a scene or prefab (target and method name) are serialized: a clone calls the cloned target.
        [SerializeField] List<PersistentCall> _persistent = new List<PersistentCall>();

        [Serializable] class PersistentCall { public Object target; public string method; }

        internal void AddPersistent(Object target, string method) { _persistent.Add(new PersistentCall { target = target, method = method }); }

        // Persistent listeners first, as the engine calls them; a call that throws is logged.
        protected void InvokePersistent(object arg, bool withArg)
        {
            foreach (var p in _persistent.ToArray())
                if (p.target != null) Engine.Send(p.target, p.method, arg, withArg);
        }

        protected void AddCall(Delegate call)
        {
            if (call != null) (_calls ??= new List<Delegate>()).Add(call);
        }

        // A snapshot, so listeners added or removed while invoking take effect on the next Invoke.
        protected Delegate[] Calls() { return _calls == null ? Array.Empty<Delegate>() : _calls.ToArray(); }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddCall(call); }
        public void Invoke()
        {
            InvokePersistent(null, false);
            foreach (var d in Calls()) ((UnityAction)d)();
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddCall(call); }
        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0, true);
            foreach (var d in Calls()) ((UnityAction<T0>)d)(arg0);
        }
    }
}

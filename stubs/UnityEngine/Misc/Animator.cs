// Stand-in for the Unity engine (not Unity's code): written from the game's calls.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorUpdateMode { Normal, UnscaledTime }

    public class RuntimeAnimatorController : Object { }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public struct AnimatorStateInfo
    {
        private readonly int _full, _short;
        private readonly float _normalizedTime, _length;

        internal AnimatorStateInfo(int fullPathHash, int shortNameHash, float normalizedTime, float length)
        {
            _full = fullPathHash; _short = shortNameHash; _normalizedTime = normalizedTime; _length = length;
        }

        public int fullPathHash { get { return _full; } }
        public int shortNameHash { get { return _short; } }
        public float normalizedTime { get { return _normalizedTime; } }
        public float length { get { return _length; } }
    }

    public class Animator : Behaviour
    {
        internal static readonly Dictionary<int, string> Names = new Dictionary<int, string>();

        [SerializeField] private RuntimeAnimatorController _controller;
        public float speed = 1f;
        public AnimatorUpdateMode updateMode;

        [System.NonSerialized] private Dictionary<int, float> _floats = new Dictionary<int, float>();
        [System.NonSerialized] private Dictionary<int, int> _ints = new Dictionary<int, int>();
        [System.NonSerialized] private Dictionary<int, bool> _bools = new Dictionary<int, bool>();
        [System.NonSerialized] internal HashSet<int> Triggers = new HashSet<int>();
        [System.NonSerialized] internal Engine.AnimatorController.State State;
        [System.NonSerialized] private float _time;

        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name) { h ^= c; h *= 16777619; }
            int hash = (int)h;
            // Unlike Unity, each hashed name is also recorded in Names so host code can map ids
            // back to names; a colliding name replaces the earlier one.
            lock (Names) Names[hash] = name;
            return hash;
        }

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return _controller; }
            set { _controller = value; State = null; }
        }

        internal override void EngineAwake()
        {
            _floats = new Dictionary<int, float>();
            _ints = new Dictionary<int, int>();
            _bools = new Dictionary<int, bool>();
            Triggers = new HashSet<int>();
            State = null;
        }

        public void SetTrigger(string name) { Triggers.Add(StringToHash(name)); }
        public void SetTrigger(int id) { Triggers.Add(id); }
        public void ResetTrigger(string name) { Triggers.Remove(StringToHash(name)); }
        public void ResetTrigger(int id) { Triggers.Remove(id); }
        public void SetBool(string name, bool value) { _bools[StringToHash(name)] = value; }
        public void SetBool(int id, bool value) { _bools[id] = value; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { bool v; return _bools.TryGetValue(id, out v) && v; }
        public void SetInteger(string name, int value) { _ints[StringToHash(name)] = value; }
        public void SetInteger(int id, int value) { _ints[id] = value; }
        public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
        public int GetInteger(int id) { int v; _ints.TryGetValue(id, out v); return v; }
        public void SetFloat(string name, float value) { _floats[StringToHash(name)] = value; }
        public void SetFloat(int id, float value) { _floats[id] = value; }

        public void Stop() { }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // layerIndex is ignored because there is only one layer, whereas Unity answers for the
            // layer given.
            return State == null ? default(AnimatorStateInfo) : Info(State);
        }

        private AnimatorStateInfo Info(Engine.AnimatorController.State s)
        {
            return new AnimatorStateInfo(s.FullHash, s.ShortHash, s.Length > 0f ? _time / s.Length : 0f, s.Length);
        }

        internal override void EngineUpdate(float deltaTime)
        {
            // Only an Engine.AnimatorController that has a state is run; any other controller
            // leaves the animator idle, whereas Unity plays whatever controller is assigned.
            var c = _controller as Engine.AnimatorController;
            if (c == null || c.Default == null) return;
            if (State == null)
            {
                Switch(c.Default);
                return;
            }
            float before = _time;
            _time += (updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : deltaTime) * speed;
            var current = State;
            foreach (var e in current.Events.ToArray())
                if (e.time > before && e.time <= _time && State == current) Engine.SendMessageTo(gameObject, e.function, e.arg);
            foreach (var b in current.Behaviours) Engine.Guard(() => b.OnStateUpdate(this, Info(current), 0));
            if (State != current) return;
            var t = Pick(c.Any) ?? Pick(current.Out);
            if (t == null) return;
            if (t.Trigger != null) Triggers.Remove(t.TriggerHash);
            Switch(t.To);
        }

        private Engine.AnimatorController.Transition Pick(List<Engine.AnimatorController.Transition> list)
        {
            // ExitTime is compared with the seconds spent in the state, while Unity's exit time is
            // a fraction of the clip; the switch that follows is instant, with no blending.
            foreach (var t in list)
                if ((t.Trigger == null || Triggers.Contains(t.TriggerHash)) && (t.ExitTime < 0f || _time >= t.ExitTime) && (t.When == null || t.When(this)))
                    return t;
            return null;
        }

        private void Switch(Engine.AnimatorController.State next)
        {
            var old = State;
            if (old != null)
                foreach (var b in old.Behaviours) Engine.Guard(() => b.OnStateExit(this, Info(old), 0));
            State = next;
            _time = 0f;
            foreach (var b in next.Behaviours) Engine.Guard(() => b.OnStateEnter(this, Info(next), 0));
        }
    }
}

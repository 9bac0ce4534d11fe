// Stand-in for the Unity engine (not Unity's code): host side of animator controllers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class Engine
    {
        // A controller the host builds in place of an animator controller asset: states with their
        // behaviours, a default state (the first added unless set), and transitions.
        public sealed class AnimatorController : RuntimeAnimatorController
        {
            internal sealed class State
            {
                public string Name;
                public int FullHash, ShortHash;
                public float Length;
                public StateMachineBehaviour[] Behaviours;
                public readonly List<Transition> Out = new List<Transition>();
                public readonly List<(float time, string function, object arg)> Events = new List<(float, string, object)>();
            }

            internal sealed class Transition
            {
                public State To;
                public string Trigger;
                public int TriggerHash;
                public float ExitTime;
                public Func<Animator, bool> When;
            }

            internal readonly List<State> States = new List<State>();
            internal readonly List<Transition> Any = new List<Transition>();
            internal State Default;

            public AnimatorController(string name = "AnimatorController") { this.name = name; }

            // length: the state's clip length in seconds (AnimatorStateInfo.length).
            public AnimatorController AddState(string name, params StateMachineBehaviour[] behaviours)
            {
                return AddState(name, 1f, behaviours);
            }

            public AnimatorController AddState(string name, float length, params StateMachineBehaviour[] behaviours)
            {
                var s = new State
                {
                    Name = name, Length = length, Behaviours = behaviours ?? new StateMachineBehaviour[0],
                    FullHash = Animator.StringToHash("Base Layer." + name), ShortHash = Animator.StringToHash(name)
                };
                States.Add(s);
                if (Default == null) Default = s;
                return this;
            }

            // from == null: from any state. Taken when the trigger (if any) is set -- it is then
            // consumed --, the state has run exitTime seconds (if >= 0) and `when` (if any) holds.
            public AnimatorController AddTransition(string from, string to, string trigger = null, float exitTime = -1f, Func<Animator, bool> when = null)
            {
                var t = new Transition
                {
                    To = Find(to), Trigger = trigger, TriggerHash = trigger == null ? 0 : Animator.StringToHash(trigger),
                    ExitTime = exitTime, When = when
                };
                (from == null ? Any : Find(from).Out).Add(t);
                return this;
            }

            // An animation event of the state's clip: at `time` seconds into the state, `function` is called
            // (with `arg`, if any) on the scripts of the animator's object.
            public AnimatorController AddEvent(string state, float time, string function, object arg = null)
            {
                Find(state).Events.Add((time, function, arg));
                return this;
            }

            private State Find(string name)
            {
                foreach (var s in States) if (s.Name == name) return s;
                throw new ArgumentException("No animator state '" + name + "' in " + this.name);
            }
        }

        public static string AnimatorStateName(Animator animator)
        {
            return animator.State == null ? null : animator.State.Name;
        }

        public static bool IsTriggerSet(Animator animator, string trigger)
        {
            return animator.Triggers.Contains(Animator.StringToHash(trigger));
        }

        public static List<string> SetTriggers(Animator animator)
        {
            var list = new List<string>();
            foreach (int h in animator.Triggers)
            {
                string n;
                lock (Animator.Names) list.Add(Animator.Names.TryGetValue(h, out n) ? n : h.ToString());
            }
            return list;
        }
    }
}

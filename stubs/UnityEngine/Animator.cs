// A stand-in for the Unity engine: an animator with parameters, states, state behaviours,
// transitions and animation events.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct AnimatorStateInfo { }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>A state: its length in seconds, behaviours, animation events and transitions.</summary>
    public class AnimatorState
    {
        public string name;
        public float length = 1f;
        public StateMachineBehaviour[] behaviours = new StateMachineBehaviour[0];
        /// <summary>Method names sent to the object with SendMessage on entry.</summary>
        public string[] events = new string[0];
        internal readonly List<(string to, string trigger, Func<Animator, bool> when, bool atEnd)> transitions =
            new List<(string, string, Func<Animator, bool>, bool)>();

        /// <summary>
        /// A transition taken when its trigger is set (and consumed), its test holds, or, with atEnd,
        /// the state's length has run.
        /// </summary>
        public AnimatorState To(string to, string trigger = null, Func<Animator, bool> when = null, bool atEnd = false)
        {
            transitions.Add((to, trigger, when, atEnd));
            return this;
        }
    }

    /// <summary>The states of an animator; the first is where it starts.</summary>
    public class AnimatorController
    {
        public AnimatorState[] states;
        /// <summary>Float parameters' starting values.</summary>
        public Dictionary<string, float> floats = new Dictionary<string, float>();
    }

    public class Animator : Behaviour
    {
        public AnimatorController controller;
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        HashSet<string> triggers = new HashSet<string>();
        AnimatorState state;
        float stateTime;

        /// <summary>The current state's name (the host's view).</summary>
        public string stateName => state?.name;

        public void SetTrigger(string name) => triggers.Add(name);
        public void ResetTrigger(string name) => triggers.Remove(name);
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) =>
            floats.TryGetValue(name, out float v) ? v : controller != null && controller.floats.TryGetValue(name, out v) ? v : 0f;

        internal override Component Clone()
        {
            var copy = (Animator)base.Clone();
            copy.floats = new Dictionary<string, float>(floats);
            copy.bools = new Dictionary<string, bool>(bools);
            copy.triggers = new HashSet<string>(triggers);
            copy.state = null;
            return copy;
        }

        /// <summary>
        /// One frame: enter the first state, or take the first transition that is ready, or update the
        /// state; a state whose length has run with nothing to take starts over and sends its events again.
        /// </summary>
        internal void Tick()
        {
            if (controller == null) return;
            if (state == null)
            {
                Enter(controller.states[0]);
                return;
            }
            stateTime += Time.deltaTime;
            foreach (var t in state.transitions)
            {
                if (t.trigger != null && !triggers.Contains(t.trigger)) continue;
                if (t.when != null && !t.when(this)) continue;
                if (t.atEnd && stateTime < state.length) continue;
                if (t.trigger != null) triggers.Remove(t.trigger);
                foreach (var b in state.behaviours) b.OnStateExit(this, new AnimatorStateInfo(), 0);
                Enter(controller.states.First(s => s.name == t.to));
                return;
            }
            foreach (var b in state.behaviours) b.OnStateUpdate(this, new AnimatorStateInfo(), 0);
            if (stateTime >= state.length)
            {
                stateTime = 0f;
                SendEvents();
            }
        }

        void Enter(AnimatorState next)
        {
            state = next;
            stateTime = 0f;
            foreach (var b in state.behaviours) b.OnStateEnter(this, new AnimatorStateInfo(), 0);
            SendEvents();
        }

        void SendEvents()
        {
            foreach (string method in state.events) gameObject.SendMessage(method);
        }
    }
}

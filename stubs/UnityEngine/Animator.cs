// Stand-in for the Unity engine's Animator: the host gives it a RuntimeAnimatorController listing its
// states (name, tag, length, layer, and the state it moves to when it ends). Each layer plays one state
// whose normalized time grows with scaled time; as in Unity, Play takes effect at the animator's next
// update (once a frame, after Update), so the state read in between is the one before, and an animator
// that is deactivated starts again in its default states. Parameters and layer weights are stored.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationState
    {
        public string name, tag = "";
        public float length = 1f;
        /// <summary>The layer the controller holds the state on.</summary>
        public int layer;
        /// <summary>The state played when this one ends; null keeps the state (looping or holding).</summary>
        public string next;
    }

    public class RuntimeAnimatorController : Object
    {
        public readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public RuntimeAnimatorController Add(string name, string tag = "", float length = 1f, string next = null, int layer = 0)
        {
            states[name] = new AnimationState { name = name, tag = tag, length = length, next = next, layer = layer };
            return this;
        }
        internal virtual AnimationState Find(string name) => states.TryGetValue(name, out var s) ? s : null;
    }

    /// <summary>Replaces a controller's clips and keeps its states.</summary>
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        internal override AnimationState Find(string name) => base.Find(name) ?? runtimeAnimatorController?.Find(name);
    }

    public struct AnimatorStateInfo
    {
        internal AnimationState state;
        internal float time;
        public bool IsName(string name) => state != null && state.name == name;
        public bool IsTag(string tag) => state != null && state.tag == tag;
        public float normalizedTime => state == null ? 0 : time / state.length;
        public float length => state?.length ?? 1f;
    }

    public class Animator : Behaviour
    {
        class Layer
        {
            public AnimationState state, pending;
            public float time, pendingTime, weight;
            public object MemberwiseCopy() => MemberwiseClone();
        }
        Dictionary<int, Layer> layers = new Dictionary<int, Layer>();
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;

        internal override Component Copy()
        {
            var a = (Animator)base.Copy();
            a.layers = layers.ToDictionary(p => p.Key, p => (Layer)p.Value.MemberwiseCopy());
            a.parameters = new Dictionary<string, object>(parameters);
            return a;
        }

        /// <summary>A layer starts in its default state: the first one the controller lists on it.</summary>
        Layer Get(int layer)
        {
            if (!layers.TryGetValue(layer, out var l)) layers[layer] = l = new Layer { weight = layer == 0 ? 1 : 0 };
            l.state ??= runtimeAnimatorController?.states.Values.FirstOrDefault(s => s.layer == layer);
            return l;
        }

        AnimationState Resolve(string name) => runtimeAnimatorController?.Find(name) ?? new AnimationState { name = name };

        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
        public void Play(string stateName, int layer) => Play(stateName, layer, float.NegativeInfinity);
        /// <summary>Asks for the layer's state (layer -1: the layer that holds it, else 0) from the next update on; a normalized
        /// time, where given, places it within the state. The last request before the update wins.</summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            if (!isActiveAndEnabled) return; // Unity only warns that the animator isn't playing
            AnimationState s = Resolve(stateName);
            Layer l = Get(layer < 0 ? s.layer : layer);
            l.pending = s;
            l.pendingTime = normalizedTime;
        }

        /// <summary>Deactivated or disabled, an animator forgets its states and parameters: it starts again in its default states.</summary>
        internal void Rebind()
        {
            layers.Clear();
            parameters.Clear();
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            Layer l = Get(layer);
            return new AnimatorStateInfo { state = l.state, time = l.time };
        }

        public void SetLayerWeight(int layer, float weight) => Get(layer).weight = weight;
        public float GetLayerWeight(int layer) => Get(layer).weight;

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
        public void SetTrigger(string name) => parameters[name] = true;
        public void ResetTrigger(string name) => parameters.Remove(name);
        public bool GetTrigger(string name) => GetBool(name);
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0f;

        /// <summary>The update: a requested state starts (the same state, asked for with no time, goes on); the others move their
        /// time on, and a state that ends moves to its next state, if it names one.</summary>
        internal void Advance(float dt)
        {
            foreach (var l in layers.Values.ToList())
            {
                if (l.pending != null)
                {
                    bool same = l.state != null && l.state.name == l.pending.name;
                    l.state = l.pending;
                    l.pending = null;
                    if (!float.IsNegativeInfinity(l.pendingTime)) { l.time = l.pendingTime * l.state.length; continue; }
                    if (!same) { l.time = 0; continue; }
                }
                if (l.state == null) continue;
                l.time += dt * speed;
                if (l.state.next != null && l.time >= l.state.length)
                {
                    l.time -= l.state.length;
                    l.state = Resolve(l.state.next);
                }
            }
        }
    }
}

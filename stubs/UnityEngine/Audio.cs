// Stand-in for the Unity engine's audio: an AudioSource keeps its clip, loop, volume and playing state;
// an AudioMixer stores its exposed floats. Nothing is heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length = 1f;
        public AudioClip() { }
        public AudioClip(string name, float length = 1f) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f, time;
        bool playing;
        /// <summary>Scaled time at which a delayed play starts.</summary>
        float startsAt;
        public bool isPlaying => playing && Time.time + 1e-4f >= startsAt;
        public void Play() { playing = clip != null; startsAt = 0; time = 0; }
        public void PlayDelayed(float delay) { Play(); startsAt = Time.time + delay; }
        public void Stop() => playing = false;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> exposed = new Dictionary<string, float>();
        public bool SetFloat(string name, float value) { exposed[name] = value; return true; }
        public bool GetFloat(string name, out float value) => exposed.TryGetValue(name, out value);
    }
}

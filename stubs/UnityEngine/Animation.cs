// Stand-in for Unity's legacy Animation (named clips whose state time advances per frame) and AudioSource (plays for its clip's length) (engine not available here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum AnimationCullingType { BasedOnRenderers = 1 }


    // A placeholder clip lasts one second unless told otherwise.
    public partial class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
        public WrapMode wrapMode;
        public AnimationClip() { name = ""; }
    }

    public partial class TrackedReference { }

    public partial class AnimationState : TrackedReference
    {
        internal Animation m_owner;
        public AnimationClip clip { get; internal set; }
        public string name { get; set; }
        public bool enabled { get; set; }
        public WrapMode wrapMode { get; set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public int layer { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public float normalizedTime { get { return length > 0 ? time / length : 0f; } set { time = value * length; } }
        internal WrapMode EffectiveWrap { get { var w = wrapMode != WrapMode.Default ? wrapMode : m_owner != null && m_owner.wrapMode != WrapMode.Default ? m_owner.wrapMode : clip != null ? clip.wrapMode : WrapMode.Once; return w == WrapMode.Default ? WrapMode.Once : w; } }
    }

    public partial class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        public AnimationCullingType cullingType = AnimationCullingType.BasedOnRenderers;
        internal List<AnimationState> m_states = new List<AnimationState>();
        [NonSerialized] bool m_autoPlayed;
        internal override bool NeedsTick { get { return true; } }
        internal override void AfterCopy()
        {
            var old = m_states; m_states = new List<AnimationState>();
            foreach (var s in old) m_states.Add(new AnimationState { m_owner = this, clip = s.clip, name = s.name, wrapMode = s.wrapMode, speed = s.speed, layer = s.layer });
        }
        internal override void OnEngineEnable()
        {
            if (playAutomatically && !m_autoPlayed && clip != null) { m_autoPlayed = true; Play(); }
        }

        // A placeholder's clips (Animation(clips=[name:length, ...])).
        internal AnimationClip[] clips { set { foreach (var c in value) AddClip(c, c.name); } }
        public AnimationState this[string name] { get { return m_states.Find(s => s.name == name); } }
        public IEnumerator GetEnumerator() { return m_states.ToArray().GetEnumerator(); }
        public int GetClipCount() { return m_states.Count; }
        public AnimationClip GetClip(string name) { var s = this[name]; return s != null ? s.clip : null; }
        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null) return;
            var s = this[newName];
            if (s != null) { s.clip = clip; return; }
            m_states.Add(new AnimationState { m_owner = this, clip = clip, name = newName, wrapMode = clip.wrapMode });
        }
        public bool isPlaying { get { foreach (var s in m_states) if (s.enabled) return true; return false; } }
        public bool IsPlaying(string name) { var s = this[name]; return s != null && s.enabled; }

        AnimationState StateFor(string name)
        {
            var s = this[name];
            if (s == null && clip != null && clip.name == name) { AddClip(clip, name); s = this[name]; }
            if (s == null) Debug.LogWarning("The AnimationClip '" + name + "' used by the Animation component '" + this.name + "' must be marked as Legacy or could not be found.");
            return s;
        }
        public bool Play() { return Play(PlayMode.StopSameLayer); }
        public bool Play(PlayMode mode) { return clip != null && Play(clip.name, mode); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        public bool Play(string animation, PlayMode mode)
        {
            var s = StateFor(animation); if (s == null) return false;
            foreach (var o in m_states) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) { o.enabled = false; o.time = 0; }
            if (!s.enabled) s.time = 0;
            s.enabled = true;
            return true;
        }
        public void CrossFade(string animation, float fadeLength) { CrossFade(animation, fadeLength, PlayMode.StopSameLayer); }
        /// <summary>
        /// The fade is skipped in this stub: fadeLength is ignored and the clip starts at full
        /// weight at once through Play. Unity blends the clip in over fadeLength seconds.
        /// </summary>
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
        public void Stop() { foreach (var s in m_states) { s.enabled = false; s.time = 0; } }
        /// <summary>
        /// This stub's Sample has an empty body and changes nothing. Unity applies every enabled
        /// state at its current time to the object right away.
        /// </summary>
        public void Sample() { }

        internal override void EngineTick()
        {
            float dt = Time.deltaTime;
            foreach (var s in m_states.ToArray())
            {
                if (!s.enabled) continue;
                s.time += dt * s.speed;
                float len = s.length;
                var w = s.EffectiveWrap;
                if (w == WrapMode.ClampForever) { if (s.time > len) s.time = len; }
                else if (w != WrapMode.Loop && w != WrapMode.PingPong && (s.speed >= 0 ? s.time >= len : s.time <= 0))
                {
                    s.enabled = false; s.time = 0;
                }
            }
        }
    }

    // A placeholder clip lasts one second unless told otherwise.
    public partial class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }

    // Plays in real time for its clip's length (looping if told); nothing is heard.
    public partial class AudioSource : Behaviour
    {
        public AudioClip clip;
        [NonSerialized] bool m_playing, m_paused;
        [NonSerialized] float m_time;
        internal override bool NeedsTick { get { return true; } }
        internal override void OnEngineEnable() { if (playOnAwake && clip != null) Play(); }
        public float volume = 1f, pitch = 1f;
        public bool loop, playOnAwake = true;
        internal override void OnEngineDisable() { m_playing = false; }
        public bool isPlaying { get { return m_playing && !m_paused; } }
        public void Play() { if (clip == null || !isActiveAndEnabled) return; m_playing = true; m_paused = false; m_time = 0; }
        public void Stop() { m_playing = false; m_paused = false; m_time = 0; }
        internal override void EngineTick()
        {
            float dt = Time.unscaledDeltaTime * Math.Abs(pitch);
            if (!m_playing || m_paused || clip == null) return;
            m_time += dt;
            if (m_time >= clip.length) { if (loop && clip.length > 0) m_time %= clip.length; else { m_playing = false; m_time = 0; } }
        }
    }
}

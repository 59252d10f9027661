// Stand-in for the Unity engine: legacy Animation, its states, clips (a length and events) and wrap modes.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    public class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();
        /// <summary>
        /// Unity's AnimationClip.length is read-only and comes from the clip's curves, and Unity
        /// has no constructor that takes a name, length and wrap mode; in this stub, length is a
        /// plain field that the constructor sets.
        /// </summary>
        public float length;
        public WrapMode wrapMode;

        public AnimationClip(string name, float length, WrapMode wrapMode = WrapMode.Default)
        {
            this.name = name;
            this.length = length;
            this.wrapMode = wrapMode;
        }

        public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); }
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float time;
        public float speed = 1f;
        public int layer;
        public WrapMode wrapMode;
        public bool enabled;

        public float length { get { return clip.length; } }

        public float normalizedTime
        {
            get { return clip.length > 0 ? time / clip.length : (enabled || time > 0 ? 1f : 0f); }
            set { time = value * clip.length; }
        }

        internal bool Loops { get { return wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong; } }
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> m_States = new List<AnimationState>();
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;

        // The host gives the object its clips, as the imported model would.
        public void AddClip(AnimationClip clip, string newName)
        {
            m_States.RemoveAll(s => s.name == newName);
            m_States.Add(new AnimationState { name = newName, clip = clip, wrapMode = clip.wrapMode != WrapMode.Default ? clip.wrapMode : wrapMode });
            if (this.clip == null) this.clip = clip;
        }

        public AnimationState this[string name]
        {
            get { foreach (AnimationState s in m_States) if (s.name == name) return s; return null; }
        }

        public IEnumerator GetEnumerator() { return m_States.GetEnumerator(); }

        public bool isPlaying { get { foreach (AnimationState s in m_States) if (s.enabled) return true; return false; } }

        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

        internal void PlayAutomatically() { if (playAutomatically && clip != null) { Stop(); Play(clip.name); } }

        public bool Play() { return clip != null && Play(clip.name); }

        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

        public bool Play(string animation, PlayMode mode)
        {
            AnimationState target = this[animation];
            if (target == null) return false;
            foreach (AnimationState s in m_States)
                if (s != target && (mode == PlayMode.StopAll || s.layer == target.layer)) StopState(s);
            // A state that is still playing goes on from where it is; a stopped one starts again.
            if (!target.enabled) { target.enabled = true; target.time = 0; }
            return true;
        }

        // Fading is not drawn, so a cross-fade switches at once.
        public void CrossFade(string animation) { Play(animation, PlayMode.StopSameLayer); }
        public void CrossFade(string animation, float fadeLength) { Play(animation, PlayMode.StopSameLayer); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }

        public void Stop() { foreach (AnimationState s in m_States) StopState(s); }

        static void StopState(AnimationState s) { s.enabled = false; s.time = 0; }

        // Layers are synchronised by the renderer in Unity; nothing is drawn here.
        public void SyncLayer(int layer) { }

        // Advances the playing states; events fire at their time in each cycle; a clip that does
        // not loop or clamp stops at its end and keeps its end time.
        internal void Advance(float dt)
        {
            foreach (AnimationState s in m_States.ToArray())
            {
                if (!s.enabled) continue;
                float before = s.time, len = s.clip.length;
                s.time += dt * s.speed;
                if (len <= 0) { if (!s.Loops && s.wrapMode != WrapMode.ClampForever) s.enabled = false; continue; }
                var due = new List<AnimationEvent>();
                foreach (AnimationEvent e in s.clip.m_Events)
                {
                    if (s.Loops)
                    {
                        for (int k = (int)(before / len); k <= (int)(s.time / len); k++)
                        {
                            float at = k * len + e.time;
                            if (at >= before && at < s.time) due.Add(e);
                        }
                    }
                    else if (e.time <= len && ((e.time >= before && e.time < s.time) || (e.time == len && before < len && s.time >= len)))
                        due.Add(e);
                }
                if (!s.Loops && s.wrapMode != WrapMode.ClampForever && s.time >= len) { s.time = len; s.enabled = false; }
                foreach (AnimationEvent e in due)
                    if (enabled && !m_Destroyed) gameObject.SendMessage(e.functionName, e, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}

// Stand-in for the Unity engine: the legacy Animation component, its states and clips, and the
// Animator, as plain state holders; a state's time runs with Time.time * speed while it plays and
// nothing is animated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimationCullingType
    {
        AlwaysAnimate = 0,
        BasedOnRenderers = 1
    }

    public enum AnimatorControllerParameterType
    {
        Float = 1,
        Int = 3,
        Bool = 4,
        Trigger = 9
    }

    public sealed class AnimationClip : Object
    {
        public float length { get; internal set; } = 1f;

        /// <summary>
        /// The body is empty in this stub, so nothing is posed, whereas Unity samples the clip at
        /// the given time onto the object.
        /// </summary>
        public void SampleAnimation(GameObject go, float time)
        {
        }
    }

    /// <summary>Plays once: at the end (or at 0 when played backwards) it stops and rewinds.</summary>
    public sealed class AnimationState
    {
        readonly AnimationClip _clip;
        float _speed = 1f, _time, _anchor;
        bool _playing;

        internal AnimationState(AnimationClip clip)
        {
            _clip = clip;
        }

        public float speed
        {
            get { return _speed; }
            set
            {
                Sync();
                _speed = value;
            }
        }

        public float time
        {
            get
            {
                Sync();
                return _time;
            }
            set
            {
                Sync();
                _time = value;
            }
        }

        public float length
        {
            get { return _clip.length; }
        }

        public float normalizedTime
        {
            get { return time / length; }
            set { time = value * length; }
        }

        internal bool IsPlaying
        {
            get
            {
                Sync();
                return _playing;
            }
        }

        internal void Play()
        {
            Sync();
            _playing = true;
        }

        internal void Stop()
        {
            _playing = false;
            _time = 0f;
        }

        void Sync()
        {
            float now = Time.time;
            if (_playing)
            {
                _time += (now - _anchor) * _speed;
                if (_speed > 0f ? _time >= length : _speed < 0f && _time <= 0f)
                    Stop();
            }
            _anchor = now;
        }
    }

    public sealed class Animation : Behaviour
    {
        public AnimationClip clip;
        public AnimationCullingType cullingType;
        [NonSerialized] readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();

        /// <summary>The state of the named clip; a name other than the clip's gets a blank clip of that name.</summary>
        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                // In this stub an unknown name gets a new state with a blank clip, while Unity's
                // indexer returns null for a name that has no state.
                if (!_states.TryGetValue(name, out state))
                    _states[name] = state = new AnimationState(clip != null && clip.name == name ? clip : new AnimationClip { name = name });
                return state;
            }
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState state in _states.Values)
                    if (state.IsPlaying)
                        return true;
                return false;
            }
        }

        public bool Play()
        {
            return clip != null && Play(clip.name);
        }

        public bool Play(string animation)
        {
            AnimationState played = this[animation];
            foreach (AnimationState state in _states.Values)
                if (state != played)
                    state.Stop();
            played.Play();
            // This stub always returns true, while Unity returns false when the named animation
            // cannot be played.
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState state in _states.Values)
                state.Stop();
        }

        public void Rewind()
        {
            foreach (AnimationState state in _states.Values)
                state.time = 0f;
        }
    }

    public sealed class Animator : Behaviour
    {
        public float speed = 1f;
        public bool applyRootMotion;
        [NonSerialized] readonly Dictionary<int, object> _parameters = new Dictionary<int, object>();

        /// <summary>A stable hash (FNV-1a), the same in every run.</summary>
        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name)
                h = (h ^ c) * 16777619;
            return unchecked((int)h);
        }

        public void SetBool(int id, bool value)
        {
            // In this stub parameters are only stored and no state machine reads them, unlike
            // Unity's Animator.
            _parameters[id] = value;
        }

        public void SetFloat(int id, float value)
        {
            _parameters[id] = value;
        }

        public void SetInteger(int id, int value)
        {
            _parameters[id] = value;
        }

        public void SetTrigger(int id)
        {
            _parameters[id] = true;
        }
    }
}

// Stand-in for the Unity engine: audio sources, clips and the listener as plain state holders that
// keep playback position in unscaled game time; nothing is heard.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        /// <summary>
        /// Every clip is one second long in this stub, unlike Unity, where a clip's length comes
        /// from its loaded audio data.
        /// </summary>
        public float length { get; internal set; } = 1f;
    }

    public sealed class AudioListener : Behaviour
    {
    }

    public sealed class AudioSource : Behaviour
    {
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        [SerializeField] AudioClip _clip;
        [NonSerialized] bool _playing;
        [NonSerialized] float _time, _anchor;

        /// <summary>Changing the clip stops playback.</summary>
        public AudioClip clip
        {
            get { return _clip; }
            set
            {
                if (value != _clip)
                    Stop();
                _clip = value;
            }
        }

        public bool isPlaying
        {
            get
            {
                Sync();
                return _playing;
            }
        }

        /// <summary>Position in the clip, in seconds.</summary>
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

        public void Play()
        {
            Sync();
            _playing = _clip != null;
        }

        public void Stop()
        {
            _playing = false;
            _time = 0f;
        }

        void Sync()
        {
            float now = Time.unscaledTime;
            if (_playing)
            {
                _time += (now - _anchor) * Mathf.Abs(pitch);
                if (_time >= _clip.length)
                {
                    if (loop && _clip.length > 0f)
                    {
                        _time %= _clip.length;
                    }
                    else
                    {
                        _playing = false;
                        _time = 0f;
                    }
                }
            }
            _anchor = now;
        }
    }
}

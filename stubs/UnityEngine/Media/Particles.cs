// Stand-in for the Unity engine: the particle system and the modules the game touches, as plain
// state holders; a played system is alive for its duration in Time.time (until stopped if it
// loops) and nothing is emitted.
using System;

namespace UnityEngine
{
    public enum ParticleSystemShapeType
    {
        Sphere = 0,
        Cone = 4,
        Box = 5
    }

    public sealed class ParticleSystem : Component
    {
        [SerializeField] internal float _duration = 1f;
        [SerializeField] internal bool _loop;
        [SerializeField] internal MinMaxCurve _startSize = 1f, _startSpeed = 5f;
        [SerializeField] internal ParticleSystemShapeType _shapeType;
        [SerializeField] internal MinMaxCurve _velocityX, _velocityY, _velocityZ, _forceX, _forceY, _forceZ;
        [NonSerialized] bool _playing, _paused;
        [NonSerialized] float _elapsed, _anchor;

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public ShapeModule shape
        {
            get { return new ShapeModule(this); }
        }

        public VelocityOverLifetimeModule velocityOverLifetime
        {
            get { return new VelocityOverLifetimeModule(this); }
        }

        public ForceOverLifetimeModule forceOverLifetime
        {
            get { return new ForceOverLifetimeModule(this); }
        }

        /// <summary>Starts, or resumes after Pause or Simulate.</summary>
        public void Play()
        {
            Sync();
            if (!_playing)
                _elapsed = 0f;
            _playing = true;
            _paused = false;
        }

        public void Pause()
        {
            Sync();
            _paused = _playing;
        }

        public void Stop()
        {
            _playing = false;
            _paused = false;
        }

        /// <summary>
        /// Clear does nothing here, while Unity's Clear removes all live particles from the system.
        /// </summary>
        public void Clear()
        {
        }

        /// <summary>
        /// Alive means only "played and not yet past its duration or stopped", whereas Unity also
        /// counts a system as alive while emitted particles are still living after emission ends.
        /// </summary>
        public bool IsAlive()
        {
            Sync();
            return _playing;
        }

        /// <summary>Restarts the system, runs it for t seconds and leaves it paused.</summary>
        public void Simulate(float t)
        {
            _playing = true;
            _paused = true;
            _elapsed = t;
            Sync();
        }

        void Sync()
        {
            float now = Time.time;
            if (_playing && !_paused)
                _elapsed += now - _anchor;
            if (!_loop && _elapsed >= _duration)
                Stop();
            _anchor = now;
        }

        public struct MinMaxCurve
        {
            public float constantMin;
            public float constantMax;

            public static implicit operator MinMaxCurve(float constant)
            {
                return new MinMaxCurve { constantMax = constant };
            }
        }

        public struct MainModule
        {
            readonly ParticleSystem _ps;

            internal MainModule(ParticleSystem ps)
            {
                _ps = ps;
            }

            public float duration
            {
                get { return _ps._duration; }
                set { _ps._duration = value; }
            }

            public bool loop
            {
                get { return _ps._loop; }
                set { _ps._loop = value; }
            }

            public MinMaxCurve startSize
            {
                get { return _ps._startSize; }
                set { _ps._startSize = value; }
            }

            public float startSizeMultiplier
            {
                get { return _ps._startSize.constantMax; }
                set { _ps._startSize.constantMax = value; }
            }

            public MinMaxCurve startSpeed
            {
                get { return _ps._startSpeed; }
                set { _ps._startSpeed = value; }
            }

            public float startSpeedMultiplier
            {
                get { return _ps._startSpeed.constantMax; }
                set { _ps._startSpeed.constantMax = value; }
            }
        }

        public struct ShapeModule
        {
            readonly ParticleSystem _ps;

            internal ShapeModule(ParticleSystem ps)
            {
                _ps = ps;
            }

            public ParticleSystemShapeType shapeType
            {
                get { return _ps._shapeType; }
                set { _ps._shapeType = value; }
            }
        }

        public struct VelocityOverLifetimeModule
        {
            readonly ParticleSystem _ps;

            internal VelocityOverLifetimeModule(ParticleSystem ps)
            {
                _ps = ps;
            }

            public MinMaxCurve x
            {
                get { return _ps._velocityX; }
                set { _ps._velocityX = value; }
            }

            public MinMaxCurve y
            {
                get { return _ps._velocityY; }
                set { _ps._velocityY = value; }
            }

            public MinMaxCurve z
            {
                get { return _ps._velocityZ; }
                set { _ps._velocityZ = value; }
            }
        }

        public struct ForceOverLifetimeModule
        {
            readonly ParticleSystem _ps;

            internal ForceOverLifetimeModule(ParticleSystem ps)
            {
                _ps = ps;
            }

            public MinMaxCurve x
            {
                get { return _ps._forceX; }
                set { _ps._forceX = value; }
            }

            public MinMaxCurve y
            {
                get { return _ps._forceY; }
                set { _ps._forceY = value; }
            }

            public MinMaxCurve z
            {
                get { return _ps._forceZ; }
                set { _ps._forceZ = value; }
            }
        }
    }
}

// Stand-in for UnityEngine.ParticleSystem and ParticleSystemRenderer (Unity's engine is not available here): holds the values set; nothing is simulated.
namespace UnityEngine
{
    /// <summary>
    /// Plays from Play until Stop, or for main.duration seconds of game time when it does not loop. As in Unity,
    /// it starts by itself when enabled if main.playOnAwake is set (the default), and Play and Stop also act on
    /// the particle systems below it.
    /// </summary>
    [RequireComponent(typeof(ParticleSystemRenderer))]
    public class ParticleSystem : Component
    {
        private bool playing;
        private float playStartTime;
        private bool playOnAwakeValue = true;
        private bool loopValue = true;
        private float durationValue = 5f;
        private float simulationSpeedValue = 1f;
        private MinMaxGradient startColorValue = new MinMaxGradient(Color.white);
        private MinMaxCurve startSizeValue = new MinMaxCurve(1f);
        private bool emissionEnabledValue = true;
        private MinMaxCurve rateOverTimeValue = new MinMaxCurve(10f);
        private Vector3 shapeScaleValue = Vector3.one;

        public bool isPlaying
        {
            // A system that does not loop counts as playing for duration seconds of Time.time
            // after Play, with simulationSpeed ignored. In Unity the simulation runs at
            // simulationSpeed, so at a speed of 2 a 5-second duration elapses after 2.5 seconds.
            get { return playing && (loopValue || Time.time - playStartTime < durationValue); }
        }

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public EmissionModule emission
        {
            get { return new EmissionModule(this); }
        }

        public ShapeModule shape
        {
            get { return new ShapeModule(this); }
        }

        public void Play()
        {
            Play(true);
        }

        public void Play(bool _withChildren)
        {
            foreach (ParticleSystem system in Affected(_withChildren))
            {
                system.playing = true;
                system.playStartTime = Time.time;
            }
        }

        public void Stop()
        {
            Stop(true);
        }

        public void Stop(bool _withChildren)
        {
            foreach (ParticleSystem system in Affected(_withChildren))
            {
                system.playing = false;
            }
        }

        private ParticleSystem[] Affected(bool _withChildren)
        {
            return _withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new ParticleSystem[] { this };
        }

        private void OnEnable()
        {
            if (playOnAwakeValue)
            {
                Play(false);
            }
        }

        private void OnDisable()
        {
            playing = false;
        }

        /// <summary>A view on the system's main settings: setting a value through it sets the system's.</summary>
        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem _system)
            {
                system = _system;
            }

            public MinMaxGradient startColor
            {
                get { return system.startColorValue; }
                set { system.startColorValue = value; }
            }

            public MinMaxCurve startSize
            {
                get { return system.startSizeValue; }
                set { system.startSizeValue = value; }
            }

            public float simulationSpeed
            {
                get { return system.simulationSpeedValue; }
                set { system.simulationSpeedValue = value; }
            }

            public bool loop
            {
                get { return system.loopValue; }
                set { system.loopValue = value; }
            }

            public float duration
            {
                get { return system.durationValue; }
                // This stub stores a new duration even while the system plays, but Unity does not
                // allow duration to change while the system is playing.
                set { system.durationValue = value; }
            }

            public bool playOnAwake
            {
                get { return system.playOnAwakeValue; }
                set { system.playOnAwakeValue = value; }
            }
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem _system)
            {
                system = _system;
            }

            public bool enabled
            {
                get { return system.emissionEnabledValue; }
                set { system.emissionEnabledValue = value; }
            }

            public MinMaxCurve rateOverTime
            {
                get { return system.rateOverTimeValue; }
                set { system.rateOverTimeValue = value; }
            }
        }

        public struct ShapeModule
        {
            private readonly ParticleSystem system;

            internal ShapeModule(ParticleSystem _system)
            {
                system = _system;
            }

            public Vector3 scale
            {
                get { return system.shapeScaleValue; }
                set { system.shapeScaleValue = value; }
            }
        }

        /// <summary>A value that Unity can vary over time; the stand-in keeps the constant.</summary>
        public struct MinMaxCurve
        {
            private float constantValue;

            public MinMaxCurve(float _constant)
            {
                constantValue = _constant;
            }

            public float constant
            {
                get { return constantValue; }
                set { constantValue = value; }
            }

            public static implicit operator MinMaxCurve(float _constant)
            {
                return new MinMaxCurve(_constant);
            }
        }

        /// <summary>A colour that Unity can vary; the stand-in keeps the one colour.</summary>
        public struct MinMaxGradient
        {
            private Color colorValue;

            public MinMaxGradient(Color _color)
            {
                colorValue = _color;
            }

            public Color color
            {
                get { return colorValue; }
                set { colorValue = value; }
            }

            public static implicit operator MinMaxGradient(Color _color)
            {
                return new MinMaxGradient(_color);
            }
        }
    }

    public class ParticleSystemRenderer : Renderer
    {
        private Mesh meshValue;

        public Mesh mesh
        {
            get { return meshValue; }
            set { meshValue = value; }
        }
    }
}

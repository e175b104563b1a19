// Stand-in for UnityEngine.AudioSource and AudioClip (Unity's engine is not available here): hold the values set; no sound is made.
namespace UnityEngine
{
    /// <summary>A blank sound: only its name and length are kept.</summary>
    public class AudioClip : Object
    {
        private int samplesValue;
        private int channelsValue = 1;
        private int frequencyValue = 44100;

        internal AudioClip()
        {
        }

        public static AudioClip Create(string _name, int _lengthSamples, int _channels, int _frequency, bool _stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = _name;
            clip.samplesValue = _lengthSamples;
            clip.channelsValue = _channels;
            clip.frequencyValue = _frequency;
            return clip;
        }

        /// <summary>In seconds.</summary>
        public float length
        {
            get { return frequencyValue > 0 ? (float)samplesValue / frequencyValue : 0f; }
        }

        public int samples
        {
            get { return samplesValue; }
        }

        public int channels
        {
            get { return channelsValue; }
        }

        public int frequency
        {
            get { return frequencyValue; }
        }
    }

    /// <summary>
    /// isPlaying is true from Play until Stop, or, for a clip that does not loop and has a length, until that
    /// many seconds of game time have passed. As in Unity, the clip plays by itself when the source is enabled
    /// if playOnAwake is set (the default).
    /// </summary>
    public class AudioSource : Behaviour
    {
        private AudioClip clipValue;
        private float volumeValue = 1f;
        private float pitchValue = 1f;
        private bool loopValue;
        private bool playOnAwakeValue = true;
        private bool playing;
        private float playStartTime;
        private AudioClip lastOneShot;

        public AudioClip clip
        {
            get { return clipValue; }
            set { clipValue = value; }
        }

        public float volume
        {
            get { return volumeValue; }
            set { volumeValue = Mathf.Clamp01(value); }
        }

        public float pitch
        {
            get { return pitchValue; }
            set { pitchValue = value; }
        }

        public bool loop
        {
            get { return loopValue; }
            set { loopValue = value; }
        }

        public bool playOnAwake
        {
            get { return playOnAwakeValue; }
            set { playOnAwakeValue = value; }
        }

        public bool isPlaying
        {
            get
            {
                if (!playing || clipValue == null) { return false; }
                float length = clipValue.length;
                return loopValue || length <= 0f || Time.time - playStartTime < length;
            }
        }

        /// <summary>Does nothing without a clip or on a disabled source, as in Unity.</summary>
        public void Play()
        {
            if (clipValue == null || !isActiveAndEnabled) { return; }
            playing = true;
            playStartTime = Time.time;
        }

        public void Stop()
        {
            playing = false;
        }

        public void PlayOneShot(AudioClip _clip)
        {
            PlayOneShot(_clip, 1f);
        }

        /// <summary>No sound is made; a one-shot leaves clip and isPlaying alone, as in Unity, and is kept as the last one.</summary>
        public void PlayOneShot(AudioClip _clip, float _volumeScale)
        {
            lastOneShot = _clip;
        }

        /// <summary>The clip of the last PlayOneShot, for the host's screen.</summary>
        public AudioClip GetLastOneShot()
        {
            return lastOneShot;
        }

        private void OnEnable()
        {
            if (playOnAwakeValue && clipValue != null)
            {
                Play();
            }
        }

        private void OnDisable()
        {
            playing = false;
        }
    }
}

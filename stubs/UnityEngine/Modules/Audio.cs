// Stand-in for the Unity engine (UnityEngine): AudioSource, AudioClip and AudioListener; they keep their settings and play state on the game clock, and make no sound.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip() { name = string.Empty; }

        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip c = new AudioClip();
            c.name = name;
            c.samples = lengthSamples;
            c.channels = channels;
            c.frequency = frequency;
            return c;
        }
    }

    public class AudioSource : Behaviour
    {
        [System.NonSerialized] private bool m_Playing;
        [System.NonSerialized] private float m_StartTime;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }

        // True from Play until Stop, or until a clip that does not loop has run its length (at its pitch) on the game clock.
        public bool isPlaying
        {
            get
            {
                if (!m_Playing || clip == null) return false;
                if (loop) return true;
                float rate = System.Math.Abs(pitch);
                return rate == 0f || (Time.time - m_StartTime) * rate <= clip.length;
            }
        }

        public void Play()
        {
            if (clip == null) return;
            m_Playing = true;
            m_StartTime = Time.time;
        }
        public void Stop() { m_Playing = false; }
        public void Pause() { m_Playing = false; }
        // A one-shot mixes over whatever plays and changes nothing here.
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public static class AudioListener
    {
        public static bool pause { get; set; }
        public static float volume { get; set; } = 1f;
    }
}

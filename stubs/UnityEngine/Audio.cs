// Stand-in for the game engine's audio types (UnityEngine.AudioClip, AudioSource): only the members
// the game calls. There is no device: a clip only has a length, and playing it lasts that much Time.time.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public delegate void PCMReaderCallback(float[] data);
        public delegate void PCMSetPositionCallback(int position);

        float m_fLength;

        public float length { get => m_fLength; set => m_fLength = value; }
    }

    public class AudioSource : Behaviour
    {
        AudioClip m_clip;
        bool m_bLoop;
        float m_fVolume = 1f;
        bool m_bStartedByPlay;
        float m_fEndTime = float.NegativeInfinity;

        public AudioClip clip { get => m_clip; set => m_clip = value; }
        public bool loop { get => m_bLoop; set => m_bLoop = value; }
        public float volume { get => m_fVolume; set => m_fVolume = value; }

        // A clip started by Play keeps playing while loop is set.
        public bool isPlaying => (m_bStartedByPlay && m_bLoop) || Time.time < m_fEndTime;

        public void Play()
        {
            m_bStartedByPlay = true;
            m_fEndTime = Time.time + (m_clip != null ? m_clip.length : 0f);
        }

        // Overlaps what is already playing; the source plays until the later end.
        public void PlayOneShot(AudioClip a_clip)
        {
            bool bWasPlaying = isPlaying;
            float fEnd = Time.time + (a_clip != null ? a_clip.length : 0f);
            if (!bWasPlaying || fEnd > m_fEndTime)
            {
                m_fEndTime = fEnd;
            }
            m_bStartedByPlay = bWasPlaying && m_bStartedByPlay;
        }

        public void Stop()
        {
            m_bStartedByPlay = false;
            m_fEndTime = float.NegativeInfinity;
        }
    }
}

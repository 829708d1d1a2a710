// Stand-in for Unity's AudioClip and AudioSource: play state kept, one-shot sounds logged to a list and to Debug.Log.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        int m_Samples, m_Channels, m_Frequency;

        public int samples { get { return m_Samples; } }
        public int channels { get { return m_Channels; } }
        public int frequency { get { return m_Frequency; } }
        public float length { get { return m_Frequency > 0 ? (float)m_Samples / m_Frequency : 0f; } }

        // Also the way to make a placeholder clip: AudioClip.Create("intro", 44100, 1, 44100, false) lasts one second.
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, m_Samples = lengthSamples, m_Channels = channels, m_Frequency = frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        // Every sound played by PlayClipAtPoint or PlayOneShot (the source's position), oldest first.
        public static readonly List<(AudioClip clip, Vector3 position, float volume)> ClipsPlayedAtPoint = new List<(AudioClip, Vector3, float)>();

        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool playOnAwake = true;
        [EngineLink] bool m_Playing, m_Paused;

        // True from Play (with a clip) until Stop; clip length is not simulated.
        public bool isPlaying { get { return m_Playing && !m_Paused; } }

        public void Play()
        {
            m_Playing = clip != null;
            m_Paused = false;
        }

        public void Stop() { m_Playing = m_Paused = false; }
        public void Pause() { m_Paused = m_Playing; }
        public void UnPause() { m_Paused = false; }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { Record(clip, transform.position, volume * volumeScale); }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) { Record(clip, position, volume); }

        static void Record(AudioClip clip, Vector3 position, float volume)
        {
            if (clip == null)
            {
                Debug.LogError("An AudioClip was null when playing a sound");
                return;
            }
            ClipsPlayedAtPoint.Add((clip, position, volume));
            Debug.Log("sound " + clip.name + " at " + position);
        }
    }
}

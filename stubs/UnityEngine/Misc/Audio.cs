// Stand-in for Unity's AudioClip and AudioSource: play state kept, one-shot sounds logged to a list and to Debug.Log.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        // Also the way to make a placeholder clip: AudioClip.Create("intro", 44100, 1, 44100, false); only the name is kept.
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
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
        [EngineLink] bool m_Playing;

        // True from Play (with a clip) until Stop; clip length is not simulated.
        public bool isPlaying { get { return m_Playing; } }

        public void Play() { m_Playing = clip != null; }
        public void Stop() { m_Playing = false; }

        public void PlayOneShot(AudioClip clip) { Record(clip, transform.position, volume); }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { Record(clip, position, volume); }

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

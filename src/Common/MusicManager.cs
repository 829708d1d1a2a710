/*
 * Plays music from Inspector-assigned AudioSources: one introduction track and one randomly chosen
 * level track. StopMusic halts the intro and the most recently picked level track. Awake keeps a
 * static Instance pointing at the newest manager.
 */
using UnityEngine;

namespace Common
{
    public class MusicManager : MonoBehaviour
    {
        public static MusicManager Instance;
        
        public AudioSource Introduction;
        
        public AudioSource[] Levels;

        private AudioSource tempAudioSource;
        
        private void Awake () {
            

            // Destroy here removes the previous MusicManager component, not its GameObject.
            if(Instance)
            {
                Destroy(Instance);
            }
            
            Instance = this;
        }

        public void playIntroduction ()
        {
            Introduction.Play();
        }

        public void playLevel()
        {
            // The int overload of Random.Range excludes the max, so the index is 0 to Length-1;
            // with an empty array the index is 0 and the access throws.
            tempAudioSource = Levels[Random.Range(0, Levels.Length)];
            tempAudioSource.Play();
        }
        
        public void StopMusic()
        {
            if (Introduction.isPlaying)
            {
                Introduction.Stop();
            }

            // tempAudioSource stays null until playLevel has been called once.
            if (tempAudioSource != null && tempAudioSource.isPlaying)
            {
                tempAudioSource.Stop();
            }
        }
        
        // Start is called before the first frame update
        void Start()
        {
            
        }

        // Update is called once per frame
        void Update()
        {
        }
    }
}

/*
 * Serializable pairing of an AudioClip with a float volume value.
 */
using UnityEngine;

[System.Serializable]
public class MyAudioClip 
{
    public AudioClip clip;
    public  float volume; 

    public MyAudioClip (AudioClip clip, float volume) {
        this.clip = clip;
        this.volume = volume;
    }
}

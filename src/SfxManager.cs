using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the sound effects of the game by their index in the list.
/// </summary>
public class SfxManager : Singleton<SfxManager>
{
    public List<MyAudioClip> sfxList;

    public void Play3DFromSFXList(int index, Transform t)
    {
        AudioSource.PlayClipAtPoint(sfxList[index].clip, t.position, sfxList[index].volume);
    }
}

/*
 * Plays the given clip once on the referenced menu manager's audio source.
 */
using UnityEngine;

public class AnimatorFunctions : MonoBehaviour
{
    [SerializeField] private MenuManager menuButtonController;

    void PlaySound(AudioClip whichSound)
    {
        menuButtonController.audioSource.PlayOneShot(whichSound);
    }
}

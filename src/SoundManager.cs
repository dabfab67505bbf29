/*
 * Plays one of two clips through a single AudioSource, so a new sound replaces one that is still
 * playing.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip turnSound;
    public AudioClip gemSound;

    public void playTurnSound()
    {
        audioSource.clip = turnSound;
        audioSource.Play();
    }

    public void playGemSound()
    {
        audioSource.clip = gemSound;
        audioSource.Play();
    }
}

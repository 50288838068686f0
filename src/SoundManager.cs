/*
 * Plays the button click once on this object's AudioSource.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioClip buttonClip;

    public void ButtonSoundClip()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonClip);
    }
}

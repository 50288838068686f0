/*
 * Handles the Play button: fades to SelectLevel, then plays the click sound.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{
    public void PlayButtonPressed()
    {
        Initiate.Fade("SelectLevel", Color.black, 3f);
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
    }
}

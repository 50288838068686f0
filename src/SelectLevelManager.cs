/*
 * Starts a chosen level unless its LevelNLocked pref is 1: saves it as CurrentLevel, fades to
 * GunSelection and plays the click.
 */
using UnityEngine;

public class SelectLevelManager : MonoBehaviour
{
    public void LevelButtonPressed(int level)
    {
        if (PlayerPrefs.GetInt("Level" + level + "Locked") == 1)
        {
            return;
        }
        PlayerPrefs.SetInt("CurrentLevel", level);
        PlayerPrefs.Save();
        Initiate.Fade("GunSelection", Color.black, 3f);
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
    }
}

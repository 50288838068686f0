/*
 * Runs when the level-complete scene opens. It unlocks the next level, adds the coins earned
 * during the level, and shows an interstitial ad. The buttons then lead to the next level, a
 * replay or the menu.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class LevelCompleteManager : MonoBehaviour
{
    [SerializeField] private Button next;

    // Start is called before the first frame update
    void Start()
    {
        GameObject.Find("MusicManager").GetComponent<MusicManager>().resumeMusic();
        // At level 20 the Next button is disabled, but the unlock below still runs.
        if (PlayerPrefs.GetInt("CurrentLevel") == 20) {
            next.interactable = false;
        }
        int  level= PlayerPrefs.GetInt("CurrentLevel");
        // Writing 0 means unlocked: finishing level 4 clears Level5Locked.
        PlayerPrefs.SetInt("Level" + (level + 1)+"Locked",0);
        PlayerPrefs.Save();
        var coins = PlayerPrefs.GetInt("coins");
        // RewardForThisLevel holds 10 per robot killed during play, so 6 kills add 60 coins.
        coins= PlayerPrefs.GetInt("RewardForThisLevel") + coins;
        PlayerPrefs.SetInt("coins", coins);
        PlayerPrefs.Save();
        FindObjectOfType<AdsInappManager>().showInterstitialAd();
    }


   
    public void NextButtonPressed() {
        // CurrentLevel moves forward before loading, so the Loading scene starts the next level.
        // Replay skips this and reloads the same one.
        PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("CurrentLevel")+1);
        PlayerPrefs.Save();
        Initiate.Fade("Loading", Color.black, 4f);
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();

    }

    public void ReplayButtonPressed() {
        Initiate.Fade("Loading", Color.black, 4f);
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();

    }

    public void MenuButtonPressed() {
        Initiate.Fade("Menu", Color.black, 4f); 
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
    }
}

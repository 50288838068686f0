/*
 * Sets up the level-failed scene by resuming the music and showing an interstitial ad. It then
 * offers a replay through the Loading scene, a return to the menu, or the more-apps page.
 */
using UnityEngine;

public class LevelFailedManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GameObject.Find("MusicManager").GetComponent<MusicManager>().resumeMusic();
        FindObjectOfType<AdsInappManager>().showInterstitialAd();
    }

    public void ReplayButtonPressed()
    {
			// CurrentLevel is left unchanged, so Loading restarts the same level.
			Initiate.Fade("Loading", Color.black, 4f);
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();

	}

	public void MenuButtonPressed()
    {
			Initiate.Fade("Menu", Color.black, 4f);
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();

    }

    public void MoreButtonPressed()
    {
        FindObjectOfType<AdsInappManager>().showMoreApps();
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
    }

}

/*
 * Drives the weapon selection screen. The arrow buttons move an index through five weapon models,
 * and for each index the screen shows Play if the matching gunNPurchased preference is 1, or Buy
 * otherwise. The coin balance lives in the coins preference, which purchases, coin packs and
 * rewarded videos read, change and save, and which Update redraws. The index starts at 0, where
 * Start hides the left arrow and shows Play; the first-run defaults mark gun1 as owned.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GunSelection : MonoBehaviour
{
    public GameObject RightArrow, LeftArrow, SMG, Shotgun, Ak47, M4, Sniper, PreviousArrow,ShowRewardVideo,BuyBtn,PlayBtn;
    /// <summary>
    /// Zero-based weapon index. Preference keys use index + 1, so index 2 reads gun3Purchased. Only
    /// the two arrow methods change it.
    /// </summary>
    private int CounterWeapon;
    public Text coinsIndicator;

    void Start()
    {
        // Cleared to 0 on every visit to this screen; nothing else in this class reads it.
        PlayerPrefs.SetInt("RewardedVideoForWeapon", 0);
        
        PlayerPrefs.Save(); 
        LeftArrow.SetActive(false);
        PlayBtn.SetActive(true);
        BuyBtn.SetActive(false);
        ShowRewardVideo.SetActive(false);

    }
    private void Update()
    {
        // Redrawn every frame, so balance changes made through PlayerPrefs anywhere appear without
        // an explicit refresh.
        coinsIndicator.text = PlayerPrefs.GetInt("coins").ToString();
    }

    /// <summary>
    /// The popup text is filled in before DisplayPopUp so it opens with this message. The balance
    /// is then read, increased and saved: for example, 50 coins plus a 100 pack stores 150.
    /// </summary>
    public void userPurchasedCoins(int amount)
    {
        GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Success";
        GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "Purchased "+amount+" Coins";
        GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
        int coins = PlayerPrefs.GetInt("coins");
        coins += amount;
        PlayerPrefs.SetInt("coins", coins);
        PlayerPrefs.Save();
        coinsIndicator.text = ""+ PlayerPrefs.GetInt("coins"); 
    }
    /// <summary>
    /// Marks all five guns as owned in one save. It does not touch the Play and Buy buttons, which
    /// change on the next arrow press.
    /// </summary>
    public void unlockAllGuns()
    {
        PlayerPrefs.SetInt("gun1Purchased", 1);
        PlayerPrefs.SetInt("gun2Purchased", 1);
        PlayerPrefs.SetInt("gun3Purchased", 1);
        PlayerPrefs.SetInt("gun4Purchased", 1);
        PlayerPrefs.SetInt("gun5Purchased", 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Read, add and save helper used by the video reward; it leaves the label to the caller.
    /// </summary>
    void addToCoins(int amount)
    {
        int coins = PlayerPrefs.GetInt("coins");
        coins += amount;
        PlayerPrefs.SetInt("coins", coins);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// A finished video always pays a fixed 20 coins. The label is set at once rather than waiting
    /// for Update.
    /// </summary>
    public void userCompletedChartboostVideo()
    {
        GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Success";
        GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "Congratulation! You've earned 20 free Coins";
        GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
        addToCoins(20);
        coinsIndicator.text = "" + PlayerPrefs.GetInt("coins");
    }
    public void SelectWeaponRightArrowPressed()
    {
        // The index changes first so that WeaponArrowHandler redraws the screen for the new
        // weapon.
        CounterWeapon++;
        WeaponArrowHandler();
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
    }

    public void BackButton()
    {
        Initiate.Fade("SelectLevel", Color.black, 3f);
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
    }
    public void NextButton()
    {
        Initiate.Fade("Loading", Color.black, 3f);
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
    }

    public void SelectWeaponLeftArrowPressed()
    {
        // The mirror of the right arrow: step back one index, then redraw.
        CounterWeapon--;
        WeaponArrowHandler();
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
    }

    /// <summary>
    /// Every weapon costs a flat 100 coins. With 120 coins, buying at index 3 sets gun4Purchased to
    /// 1 and leaves 20. The flag and the new balance go into the same save, and then Play replaces
    /// Buy.
    /// </summary>
    public void BuyButtonPressed()
    {
        if (PlayerPrefs.GetInt("coins") >= 100)
        {
            PlayerPrefs.SetInt("gun" + (CounterWeapon + 1) + "Purchased", 1);
            int coins = PlayerPrefs.GetInt("coins");
            coins -= 100;
            PlayerPrefs.SetInt("coins", coins);
            PlayerPrefs.Save();
            PlayBtn.SetActive(true);
            BuyBtn.SetActive(false);
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Success";
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "Weapon Unlocked!";
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
            GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
        }

        else
        {
            // The balance is below 100, so nothing is stored and only the failure popup appears.
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Un Success";
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "Weapon Locked! Because Of In sufficient Coins";
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
        }
    }

    /// <summary>
    /// Redraws the screen for the current index in two steps. First it picks Play or Buy from the
    /// ownership flag, then it shows a single model and the arrows. Index 0 hides the left arrow
    /// and index 4 hides the right, so at either end only the arrow leading back inward is shown.
    /// Index 1 shows the Ak47 model and index 2 the Shotgun model.
    /// </summary>
    private void WeaponArrowHandler()
    {
			if (PlayerPrefs.GetInt("gun" + (CounterWeapon + 1) + "Purchased") == 1)
			{
            PlayBtn.SetActive(true);
            BuyBtn.SetActive(false);
			}

			else
			{
				PlayBtn.SetActive(false);
           BuyBtn.SetActive(true);
			}

        if (CounterWeapon == 0)
        {
            LeftArrow.SetActive(false);
            RightArrow.SetActive(true);
            SMG.SetActive(true);
            Shotgun.SetActive(false);
            Ak47.SetActive(false);
            M4.SetActive(false);
            Sniper.SetActive(false);
        }
        else if (CounterWeapon == 1)
        {
            LeftArrow.SetActive(true);
            RightArrow.SetActive(true);
            SMG.SetActive(false);
            Shotgun.SetActive(false);
            Ak47.SetActive(true);
            M4.SetActive(false);
            Sniper.SetActive(false);
        }
        else if (CounterWeapon == 2)
        {
            LeftArrow.SetActive(true);
            RightArrow.SetActive(true);
            SMG.SetActive(false);
            Shotgun.SetActive(true);
            Ak47.SetActive(false);
            M4.SetActive(false);
            Sniper.SetActive(false);
        }
        else if (CounterWeapon == 3)
        {
            LeftArrow.SetActive(true);
            RightArrow.SetActive(true);
            SMG.SetActive(false);
            Shotgun.SetActive(false);
            Ak47.SetActive(false);
            M4.SetActive(true);
            Sniper.SetActive(false);
        }
        else if (CounterWeapon == 4)
        {
            LeftArrow.SetActive(true);
            RightArrow.SetActive(false);
            SMG.SetActive(false);
            Shotgun.SetActive(false);
            Ak47.SetActive(false);
            M4.SetActive(false);
            Sniper.SetActive(true);
        }
    }


}

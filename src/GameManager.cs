using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Controls the main game scene. It reads CurrentLevel, turns on that level, moves the player to
/// its spawn point, counts kills and fades to the result scenes.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance = null;

    [SerializeField] private GameObject[] FPSController;
    [SerializeField] private GameObject EasyTouchBundle;
    [SerializeField] private GameObject CutScene;
    [SerializeField] private GameObject Prisoners;	                   //A collection of Prisoner.
    [SerializeField] private GameObject[] Levels;

    public GameObject PauseButton, PauseContainer;
    public int LevelSelected;
    public GameObject Player;
    int EnemyToKill;
    int EnemyKilled;
    [SerializeField] private Text KillCounterText;
	public Text AmmoText, healthText;
	public Image healthImage;
	bool isChanceGiven;
    public Material sky1;
    public Material sky2;
    public GameObject door;

     void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        // The reward is reset at the start of every level. Each kill adds 10 and
        // LevelCompleteManager adds the total to coins, so 5 kills pay 50.
        PlayerPrefs.SetInt("RewardForThisLevel", 0);
        
        PlayerPrefs.Save();
        GameObject.Find("MusicManager").GetComponent<MusicManager>().pauseMusic();
        // Levels are numbered from 1, so level 1 uses child 0 and Levels[0] in LevelWork.
        LevelSelected = PlayerPrefs.GetInt("CurrentLevel");
		// Only level 1 plays the cutscene, and LevelWork starts after it.
		if(LevelSelected == 1){

			CutScene.SetActive(true);
			StartCoroutine (AfterCutscene ());
			isChanceGiven = false;

		} else {

	    StartCoroutine (LevelWork());
		isChanceGiven = false;

			door.SetActive(true);
		}
        // The listed levels use sky2 and every other level uses sky1.
        if(LevelSelected ==1 || LevelSelected == 3 || LevelSelected == 6 || LevelSelected ==7 || LevelSelected == 10 || LevelSelected == 13 || LevelSelected == 16 || LevelSelected == 19)
            RenderSettings.skybox=sky2;
        else
            RenderSettings.skybox = sky1;

    }
    public void OnResumeClick()
    {
        // Time.timeScale is global and stays at 0 after a pause, so it is set back to 1 before
        // resuming.
        Time.timeScale = 1;
        PauseContainer.SetActive(false);
        GameObject.Find("MusicManager").GetComponent<MusicManager>().pauseMusic();
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
    }
    public void OnMenuClick()
    {
        // Reset before leaving, or the next scene would start frozen at timeScale 0.
        Time.timeScale = 1;
        Initiate.Fade("Menu", Color.black, 3f);
        GameObject.Find("MusicManager").GetComponent<MusicManager>().resumeMusic();
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();

    }
    public void OnReplayClick()
    {
        Time.timeScale = 1;
        Initiate.Fade("Loading", Color.black, 3f);
        GameObject.Find("MusicManager").GetComponent<MusicManager>().resumeMusic();
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();

    }
    public void OnPausePressed()
    {
        
        // A timeScale of 0 freezes physics and WaitForSeconds coroutines. Music is resumed while
        // paused because Start pauses it during play.
        Time.timeScale = 0;
        PauseContainer.SetActive(true);
        GameObject.Find("MusicManager").GetComponent<MusicManager>().resumeMusic();
        FindObjectOfType<AdsInappManager>().showInterstitialAd();
    }

	IEnumerator AfterCutscene(){
		// A fixed wait: the cutscene is hidden after 38 seconds whatever its actual length.
		yield return new WaitForSeconds (38f);
		CutScene.SetActive (false);
		StartCoroutine (LevelWork ());
	}

	void Update(){
		if(healthImage.fillAmount < 0.06f && !isChanceGiven){
			isChanceGiven = true;
		}
	}

	IEnumerator LevelWork(){
		//Work For All level 
		EasyTouchBundle.SetActive (true);
		yield return new WaitForSeconds (0.5f);

        
		// The child of "Levels" is turned on by the same index that reads the Levels array, so
		// both must list the levels in the same order.
		GameObject.Find ("Levels").transform.GetChild (LevelSelected - 1).gameObject.SetActive (true);

        // Only direct children are checked, and the names must match exactly.
        foreach(Transform child in Levels[LevelSelected-1].transform) //Iterate all children with for each loop.
		{
			if (child.name == "SpawnPoint") { //If the child is the SpawnPoint object.
					Player.transform.position = child.position; //Move the player to the SpawnPoint position.
			}

			if (child.name == "Enemies") { // if the child is Enemies object.
				// This counts only the direct children of Enemies. If there is no Enemies child,
				// EnemyToKill stays 0.
				EnemyToKill = child.childCount; //Count how many Enemy the player should kill.
			}

		}

		// For example "0/8".
		KillCounterText.text = "" + EnemyKilled + "/" + EnemyToKill; //Initial killed text.

	}

	//RobotKilled is called when the player kills an Robot, it takes in the current amount of Robot killed and adds one, then checks win condition.
	public void RobotKilled()
	{
        EnemyKilled++;      //Increment the killed count by 1.   
        // The reward is saved after every kill, so it is up to date whenever LevelComplete loads.
        var reward = PlayerPrefs.GetInt("RewardForThisLevel");
        reward = reward + 10;
        PlayerPrefs.SetInt("RewardForThisLevel", reward);
        PlayerPrefs.Save();
        KillCounterText.text = "" + EnemyKilled + "/" + EnemyToKill;    //Update killed text.

		CheckIfGameWon();   //Check to see if the player won the game by killing all of the Enemy.
	}

	private void CheckIfGameWon()
	{
		// The equality test starts WinGame once, on the kill that reaches the total.
		if (EnemyKilled == EnemyToKill) { //If the amount of killed enemy equals enemies to kill.
			StartCoroutine (WinGame()); //Win the game.
		}
	}

	public IEnumerator WinGame()
	{
        // The game waits 3 seconds before the fade to LevelComplete.
        yield return new WaitForSeconds(3.0f);                //Wait 3 seconds.
        Initiate.Fade("LevelComplete", Color.black, 3f);
    }

    /// <summary>
    /// Callers must run this through StartCoroutine, or nothing happens.
    /// </summary>
    public IEnumerator LoseGame()
	{
		yield return new WaitForSeconds (0.5f);
        Initiate.Fade("LevelFailed", Color.black, 3f);
	}
}

using UnityEngine;

/// <summary>
/// This object persists across scenes. The first instance is kept and later copies are destroyed in
/// Awake.
/// </summary>
public class GlobalGameObject : MonoBehaviour
{
    //Declare a static instance of type GlobalGameObject (Singleton)
    static GlobalGameObject instance = null;
    //Awake is called when the script instance is being loaded.
    void Awake()
    {
        // If an instance value is already assigned...
        if (instance)
        {
            // Destroy this instance!!!
            DestroyImmediate(this.gameObject);
        }
        else   // If instance is null (no value has been set)...
        {
            // This tells our application not to destroy the game object when loading another scene.
            DontDestroyOnLoad(this.gameObject);

            // Set the instance value to this object.
            instance = this;
        }
    }

    void Start()
    {
        // First-run defaults, guarded by this key. Renaming the key runs them again and overwrites
        // unlocked levels, coins and guns.
        if (!PlayerPrefs.HasKey("settingsDone0005"))
        {
            PlayerPrefs.SetInt("settingsDone0005", 24179);
            // 0 means unlocked and 1 means locked, so only level 1 starts open.
            PlayerPrefs.SetInt("Level1Locked", 0);
            PlayerPrefs.SetInt("Level2Locked", 1);
            PlayerPrefs.SetInt("Level3Locked", 1);
            PlayerPrefs.SetInt("Level4Locked", 1);
            PlayerPrefs.SetInt("Level5Locked", 1);
            PlayerPrefs.SetInt("Level6Locked", 1);
            PlayerPrefs.SetInt("Level7Locked", 1);
            PlayerPrefs.SetInt("Level8Locked", 1);
            PlayerPrefs.SetInt("Level9Locked", 1);
            PlayerPrefs.SetInt("Level10Locked", 1);
            PlayerPrefs.SetInt("Level11Locked", 1);
            PlayerPrefs.SetInt("Level12Locked", 1);
            PlayerPrefs.SetInt("Level13Locked", 1);
            PlayerPrefs.SetInt("Level14Locked", 1);
            PlayerPrefs.SetInt("Level15Locked", 1);
            PlayerPrefs.SetInt("Level16Locked", 1);
            PlayerPrefs.SetInt("Level17Locked", 1);
            PlayerPrefs.SetInt("Level18Locked", 1);
            PlayerPrefs.SetInt("Level19Locked", 1);
            PlayerPrefs.SetInt("Level20Locked", 1);

            // The player starts with 50 coins and only gun 1 owned. gun1 to gun5 match
            // CounterWeapon 0 to 4 in GunSelection.
            PlayerPrefs.SetInt("coins", 50);
            PlayerPrefs.SetInt("gun1Purchased", 1);
            PlayerPrefs.SetInt("gun2Purchased", 0);
            PlayerPrefs.SetInt("gun3Purchased", 0);
            PlayerPrefs.SetInt("gun4Purchased", 0);
            PlayerPrefs.SetInt("gun5Purchased", 0);
            PlayerPrefs.SetInt("gun1bullets", 60);
            PlayerPrefs.SetInt("gun2bullets", 30); 
            PlayerPrefs.SetInt("gun3bullets", 60);
            PlayerPrefs.SetInt("gun4bullets", 60);
            PlayerPrefs.SetInt("gun5bullets", 30);
            PlayerPrefs.Save();
        }
        // This repeats the Awake call for the kept instance. A copy destroyed in Awake never
        // reaches Start.
        DontDestroyOnLoad(this.gameObject);
    }

    void OnDestroy()
    {
        // Only the kept instance clears the static, so destroying a copy does not drop the
        // reference.
        if (instance == this)
        {
            instance = null;
        }
    }
}

// Stands in for the scene files, which are not written: builds each scene's objects in code, named and wired as the
// scripts look them up. Private [SerializeField] fields are set by reflection, as a scene load does, and each button
// calls through Button.onClick the method that the scene wires it to.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Each builder runs inside Engine.Load after the roots that are not kept are destroyed; it
    /// only creates objects, and their Awake and Start run in the frames that follow.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes["LoadingMenu"] = () =>
        {
            // The three managers are children of this root, so destroying the root with
            // Engine.Destroy takes them with it.
            Transform global = Add<GlobalGameObject>("GlobalGameObject").transform;
            AudioSource music = Add<AudioSource>("MusicManager", global);
            music.gameObject.AddComponent<MusicManager>();
            // The clip is set before Play, which prints clip.name and would fail on a missing
            // clip.
            music.clip = new AudioClip { name = "MenuMusic" };
            music.Play();
            AudioSource sound = Add<AudioSource>("SoundManager", global);
            // SoundManager.ButtonSoundClip plays this clip, and the menu scripts find its object
            // by the name SoundManager.
            sound.gameObject.AddComponent<SoundManager>().buttonClip = new AudioClip { name = "ButtonClick" };
            Add<AdsInappManager>("AdsInappManager", global);
            Add<LoadingMenuManager>("LoadingMenuManager");
        };
        Engine.Scenes["Menu"] = () => Button("Play", Add<MenuManager>("MenuManager").PlayButtonPressed);
        Engine.Scenes["SelectLevel"] = () =>
        {
            SelectLevelManager manager = Add<SelectLevelManager>("SelectLevelManager");
            // Gives Level1 to Level20; each lambda captures that pass's level, so Level7 calls
            // LevelButtonPressed(7).
            foreach (int level in Enumerable.Range(1, 20))
            {
                Button("Level" + level, () => manager.LevelButtonPressed(level));
            }
        };
        Engine.Scenes["GunSelection"] = () =>
        {
            GunSelection shop = Add<GunSelection>("GunSelection");
            // The shop keeps the buttons' objects, not the buttons, so it can show and hide them.
            shop.RightArrow = Button("RightArrow", shop.SelectWeaponRightArrowPressed).gameObject;
            shop.LeftArrow = Button("LeftArrow", shop.SelectWeaponLeftArrowPressed).gameObject;
            shop.PlayBtn = Button("Play", shop.NextButton).gameObject;
            shop.BuyBtn = Button("Buy", shop.BuyButtonPressed).gameObject;
            Button("Back", shop.BackButton);
            shop.coinsIndicator = Add<Text>("Coins");
            shop.SMG = Object("SMG");
            // Only SMG starts shown, the gun on the shop's first page; the other four start
            // hidden.
            shop.Ak47 = Object("Ak47", null, false);
            shop.Shotgun = Object("Shotgun", null, false);
            shop.M4 = Object("M4", null, false);
            shop.Sniper = Object("Sniper", null, false);
            shop.ShowRewardVideo = Object("ShowRewardVideo");
            PopUpManager popUp = Add<PopUpManager>("PopupCanvas");
            // The panel starts hidden under PopupCanvas; Heading, Message and Ok are its children,
            // so while it is hidden they are inactive in the hierarchy and Find does not see them.
            popUp.popUpPanel = Object("PopUp", popUp.transform, false);
            popUp.popUpHeadingText = Add<Text>("Heading", popUp.popUpPanel.transform);
            popUp.popUpMessageText = Add<Text>("Message", popUp.popUpPanel.transform);
            // Ok hides the panel directly, with no manager method between.
            Button("Ok", () => popUp.popUpPanel.SetActive(false), popUp.popUpPanel.transform);
        };
        Engine.Scenes["Loading"] = () => Add<LoadingGame>("LoadingGame");
        Engine.Scenes["MainGame"] = () =>
        {
            GameManager game = Add<GameManager>("GameManager");
            Transform levels = Object("Levels").transform;
            // Twenty hidden LevelN objects under Levels go into the private Levels array in order,
            // index 0 holding Level1.
            Set(game, "Levels", Enumerable.Range(1, 20).Select(level =>
            {
                GameObject created = Object("Level" + level, levels, false);
                // Each spawn point differs: level 3 gives (30, 0, 3).
                Object("SpawnPoint", created.transform).transform.position = new Vector3(level * 10, 0, level);
                Transform enemies = Object("Enemies", created.transform).transform;
                // The robot count is 2 + level % 3: level 1 has 3, level 2 has 4, level 3 has 2,
                // and so on in that cycle.
                for (int robot = 0; robot < 2 + level % 3; robot++)
                {
                    // Robots are children of Enemies, so its childCount is the level's robot
                    // count.
                    Object("Robot", enemies);
                }
                return created;
            }).ToArray());
            Set(game, "EasyTouchBundle", Object("EasyTouchBundle", null, false));
            Set(game, "CutScene", Object("CutScene", null, false));
            Set(game, "KillCounterText", Add<Text>("KillCounterText"));
            game.door = Object("door", null, false);
            // Program.Execute finds this object by the name Player and passes its Collider to the
            // triggers.
            game.Player = Add<Collider>("Player").gameObject;
            game.Player.tag = "Player";
            game.healthImage = Add<Image>("healthImage");
            game.sky1 = new Material { name = "sky1" };
            game.sky2 = new Material { name = "sky2" };
            game.PauseButton = Button("Pause", game.OnPausePressed).gameObject;
            game.PauseContainer = Object("PauseContainer", null, false);
            // Resume, Menu and Replay sit under the hidden PauseContainer, so they cannot be
            // clicked until pausing shows it.
            Button("Resume", game.OnResumeClick, game.PauseContainer.transform);
            Button("Menu", game.OnMenuClick, game.PauseContainer.transform);
            Button("Replay", game.OnReplayClick, game.PauseContainer.transform);
            // Each gate trigger's private Door field gets its own door object.
            Gate<gatetrig>("gatetrig", "Door", "door");
            Gate<gatetrig1>("gatetrig1", "Door2", "door2");
        };
        Engine.Scenes["LevelComplete"] = () =>
        {
            LevelCompleteManager manager = Add<LevelCompleteManager>("LevelCompleteManager");
            // The Next button is both wired to NextButtonPressed and stored in the private field
            // next.
            Set(manager, "next", Button("Next", manager.NextButtonPressed));
            Button("Replay", manager.ReplayButtonPressed);
            Button("Menu", manager.MenuButtonPressed);
        };
        Engine.Scenes["LevelFailed"] = () =>
        {
            LevelFailedManager manager = Add<LevelFailedManager>("LevelFailedManager");
            Button("Replay", manager.ReplayButtonPressed);
            Button("Menu", manager.MenuButtonPressed);
            Button("More", manager.MoreButtonPressed);
        };
    }

    /// <summary>
    /// The parent is set before activity, and an inactive parent hides the child even when the
    /// child itself is active.
    /// </summary>
    static GameObject Object(string name, Transform parent = null, bool active = true)
    {
        GameObject created = new GameObject(name);
        created.transform.parent = parent;
        created.SetActive(active);
        return created;
    }

    /// <summary>
    /// One new object per call, carrying the single component asked for besides its Transform.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        return Object(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// Returns the button so the caller can store it or its object.
    /// </summary>
    static Button Button(string name, Action pressed, Transform parent = null)
    {
        Button button = Add<Button>(name, parent);
        button.onClick.AddListener(pressed);
        return button;
    }

    // A gate trigger whose Door holds a one second clip.
    static void Gate<T>(string name, string door, string clip) where T : Component, new()
    {
        GameObject doorObject = Object(door);
        // The first clip added becomes the one Animation.Play plays.
        doorObject.AddComponent<Animation>().AddClip(new AnimationClip { length = 1 }, clip);
        Set(Add<T>(name), "Door", doorObject);
    }

    /// <summary>
    /// Reaches private fields as well; the name must match exactly, or GetField gives null and
    /// SetValue throws NullReferenceException.
    /// </summary>
    static void Set(object target, string field, object value) => target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
}

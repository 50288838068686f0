// Plays the host's part: loads the first scene, then turns each command read from standard input into taps and frames.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Fills the scene table before the first load, since Engine.Load calls the builder
        // registered under the pending name.
        Scenes.Register();
        SceneManager.LoadScene("LoadingMenu");
        // LoadScene only records the name; these 0.1 s, rounded to 3 frames at 30 per second,
        // perform the load and run the first Awake, Start and Update.
        Engine.Run(0.1f);
        string line;
        // Stops at end of input, when ReadLine gives null.
        while ((line = Console.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    // Echoes the command, carries it out, then runs a few frames.
    public static void Execute(string line)
    {
        Console.WriteLine("> " + line);
        // Splits at the first space only, so the rest of the line, spaces included, stays one
        // name.
        string[] words = line.Trim().Split(' ', 2);
        string name = words.Length > 1 ? words[1] : "";
        GameObject target = GameObject.Find(name);
        Button button = target ? target.GetComponent<Button>() : null;
        Collider player = GameObject.Find("Player")?.GetComponent<Collider>();
        GameManager game = GameManager.Instance;
        // Guarded cases come first; a command whose guard fails falls to the unguarded case of the
        // same word below, which says why nothing happened.
        switch (words[0])
        {
            // A wait whose argument is not a number has no other case and reaches the usage line;
            // a valid wait returns without the extra 0.1 s.
            case "wait" when float.TryParse(name, out float seconds):
                Engine.Run(seconds);
                return;
            case "click" when button && button.interactable:
                button.onClick.Invoke();
                break;
            case "enter" when target && player:
                // The Player's Collider goes in as the argument, so the trigger script can tell
                // who entered.
                target.SendMessage("OnTriggerEnter", player);
                break;
            case "exit" when target && player:
                target.SendMessage("OnTriggerExit", player);
                break;
            case "kill" when game:
                game.RobotKilled();
                break;
            case "die" when game:
                game.StartCoroutine(game.LoseGame());
                break;
            case "click":
                Console.WriteLine(name + " is not an active, interactable button here: nothing happens");
                break;
            case "enter":
            case "exit":
            case "kill":
            case "die":
                Console.WriteLine("Only in the main game, with a trigger of that name: nothing happens");
                break;
            case "show":
                // A missing skybox prints as nothing after "skybox".
                Console.WriteLine("Scene " + Engine.Scene + ", skybox " + RenderSettings.skybox?.name + ", timeScale " + Time.timeScale);
                foreach (GameObject shown in Engine.Objects.Where(g => g.activeInHierarchy))
                {
                    Text text = shown.GetComponent<Text>();
                    Button shownButton = shown.GetComponent<Button>();
                    Console.WriteLine("  " + shown.name + (text ? ": " + text.text : "") + (shownButton && !shownButton.interactable ? " (not interactable)" : "") + (shown.tag == "Player" ? " at " + shown.transform.position : ""));
                }
                break;
            default:
                Console.WriteLine("Commands: wait S, click NAME, enter NAME, exit NAME, kill, die, show");
                return;
        }
        // Three more frames, so a scene load asked for by the command takes effect before the next
        // line is read.
        Engine.Run(0.1f);
    }
}

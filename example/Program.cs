// The start: the engine's part. It registers the two scenes, starts in the level and turns each typed
// command into the engine's calls, printing what the player sees and hears.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    public static void Start()
    {
        Host.Register("level", Scenes.Level);
        Host.Register("menu", Scenes.Menu);
        Host.Log.Clear();
        Time.timeScale = 1;
        Command("load level");
    }

    /// <summary>
    /// use NAME, enter NAME, leave NAME, click NAME, wait SECONDS or load SCENE; all but wait take
    /// one frame.
    /// </summary>
    public static void Command(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : "";
        GameObject target = GameObject.Find(arg);
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if ((target == null || player == null && words[0] != "click") && "use enter leave click".Contains(words[0]))
        {
            Console.WriteLine($"there is no {arg} here");
            return;
        }
        switch (words[0])
        {
            case "use":
                player.GetComponent<vp_FPInput>().Use(target);
                break;
            case "enter":
            case "leave":
                Host.Trigger(player, target, words[0] == "enter");
                break;
            case "click":
                target.GetComponent<Button>().onClick.Invoke();
                break;
            case "wait":
                Host.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                return;
            case "load":
                SceneManager.LoadScene(arg);
                // The level starts with the player in the hide room.
                if (arg == "level") Host.Trigger(GameObject.Find("Player"), GameObject.Find("Room"), true);
                break;
            default:
                Console.WriteLine("commands: use NAME, enter NAME, leave NAME, click NAME, wait SECONDS, load SCENE");
                return;
        }
        Host.Run(0);
    }
}

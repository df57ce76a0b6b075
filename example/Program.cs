using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// The start: does Unity's part on the engine stand-in and plays as a person would, from the home
/// menu through the garage and the mode picker to a drive, printing what the screen shows.
/// Usage: MODE(challenge|free) LEVEL(1-20) BUS(1-6) SECONDS [finish|crash|fall|passenger|worker|civilian]
/// </summary>
static class Program
{
    const float FrameTime = 0.2f;
    static readonly Dictionary<Object, string> shown = new Dictionary<Object, string>();
    static readonly Dictionary<Animator, int> triggersShown = new Dictionary<Animator, int>();
    static string scene = "";
    static int frames;

    static int Main(string[] args)
    {
        string[] ends = { "finish", "crash", "fall", "passenger", "worker", "civilian" };
        bool challenge = args.Length > 0 && args[0] == "challenge";
        if (args.Length < 4 || args.Length > 5 || !(challenge || args[0] == "free")
            || !int.TryParse(args[1], out int levelNo) || levelNo < 1 || levelNo > 20
            || !int.TryParse(args[2], out int bus) || bus < 1 || bus > 6
            || !int.TryParse(args[3], out int seconds) || seconds < 1
            || (args.Length == 5 && !ends.Contains(args[4])))
        {
            Console.Error.WriteLine("usage: MODE(challenge|free) LEVEL(1-20) BUS(1-6) SECONDS(1 or more) [" + string.Join("|", ends) + "]");
            return 2;
        }
        PlayerPrefs.Load("PlayerPrefs.txt");
        Scenes.Register();
        try
        {
            return Play(challenge, levelNo, bus, seconds, args.Length == 5 ? args[4] : "finish");
        }
        finally
        {
            PlayerPrefs.Save();
            Console.WriteLine("COIN: " + PlayerPrefs.GetInt("COIN"));
            Console.WriteLine("MISSION: " + PlayerPrefs.GetInt("MISSION"));
            Console.WriteLine("LEVEL" + levelNo + "STAR: " + PlayerPrefs.GetInt("LEVEL" + levelNo + "STAR"));
        }
    }

    static int Play(bool challenge, int levelNo, int bus, int seconds, string end)
    {
        Open("MainMenu", () => SceneManager.LoadScene("MainMenu"));
        Open("GarageScene", () => UiControllerScript._instance.PLAY());
        // The garage screen stores the chosen bus and opens the mode picker.
        Open("modeScene", () => { PlayerPrefs.SetInt("SELECTED_BUS", bus); SceneManager.LoadScene("modeScene"); });
        if (!challenge)
        {
            Open("freemode", () => Object.FindObjectOfType<modeScript>().FreeMode());
        }
        else
        {
            Open("missionScene", () => Object.FindObjectOfType<modeScript>().ChallangeMode());
            level.levelScript.SelectLevel(levelNo);
            Run(1);
            if (scene != "gameplay")
            {
                Console.Error.WriteLine("Level " + levelNo + " is locked: finish level " + (PlayerPrefs.GetInt("MISSION") + 1) + " first.");
                return 1;
            }
        }

        var lm = LevelManager._levelManagerInstance;
        var car = Object.FindObjectOfType<RCC_CarControllerV3>();
        Drive(car, 40);
        // On the way the bus passes the road worker's trigger.
        Object.FindObjectOfType<walkworker>().gameObject.SendMessage("OnTriggerEnter", GameObject.FindGameObjectWithTag("autocol").GetComponent<Collider>());
        Run(seconds / 2f);

        // It halts with three wheels in the bus stop; the passengers walk in and sit.
        Drive(car, 0);
        lm.wheelcount = 3;
        Run(7);
        var seat = GameObject.FindGameObjectWithTag("stopforSeat").GetComponent<Collider>();
        foreach (var passenger in Object.FindObjectsOfType<PassengersScript>()) passenger.gameObject.SendMessage("OnTriggerEnter", seat);
        lm.wheelcount = 0;
        Drive(car, 40);
        Run(seconds / 2f);

        Drive(car, 0);
        End(lm, challenge, end);
        Run(3);
        if (lm.FailBox.activeSelf)
        {
            Press("Continue");
            Run(1);
            End(lm, challenge, "finish");
            Run(3);
        }
        if (lm.CompleteBox.activeSelf)
        {
            Press("Claim");
            Run(1);
        }
        return 0;
    }

    // Sets what the game's triggers would for the way the drive ends.
    static void End(LevelManager lm, bool challenge, string end)
    {
        if (end == "finish" && challenge) lm.FinishPointwheelCount = 4;
        else if (end == "crash") lm.helthbar.fillAmount = 0;
        else if (end == "fall") lm._DownFall = true;
        else if (end == "passenger") lm.passengerKilled = true;
        else if (end == "worker") lm.workerKilled = true;
        else if (end == "civilian") lm.civiliankilled = true;
    }

    static void Drive(RCC_CarControllerV3 car, float speed)
    {
        car.speed = speed;
        car.mySpeed = speed;
    }

    static void Press(string button)
    {
        Object.FindObjectsOfType<UnityAdsExample>().First(ad => ad.gameObject.name == button).ShowRewardedAd();
    }

    // Does what a person does, then runs frames until the scene they open is loaded.
    static void Open(string sceneName, Action act)
    {
        act();
        for (int i = 0; i < 50 && scene != sceneName; i++) Run(FrameTime);
        if (scene != sceneName) throw new InvalidOperationException(sceneName + " did not load");
    }

    static void Run(float time)
    {
        for (float t = 0; t < time - 1e-3f; t += FrameTime)
        {
            Engine.Frame(FrameTime);
            frames++;
            Show();
        }
    }

    // Prints, as "Name: text", what changed on the screen: the scene, the labels, the stars, the
    // animation triggers, and the worker's and passengers' positions once a second.
    static void Show()
    {
        if (SceneManager.GetActiveScene().name != scene)
        {
            scene = SceneManager.GetActiveScene().name;
            Console.WriteLine("Scene: " + scene);
        }
        foreach (var label in Object.FindObjectsOfType<UILabel>()) Print(label, label.gameObject.name, label.text);
        foreach (var box in Object.FindObjectsOfType<completeScript>())
            foreach (var star in box.stars.Where(s => s.activeSelf)) Print(star, star.name, "shown");
        foreach (var animator in Object.FindObjectsOfType<Animator>())
        {
            triggersShown.TryGetValue(animator, out int count);
            foreach (var trigger in animator.triggers.Skip(count)) Console.WriteLine(animator.gameObject.name + ": " + trigger);
            triggersShown[animator] = animator.triggers.Count;
        }
        if (frames % 5 != 0) return;
        var walkers = Object.FindObjectsOfType<PassengersScript>().Select(p => p.gameObject).Concat(Object.FindObjectsOfType<walkworker>().Select(w => w.worker));
        foreach (var walker in walkers) Print(walker, walker.name, walker.transform.position.ToString());
    }

    static void Print(Object key, string name, string text)
    {
        shown.TryGetValue(key, out string last);
        if (text == (last ?? "")) return;
        shown[key] = text;
        Console.WriteLine(name + ": " + text);
    }
}

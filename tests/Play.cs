using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

// The engine's state is static, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a test from cleared PlayerPrefs and a fresh scene, reached from the home menu as the game
/// reaches it, and runs its frames.
/// </summary>
static class Play
{
    public static void Open(string scene, Action prefs = null)
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Advertisement.ready = true;
        Advertisement.result = ShowResult.Finished;
        prefs?.Invoke();
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        Engine.Frame(0.2f);
        if (scene == "MainMenu") return;
        SceneManager.LoadScene(scene);
        Engine.Frame(0.2f);
    }

    // Taps the level on the mission screen, with the levels before it cleared.
    public static LevelManager Challenge(int levelNo, int bus, Action prefs = null)
    {
        Open("missionScene", () =>
        {
            PlayerPrefs.SetString("MODE", "Challange");
            PlayerPrefs.SetInt("SELECTED_BUS", bus);
            PlayerPrefs.SetInt("MISSION", levelNo - 1);
            prefs?.Invoke();
        });
        level.levelScript.SelectLevel(levelNo);
        Engine.Frame(0.2f);
        return LevelManager._levelManagerInstance;
    }

    // Halts with three wheels on the end point.
    public static void Finish(LevelManager lm)
    {
        lm.playerscript.speed = 0;
        lm.FinishPointwheelCount = 3;
        Engine.Frame(0.2f);
    }

    public static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / 0.2f); i++) Engine.Frame(0.2f);
    }

    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    public static UnityAdsExample Button(string name) => Array.Find(UnityEngine.Object.FindObjectsOfType<UnityAdsExample>(), ad => ad.gameObject.name == name);

    public static string Printed(Action act)
    {
        var console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try { act(); } finally { Console.SetOut(console); }
        return printed.ToString();
    }

    public static bool Near(Vector3 a, Vector3 b) => Vector3.Distance(a, b) < 0.01f;
}

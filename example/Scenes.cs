using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game's scenes as Unity would load them: the real scripts on their objects, with their
/// Inspector fields set the way the scenes set them. "GarageScene" and "SHOP" hold no script of
/// this code and load empty. The tests build the same scenes.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        SceneManager.Register("MainMenu", MainMenu);
        SceneManager.Register("modeScene", ModeScene);
        SceneManager.Register("missionScene", MissionScene);
        SceneManager.Register("gameplay", Gameplay);
        // Both driving modes get the same scene; only the name that SceneManager reports differs.
        SceneManager.Register("freemode", Gameplay);
    }

    static void MainMenu()
    {
        new GameObject("chart_Ads").AddComponent<chart_Ads>();
        var ui = Add<UiControllerScript>("UiController");
        // TweenScale.from defaults to one, so this makes ResetToBeginning shrink the prompt to
        // zero scale.
        ui.SpecialOfferprompt.AddComponent<TweenScale>().from = Vector3.zero;
        // Every new object starts active, so screens that start hidden are switched off here.
        ui._loadingScreen.SetActive(false);
    }

    static void ModeScene()
    {
        Add<modeScript>("modeScript")._loadingScreen.SetActive(false);
        Add<UnityAdsExample>("FreeCash").noAdstext.SetActive(false);
    }

    static void MissionScene()
    {
        var mission = Add<level>("level");
        // The "yes" button sits under rewardPrompt, so hiding the prompt also hides the button
        // from FindObjectsOfType, which skips inactive hierarchies.
        Add<UnityAdsExample>("yes", mission.rewardPrompt).noAdstext.SetActive(false);
    }

    // The driving scene of both modes. tuktukManage is made first, so it starts first and the bus
    // is there when LevelManager looks for it.
    static void Gameplay()
    {
        new GameObject("RCC_Camera").AddComponent<RCC_Camera>();
        var spawn = new GameObject("tuktukManage").AddComponent<tuktukManage>();
        for (int i = 1; i <= 20; i++)
        {
            var point = Child(spawn.gameObject, "point" + i);
            // Point i sits at x = 100·i and faces 15·i degrees; for example, point3 is at (300, 0,
            // 0), turned 45 degrees.
            point.transform.position = new Vector3(100 * i, 0, 0);
            point.transform.rotation = Quaternion.Euler(0, 15 * i, 0);
        }
        for (int i = 1; i <= 6; i++)
        {
            // Buses are made as assets, so no search finds them and their scripts don't run. Only
            // a clone made with Instantiate joins the scene, along with its tagged trigger
            // children.
            var bus = new GameObject("bus" + i, true) { tag = "Player" };
            bus.AddComponent<RCC_CarControllerV3>();
            bus.AddComponent<Rigidbody>();
            foreach (var part in new[] { "autocol", "stopforSeat" })
            {
                var trigger = new GameObject(part, true) { tag = part };
                trigger.AddComponent<BoxCollider>();
                trigger.transform.parent = bus.transform;
            }
            // List index 0 holds bus1, index 5 holds bus6.
            spawn.TukTukprefabList.Add(bus);
        }

        var manager = new GameObject("LevelManager");
        var lm = manager.AddComponent<LevelManager>();
        lm.CompleteBox = Child(manager, "CompleteBox");
        lm.FailBox = Child(manager, "FailBox");
        // Order matters: Fill skips fields that are already set. The named box fields are placed
        // under their boxes first, then the last call puts every remaining field under the
        // manager.
        Fill(lm, lm.CompleteBox, "distanceShow", "timetakenshow", "levelRewardShow", "PassengerComfertBonusshow", "TimeBonus", "TotalValueShow", "nextButton", "ClaimButton");
        Fill(lm, lm.FailBox, "LevelFailText", "ReasonFail", "SuggestionFail", "continueButton", "UnlockallVehicle");
        Fill(lm, manager);
        lm._loadingScreen.SetActive(false);
        lm.LastPosition.transform.position = new Vector3(50, 0, 50);
        for (int i = 1; i <= 20; i++)
        {
            ((GameObject)typeof(LevelManager).GetField("Level" + i).GetValue(lm)).SetActive(false);
            ((GameObject)typeof(LevelManager).GetField("Endpos" + i).GetValue(lm)).SetActive(false);
        }
        foreach (var button in new[] { lm.unlockAll, lm.UnlockallVehicle })
        {
            button.AddComponent<BoxCollider>();
            button.AddComponent<UIButton>();
        }
        var complete = lm.CompleteBox.AddComponent<completeScript>();
        // All three stars start hidden; completeScript.StarShow turns on as many as StarValue.
        complete.stars = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            complete.stars[i] = Child(lm.CompleteBox, "star" + (i + 1));
            complete.stars[i].SetActive(false);
        }
        // Program.Press finds these two buttons by the names "Claim" and "Continue".
        Add<UnityAdsExample>("Claim", lm.CompleteBox).noAdstext.SetActive(false);
        Add<UnityAdsExample>("Continue", lm.FailBox).noAdstext.SetActive(false);

        var stop = new GameObject("busStop");
        for (int i = 1; i <= 3; i++)
        {
            var passenger = Child(stop, "passenger" + i);
            // For example, passenger2 starts at (20, 0, 300) and its path runs through (20, 0,
            // 290) to (0, 0, 290).
            passenger.transform.position = new Vector3(10 * i, 0, 300);
            passenger.AddComponent<Animator>();
            passenger.AddComponent<PassengersScript>().PathNo = i;
            var path = passenger.AddComponent<iTweenPath>();
            path.pathName = "path" + i;
            path.nodes.AddRange(new[] { passenger.transform.position, new Vector3(10 * i, 0, 290), new Vector3(0, 0, 290) });
        }

        var road = Add<walkworker>("roadWorker");
        road.gameObject.AddComponent<BoxCollider>();
        var workerPath = road.gameObject.AddComponent<iTweenPath>();
        workerPath.pathName = "workerpath";
        workerPath.nodes.AddRange(new[] { new Vector3(0, 0, 600), new Vector3(20, 0, 600), new Vector3(20, 0, 620) });
        // The worker starts at the first node of its path.
        road.worker.transform.position = workerPath.nodes[0];
    }

    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        // The parent setter keeps world position, so a new child stays at the origin.
        child.transform.parent = parent.transform;
        return child;
    }

    static T Add<T>(string name, GameObject parent = null) where T : MonoBehaviour, new()
    {
        var go = new GameObject(name);
        // A null parent leaves the object at the root.
        go.transform.parent = parent?.transform;
        var script = go.AddComponent<T>();
        Fill(script, go);
        return script;
    }

    // Gives the named unset GameObject, UILabel and UISprite fields (all of them when none is
    // named) a fresh object of the field's name under parent.
    static void Fill(MonoBehaviour script, GameObject parent, params string[] names)
    {
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Fields of other types are ignored, and so are already-set fields. When names are
            // given, fields not in the list are ignored too.
            if (field.GetValue(script) != null || (names.Length > 0 && Array.IndexOf(names, field.Name) < 0)) continue;
            if (field.FieldType == typeof(GameObject)) field.SetValue(script, Child(parent, field.Name));
            else if (field.FieldType == typeof(UILabel)) field.SetValue(script, Child(parent, field.Name).AddComponent<UILabel>());
            else if (field.FieldType == typeof(UISprite)) field.SetValue(script, Child(parent, field.Name).AddComponent<UISprite>());
        }
    }
}

/*
 * Drives the gameplay and freemode scenes through the Play helpers and checks what the player
 * sees: where the bus spawns, how a challenge run finishes, is graded, fails and continues, how
 * free mode counts and fails, the loading bar, and how passengers and road workers move. Each test
 * starts from Play.Open or Play.Challenge. These clear PlayerPrefs, run a callback that seeds
 * prefs, and load the scene through the menus. Time then advances in 0.2 s frames, so Run(seconds)
 * runs seconds / 0.2 frames, rounded. Results are read back from scene objects, PlayerPrefs and
 * Chartboost's interstitial cache.
 */
using System.Collections.Generic;
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BusSpawn
{
    [Theory]
    [InlineData(5, 2, "bus2")]
    [InlineData(7, 9, "bus1")]
    public void ChallengeSpawnsTheChosenBusAtTheLevelsPointWithTheCameraOnIt(int levelNo, int bus, string prefab)
    {
        // Challenge seeds SELECTED_BUS and sets MISSION to levelNo - 1 so the level is open, then
        // taps it. The second row expects the bus1 prefab for a SELECTED_BUS of 9.
        Play.Challenge(levelNo, bus);
        var spawned = GameObject.FindGameObjectWithTag("Player");
        // Spawn points are the children of the tuktukManage object in level order, so level 5 uses
        // child 4.
        var point = Play.Find<tuktukManage>().transform.GetChild(levelNo - 1);
        Assert.Equal(prefab + "(Clone)", spawned.name);
        Assert.Equal(point.position, spawned.transform.position);
        // Rotation is compared with the point's localRotation, not its world rotation. The two
        // agree only when the point's parent adds no rotation.
        Assert.Equal(point.localRotation, spawned.transform.rotation);
        var camera = Play.Find<RCC_Camera>();
        Assert.Equal(point.position, camera.transform.position);
        // The camera must follow this exact controller instance, not merely some car in the scene.
        Assert.Same(spawned.GetComponent<RCC_CarControllerV3>(), camera.playerCar);
    }

    [Fact]
    public void FreeModeSpawnsAtPointOne()
    {
        // MODE Free, with no level tapped, puts the bus at child 0.
        Play.Open("freemode", () => PlayerPrefs.SetString("MODE", "Free"));
        var spawned = GameObject.FindGameObjectWithTag("Player");
        var point = Play.Find<tuktukManage>().transform.GetChild(0);
        Assert.Equal(point.position, spawned.transform.position);
        Assert.Equal(point.localRotation, spawned.transform.rotation);
    }
}

public class ChallengeRun
{
    [Fact]
    public void TheLevelTurnsOnAndItsTimeCountsDown()
    {
        var lm = Play.Challenge(3, 1);
        Assert.True(lm.Level3.activeSelf && lm.Endpos3.activeSelf);
        Assert.False(lm.Level2.activeSelf || lm.Endpos4.activeSelf);
        // Run(60.4) is 302 frames of 0.2 s each.
        Play.Run(60.4f);
        Assert.Equal("02 : 59", lm.TimeValueShow1.text);
    }

    [Fact]
    public void AFinishNeedsThreeWheelsOnTheEndPointAtSpeedThreeOrLess()
    {
        var lm = Play.Challenge(1, 1);
        // Each half fails alone: speed 4 with three wheels, then speed 3 with two wheels, must not
        // finish. A single 0.2 s frame is enough for the check to run.
        lm.playerscript.speed = 4;
        lm.FinishPointwheelCount = 3;
        Play.Run(0.2f);
        lm.playerscript.speed = 3;
        lm.FinishPointwheelCount = 2;
        Play.Run(0.2f);
        Assert.False(lm.CompleteBox.activeSelf);
        lm.FinishPointwheelCount = 3;
        Play.Run(0.2f);
        // Speed 3 with three wheels finishes the level, shows the complete box and freezes the bus
        // by making its Rigidbody kinematic.
        Assert.True(lm.CompleteBox.activeSelf);
        Assert.True(lm.Player.GetComponent<Rigidbody>().isKinematic);
    }

    // Level 1 gives three stars with more than 150 s left, two down to 90 s, then one. The best
    // stars so far are 2.
    [Theory]
    [InlineData(2, 0, 0.75f, 3, "35", "150", "685", 3)]
    [InlineData(3, 100, 1f, 2, "25", "300", "825", 2)]
    [InlineData(1, 160, 0.5f, 1, "0", "50", "550", 2)]
    public void TheFinishIsGradedIntoStarsAndCoins(int bus, int seconds, float health, int stars, string timeBonus, string comfort, string total, int best)
    {
        // The callback runs after Challenge's own prefs, so LEVEL1STAR starts at 2.
        var lm = Play.Challenge(1, bus, () => PlayerPrefs.SetInt("LEVEL1STAR", 2));
        Play.Run(seconds);
        lm.helthbar.fillAmount = health;
        Play.Finish(lm);
        // Ten more frames pass before the labels and stars are read.
        Play.Run(2);
        Assert.Equal(stars, lm.StarValue);
        Assert.Equal(stars, lm.CompleteBox.GetComponent<completeScript>().stars.Count(s => s.activeSelf));
        // The total is reward plus comfort plus time bonus. For bus 2 at 75% health that is 500 +
        // 150 + 35 = 685; the other rows give 500 + 300 + 25 = 825 and 500 + 50 + 0 = 550.
        Assert.Equal(new[] { "500", comfort, timeBonus, total }, new[] { lm.levelRewardShow.text, lm.PassengerComfertBonusshow.text, lm.TimeBonus.text, lm.TotalValueShow.text });
        // The best stars keep the larger value: the first row raises 2 to 3, and the third keeps 2
        // after a one-star run.
        Assert.Equal(best, PlayerPrefs.GetInt("LEVEL1STAR"));
    }

    [Theory]
    [InlineData(0, 1, 1)]
    [InlineData(3, 2, 3)]
    [InlineData(19, 20, 19)]
    public void MissionAdvancesOnlyOnTheNewestOpenLevelAndStopsAt19(int mission, int levelNo, int after)
    {
        // This callback overrides Challenge's MISSION of levelNo - 1. A MISSION of 0 on level 1
        // moves to 1, a MISSION of 3 on the older level 2 stays at 3, and a MISSION of 19 on level
        // 20 stays at 19.
        var lm = Play.Challenge(levelNo, 1, () => PlayerPrefs.SetInt("MISSION", mission));
        Play.Finish(lm);
        Assert.Equal(after, PlayerPrefs.GetInt("MISSION"));
    }

    [Theory]
    [InlineData(0, false)]
    [InlineData(1, true)]
    public void TheFinishShowsAnInterstitialUnlessNoAdd(int noAdd, bool stillCached)
    {
        var lm = Play.Challenge(1, 1, () => PlayerPrefs.SetInt("noAdd", noAdd));
        // With auto caching off, a shown interstitial is not replaced. So an interstitial still
        // cached after the finish means none was shown.
        Chartboost.setAutoCacheAds(false);
        Play.Finish(lm);
        Assert.Equal(stillCached, Chartboost.hasInterstitial(CBLocation.Default));
    }

    [Fact]
    public void TheClaimVideoDoublesTheCompleteBoxLabels()
    {
        var lm = Play.Challenge(1, 2);
        lm.helthbar.fillAmount = 0.75f;
        Play.Finish(lm);
        Play.Button("Claim").ShowRewardedAd();
        // Claim doubles the labels only as text. The total becomes 685 x 2 = 1370 from bus 2's 500
        // reward, 150 comfort and 35 time bonus at 75% health.
        Assert.Equal(new[] { "500 x 2", "150 x 2", "35 x 2", "1370" }, new[] { lm.levelRewardShow.text, lm.PassengerComfertBonusshow.text, lm.TimeBonus.text, lm.TotalValueShow.text });
    }
}

public class FailAndContinue
{
    // Each reason is set together with all those after it, so the box must name the first in order.
    [Theory]
    [InlineData(0, "Time Up", "You need to be faster!", "Upgrade to get a High Speed Car!")]
    [InlineData(1, "Crashed", "Oh No! Car 100% damaged.", "Upgrade to a more Powerful Car")]
    [InlineData(2, "Passenger Killed", "Oh No! You killed a Passenger!", "Upgrade your Car! Get stronger brakes!")]
    [InlineData(3, "Down Hill", "Oh No! You fell off the hill!", "Upgrade your Car for better controls!")]
    [InlineData(4, "Worker Killed", "Oh No! You killed a worker!", "Upgrade your Car! Get stronger brakes!")]
    [InlineData(5, "Civilian Killed", "Oh No! You killed a civilian!", "Upgrade your Car! Get stronger brakes!")]
    public void TheFailBoxNamesTheFirstReasonInOrder(int reason, string title, string why, string suggestion)
    {
        var lm = Play.Challenge(1, 1);
        // Rows 0 and 1 both empty the health bar, so row 0 shows that Time Up is named before
        // Crashed.
        if (reason <= 1) lm.helthbar.fillAmount = 0;
        lm.passengerKilled = reason <= 2;
        lm._DownFall = reason <= 3;
        lm.workerKilled = reason <= 4;
        lm.civiliankilled = true;
        // Row 0 needs one 240 s frame to run the clock out; the other rows need only one short
        // frame.
        Engine.Frame(reason == 0 ? 240 : 0.2f);
        Assert.True(lm.FailBox.activeSelf);
        Assert.Equal(new[] { title, why, suggestion }, new[] { lm.LevelFailText.text, lm.ReasonFail.text, lm.SuggestionFail.text });
    }

    [Fact]
    public void ContinueAfterATimeoutAtZeroGivesBack30Seconds()
    {
        var lm = Play.Challenge(1, 1);
        // This single long frame brings the clock to zero, and the run fails with Time Up.
        Engine.Frame(239.8f);
        Assert.Equal("Time Up", lm.LevelFailText.text);
        // Continue moves the bus back to LastPosition and hides the fail box.
        Play.Button("Continue").ShowRewardedAd();
        Assert.False(lm.FailBox.activeSelf);
        Assert.Equal(lm.LastPosition.transform.position, lm.Player.transform.position);
        Engine.Frame(1);
        // 30 s given back, less the 1 s frame, leaves 00 : 29. Because the clock is above zero
        // again, the box stays closed.
        Assert.Equal("00 : 29", lm.TimeValueShow1.text);
        Assert.False(lm.FailBox.activeSelf);
    }

    // With the steering wheel chosen, the fail box hides the wheel and Continue shows it again.
    [Fact]
    public void ContinueAfterACrashClearsTheFlagsGives40PercentHealthAndShowsTheWheel()
    {
        // ControlSelection 2 picks the steering wheel.
        var lm = Play.Challenge(1, 1, () => PlayerPrefs.SetInt("ControlSelection", 2));
        lm.helthbar.fillAmount = 0;
        lm.workerKilled = true;
        Play.Run(0.2f);
        // Crashed is named even though workerKilled is also set, because the health reason comes
        // before the worker reason in the order.
        Assert.Equal("Crashed", lm.LevelFailText.text);
        Assert.False(lm.SteeringwheelObj.activeSelf);
        Play.Button("Continue").ShowRewardedAd();
        Assert.True(lm.SteeringwheelObj.activeSelf);
        Assert.Equal(0.4f, lm.helthbar.fillAmount);
        // Continue restores 40% health, clears workerKilled and unfreezes the bus. The next frame
        // then raises no new failure.
        Assert.False(lm.workerKilled || lm.Player.GetComponent<Rigidbody>().isKinematic);
        Play.Run(0.2f);
        Assert.False(lm.FailBox.activeSelf);
    }
}

public class FreeMode
{
    [Theory]
    [InlineData("fall", "Down Hill")]
    [InlineData("worker", "Worker Killed")]
    [InlineData("crash", null)]
    public void TheTimerCountsUpAndAFallOrAKilledWorkerFailsTheRun(string end, string title)
    {
        // Free mode is opened directly, so the manager is read from LevelManager's static instance
        // rather than from a Challenge return value.
        Play.Open("freemode", () => PlayerPrefs.SetString("MODE", "Free"));
        var lm = LevelManager._levelManagerInstance;
        Play.Run(5);
        // The timer counts up here, so five seconds of frames reads 00 : 05.
        Assert.Equal("00 : 05", lm.TimeValueShow1.text);
        lm._DownFall = end == "fall";
        lm.workerKilled = end == "worker";
        // An empty health bar alone does not fail a free-mode run, so the crash row expects no
        // fail box.
        lm.helthbar.fillAmount = end == "crash" ? 0 : 1;
        Play.Run(0.2f);
        Assert.Equal(title != null, lm.FailBox.activeSelf);
        if (title != null) Assert.Equal(title, lm.LevelFailText.text);
    }
}

public class LoadingScreen
{
    [Theory]
    [InlineData(7, "07")]
    [InlineData(12, "12")]
    public void ItShowsTheLevelWithTwoDigitsAndTheBarFollowsTheLoad(int levelNo, string shown)
    {
        var lm = Play.Challenge(levelNo, 1);
        // LoadAsynchronously is a coroutine, so it is started on the manager and advances with
        // each frame.
        lm.StartCoroutine(lm.LoadAsynchronously("MainMenu"));
        Assert.True(lm._loadingScreen.activeSelf);
        // The level number is padded to two digits: 7 shows as 07 and 12 as 12.
        Assert.Equal(shown, lm.levelnoShow.text);
        var fills = new List<float>();
        // The loop stops when the scene changes. The 10-frame cap keeps a load that never ends
        // from hanging the test.
        while (SceneManager.GetActiveScene().name == "gameplay" && fills.Count < 10)
        {
            Engine.Frame(0.2f);
            fills.Add(lm.fillImg.fillAmount);
        }
        // The bar climbs by 0.3 per frame and holds at 0.9. The fourth frame finds MainMenu
        // active.
        Assert.Equal(new[] { 0.3f, 0.6f, 0.9f, 0.9f }, fills);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }
}

public class Passengers
{
    [Fact]
    public void AnIdlePassengerTriggersAnIdleClipEveryTwoSeconds()
    {
        Play.Challenge(1, 1);
        var triggers = Play.Find<PassengersScript>().GetComponent<Animator>().triggers;
        // No trigger fires within the first 1.8 s. By 4 s in total there are two idle triggers,
        // one every 2 s.
        Play.Run(1.8f);
        Assert.Empty(triggers);
        Play.Run(2.2f);
        Assert.Equal(2, triggers.Count);
        Assert.All(triggers, t => Assert.Matches("^idle[1-5]$", t));
    }

    [Fact]
    public void PassengersBoardAlongTheirPathOnceTheBusStandsInTheStop()
    {
        var lm = Play.Challenge(1, 1);
        var passenger = Play.Find<PassengersScript>();
        // A wheelcount of 3 tells the passenger that the bus stands in the stop.
        lm.wheelcount = 3;
        Play.Run(6.4f);
        Assert.False(passenger.idleplay);
        // After 6.4 s the passenger stands on the last node of its iTweenPath, within Near's 0.01
        // distance. Idle play is off, and no idle clip fired.
        Assert.True(Play.Near(passenger.GetComponent<iTweenPath>().nodes.Last(), passenger.transform.position));
        Assert.Empty(passenger.GetComponent<Animator>().triggers);
    }

    [Fact]
    public void APassengerSitsAtTheFirstSeatOnlyAndStandsOnlyAfterSitting()
    {
        Play.Challenge(1, 1);
        var passenger = Play.Find<PassengersScript>().gameObject;
        var seat = GameObject.FindGameObjectWithTag("stopforSeat").GetComponent<Collider>();
        var stop = new GameObject("stop") { tag = "stop" }.AddComponent<BoxCollider>();
        // SendMessage reaches the private OnTriggerEnter. The first stop is ignored because the
        // passenger is not yet seated, the second seat is ignored, and the last stop makes the
        // passenger stand.
        foreach (var trigger in new[] { stop, seat, seat, stop }) passenger.SendMessage("OnTriggerEnter", trigger);
        Assert.Equal(new[] { "seat", "stand" }, passenger.GetComponent<Animator>().triggers);
    }
}

public class RoadWorker
{
    [Theory]
    [InlineData("autocol", true)]
    [InlineData("Player", false)]
    public void AnAutocolColliderSendsTheWorkerAlongItsPathInSixSeconds(string tag, bool walks)
    {
        Play.Challenge(1, 1);
        var road = Play.Find<walkworker>();
        var path = road.GetComponent<iTweenPath>().nodes;
        // Only a collider tagged autocol starts the worker walking. A Player tag leaves the worker
        // on path[0] for the full six seconds.
        road.gameObject.SendMessage("OnTriggerEnter", new GameObject("car") { tag = tag }.AddComponent<BoxCollider>());
        Play.Run(3);
        Assert.True(Play.Near(walks ? path[1] : path[0], road.worker.transform.position));
        Play.Run(3);
        Assert.True(Play.Near(walks ? path[2] : path[0], road.worker.transform.position));
    }
}

/*
 * Runs one driving session in either "Challange" or "Free" mode, chosen by the PlayerPrefs string
 * "MODE". In Challange mode, Start first turns on the level object and end point for
 * level.levelno, and loads that level's time thresholds and base reward. Each frame, Update then
 * counts the remaining time down and watches public finish and fail flags. The _LevelChk latch
 * makes it call CompleteCondition or failCondition once per attempt. Completion converts the time
 * left into stars and a reward total for the complete box, and Continue resumes a failed run. Free
 * mode only counts elapsed time and fails on a fall or a killed worker.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Its fillAmount works as the car's health. At 0 or below a Challange run fails, the fill left
    /// at completion scales the comfort bonus, and Continue refills it to 0.4 after a crash.
    /// </summary>
    public UISprite helthbar;
    public GameObject[] LevelParent;
    /// <summary>
    /// LevelController activates only the LevelN whose number matches level.levelno; the others
    /// keep whatever active state the scene gives them.
    /// </summary>
    public GameObject Level1;
    public GameObject Level2;
    public GameObject Level3;
    public GameObject Level4;
    public GameObject Level5;
    public GameObject Level6;
    public GameObject Level7;
    public GameObject Level8;
    public GameObject Level9;
    public GameObject Level10;
    public GameObject Level11;
    public GameObject Level12;
    public GameObject Level13;
    public GameObject Level14;
    public GameObject Level15;
    public GameObject Level16;
    public GameObject Level17;
    public GameObject Level18;
    public GameObject Level19;
    public GameObject Level20;

    /// <summary>
    /// Paired with Level1 to Level20 by number: LevelController activates EndposN together with
    /// LevelN.
    /// </summary>
    public GameObject Endpos1;
    public GameObject Endpos2;
    public GameObject Endpos3;
    public GameObject Endpos4;
    public GameObject Endpos5;
    public GameObject Endpos6;
    public GameObject Endpos7;
    public GameObject Endpos8;
    public GameObject Endpos9;
    public GameObject Endpos10;
    public GameObject Endpos11;
    public GameObject Endpos12;
    public GameObject Endpos13;
    public GameObject Endpos14;
    public GameObject Endpos15;
    public GameObject Endpos16;
    public GameObject Endpos17;
    public GameObject Endpos18;
    public GameObject Endpos19;
    public GameObject Endpos20;
    /// <summary>
    /// TimeValue1 is the remaining time in seconds, counted down by TimeManagement. TimeValue2 and
    /// TimeValue3 are thresholds that lower the star slot. For level 1, the run starts at 240; at
    /// 150 or less it drops to the two-star slot, and below 90 to the one-star slot.
    /// </summary>
    private float TimeValue1;
    private float TimeValue2;
    private float TimeValue3;
    public GameObject nextButton;
    public UILabel TimeValueShow1;

    /// <summary>
    /// Exactly one slot is true at the start (slot 1). TimeManagement only moves it forward to slot
    /// 2 and then slot 3; only Start resets it. CompleteCondition reads the slots in order 1, 2, 3
    /// to choose the stars and time bonus.
    /// </summary>
    private bool _Completein_1TimeSlot;
    private bool _Completein_2TimeSlot;
    private bool _Completein_3TimeSlot;
    public bool _Finish;
    public bool _DownFall;
    /// <summary>
    /// Set in Awake. PassengersScript reads _MovePassengers through it.
    /// </summary>
    public static LevelManager _levelManagerInstance;
    
    public RCC_CarControllerV3 playerscript;
    public GameObject SteeringwheelObj;
    public GameObject Player;
    public GameObject Acceleration;
    public GameObject Break;
    public GameObject  Left;
    public GameObject Right;
    public GameObject Gear;
    public GameObject Comfertbar;
    public GameObject horn;
    public GameObject Camera;
    public GameObject pause;
    public GameObject speedtext;
    public GameObject timeBase;
    public GameObject Controls;
   
    /// <summary>
    /// Update treats a count of 3 or more, with speed at most 3, as the vehicle standing in a stop
    /// (wheelcount) or at the finish (FinishPointwheelCount). Start sets both to 0; this class
    /// never raises them.
    /// </summary>
    public int wheelcount;
    public int FinishPointwheelCount;
    public bool _MovePassengers;
    public bool passengerKilled;
    public bool workerKilled;
    public bool civiliankilled;
    public GameObject CompleteBox;
    public GameObject FailBox;
    public UILabel distanceShow;
    public UILabel timetakenshow;
    public UILabel levelRewardShow;
    public UILabel PassengerComfertBonusshow;
    public UILabel TimeBonus;
    public UILabel TotalValueShow;
    public UILabel LevelFailText;
    public UILabel ReasonFail;
    public UILabel SuggestionFail;
    /// <summary>
    /// Latch that stops Update from judging the run again after a completion or a Challange fail.
    /// Continue clears it so the resumed run is judged again.
    /// </summary>
    private bool _LevelChk;
   
    /// <summary>
    /// TotalBonus is levelRewardValue + PassengerComfertBonus + TimeBonusValue. It is never doubled
    /// itself; labelShow only displays it doubled.
    /// </summary>
    public int StarValue;
    private int levelRewardValue;
    private int PassengerComfertBonus;
    private int TimeBonusValue;
    public int TotalBonus;
    /// <summary>
    /// Only changes what labelShow writes: the " x 2" suffixes and twice TotalBonus. Start resets
    /// it to false.
    /// </summary>
    public bool DoubleRewards;
    public GameObject ClaimButton;
    public GameObject unlockAll;
    [Header("fail")]
    public GameObject UnlockallVehicle;
    [Header("fail")]
    public GameObject continueButton;
    AsyncOperation ao;
    public GameObject _loadingScreen;
    public GameObject fill;
    public UISprite fillImg;
    public UILabel levelnoShow;
    /// <summary>
    /// Respawn point that Continue moves the player to after a fail.
    /// </summary>
    public GameObject LastPosition;
    public UILabel speedshow;

    public RCC_MobileButtons mobileButtonScript;
    public RCC_Camera rcccamObj;
    public UnityAdsExample unityAdsObj;
    /// <summary>
    /// Elapsed time only ever grows. The two string pairs hold zero-padded minutes and seconds:
    /// elapsed for the result screen and Free mode, remaining for the Challange countdown.
    /// </summary>
    private float elapsedTime;
    private string elapsedMin;
    private string remainingMin;
    private string elapsedSec;
    private string remainingSec;

    private void Awake()
    {
        // Assigned in Awake so that any script reading the instance from its own Start or Update
        // finds it already set.
        _levelManagerInstance = this;
    }
  
    /// <summary>
    /// Starts the scene load and shows the loading screen. It then moves fillImg toward ao.progress
    /// each frame until the operation reports done.
    /// </summary>
    public IEnumerator LoadAsynchronously(string levelName)
    {
        ao = SceneManager.LoadSceneAsync(levelName);
        _loadingScreen.SetActive(true);



        // Pads single-digit level numbers to two characters: 7 becomes "07", while 12 stays "12".
        if (level.levelno <= 9)
        {
            levelnoShow.text = "0"+  level.levelno.ToString();
        }
		else
		{
            levelnoShow.text = level.levelno.ToString();
        }
        while (!ao.isDone)
        {

            fillImg.fillAmount = ao.progress;
            yield return null;
        }
    }

    void Start()
    {
        unityAdsObj = GameObject.FindObjectOfType<UnityAdsExample>();
        // The level content and its thresholds are set up before the flag resets below. Manager
        // must run here for TimeValue1 to hold the level's full time when the first Update counts
        // it down.
        if (PlayerPrefs.GetString("MODE") == "Challange")
        {
            LevelController();
            Manager();
        }

        // The player is looked up by the "Player" tag and the controller as the first
        // RCC_CarControllerV3 found. Free mode's Update looks them up again while Player is null.
        Player = GameObject.FindGameObjectWithTag("Player");
        if (Player  == null)
        {
            print("what is.....");
        }
        playerscript = FindObjectOfType<RCC_CarControllerV3>();
      

        CompleteBox.SetActive(false);
        FailBox.SetActive(false);
        _Finish = false;
        _DownFall = false;
        _LevelChk = false;

        // Every run starts in the three-star slot, and TimeManagement can only lower it.
        _Completein_1TimeSlot = true;
        _Completein_2TimeSlot = false;
        _Completein_3TimeSlot = false;
        _MovePassengers = false;
        passengerKilled = false;
        workerKilled = false;
        DoubleRewards= false;
        civiliankilled = false;
        wheelcount = 0;
        FinishPointwheelCount = 0;
        // From MISSION 19 on, the unlock-all button is dulled and loses its collider, so it can no
        // longer be pressed in Challange mode.
        if (PlayerPrefs.GetString("MODE") == "Challange" && PlayerPrefs.GetInt("MISSION") >= 19)
        {
            unlockAll.GetComponent<BoxCollider>().enabled = false;
            unlockAll.GetComponent<UIButton>().normalSprite = "buynow 1Dull";

        }
        // Once "UNLOCKALL" is 1, the unlock-all-vehicle button is dulled and its collider is
        // disabled.
        if(PlayerPrefs.GetInt("UNLOCKALL") ==1)
		{
            UnlockallVehicle.GetComponent<UIButton>().normalSprite = "buynow 1Dull";
            UnlockallVehicle.GetComponent<BoxCollider>().enabled = false;

        }

    }
    /// <summary>
    /// Loads the start time, the two star thresholds and the base reward for level.levelno. A
    /// number outside 1 to 20 leaves them at 0. The first TimeManagement call then pushes
    /// TimeValue1 below 0, so the run fails at once with "Time Up".
    /// </summary>
    private void Manager() 
    {
        switch (level.levelno)
        {
            case 1:
                TimeValue1 = 240;
                TimeValue2 = 150;
                TimeValue3 = 90;
                levelRewardValue = 500;
                break;

            case 2:
                TimeValue1 = 240;
                TimeValue2 = 150;
                TimeValue3 = 90;
                levelRewardValue = 650;
                break;
            case 3:
                TimeValue1 = 240;
                TimeValue2 = 140;
                TimeValue3 = 80;
                levelRewardValue = 800;
                break;
            case 4:
                TimeValue1 = 240;
                TimeValue2 = 140;
                TimeValue3 = 80;
                levelRewardValue = 950;
                break;
            case 5:
                TimeValue1 = 240;
                TimeValue2 = 140;
                TimeValue3 = 80;
                levelRewardValue = 1100;
                break;
            case 6:
                TimeValue1 = 210;
                TimeValue2 = 130;
                TimeValue3 = 70;
                levelRewardValue = 1300;
                break;
            case 7:
                TimeValue1 = 240;
                TimeValue2 = 120;
                TimeValue3 = 60;
                levelRewardValue = 1400;
                break;
            case 8:
                TimeValue1 = 230;
                TimeValue2 = 120;
                TimeValue3 = 60;
                levelRewardValue = 1600;
                break;
            case 9:
                TimeValue1 = 210;
                TimeValue2 = 130;
                TimeValue3 = 70;
                levelRewardValue = 1800;
                break;
            case 10:
                TimeValue1 = 210;
                TimeValue2 = 120;
                TimeValue3 = 60;
                levelRewardValue = 2000;
                break;
            case 11:
                TimeValue1 = 270;
                TimeValue2 = 120;
                TimeValue3 = 60;
                levelRewardValue = 2250;
                break;
            case 12:
                TimeValue1 = 270;
                TimeValue2 = 110;
                TimeValue3 = 50;
                levelRewardValue = 2500;
                break;
            case 13:
                TimeValue1 = 260;
                TimeValue2 = 120;
                TimeValue3 = 60;
                levelRewardValue = 2750;
                break;
            case 14:
                TimeValue1 = 260;
                TimeValue2 = 120;
                TimeValue3 = 60;
                levelRewardValue = 3000;
                break;
            case 15:
                TimeValue1 = 230;
                TimeValue2 = 120;
                TimeValue3 = 60;
                levelRewardValue = 3250;
                break;
            case 16:
                TimeValue1 = 250;
                TimeValue2 = 120;
                TimeValue3 = 60;
                levelRewardValue = 3500;
                break;
            case 17:
                TimeValue1 = 230;
                TimeValue2 = 120;
                TimeValue3 = 60;
                levelRewardValue = 3750;
                break;
            case 18:
                TimeValue1 = 280;
                TimeValue2 = 120;
                TimeValue3 = 60;
                levelRewardValue = 4000;
                break;
            case 19:
                TimeValue1 = 260;
                TimeValue2 = 120;
                TimeValue3 = 80;
                levelRewardValue = 4500;
                break;
            case 20:
                // Level 20 gets a much longer start time of 540 s, or 9 minutes. Its one-star
                // threshold of 90 still allows 450 s of driving before the star rating drops to
                // one.
                TimeValue1 = 540;
                TimeValue2 = 200;
                TimeValue3 = 90;
                levelRewardValue = 5000;
                break;
            default:
                break;
        }
    }
    void Update()
    {
        if (PlayerPrefs.GetString("MODE") == "Challange")
        {
            // The speed is truncated, not rounded: 42.9 shows as "42".
            speedshow.text = "" + (int)playerscript.mySpeed;
            // Sets _MovePassengers once the vehicle stands with three or more wheels counted in
            // the stop. Nothing here sets it back to false, so waiting passengers keep starting
            // their walk.
            if (wheelcount >=3 && playerscript.speed <=3)
            {
                _MovePassengers = true;
                print(_MovePassengers+"fail");
            }
            // Completion needs the same standstill at the finish point: three or more counted
            // wheels and speed at most 3.
            if (FinishPointwheelCount >= 3 && playerscript.speed <= 3)
            {
                _levelManagerInstance._Finish = true;
            }
            // TimeManagement runs before the checks, so the star slot is up to date on the frame
            // the run ends. _Finish is tested first: a run that finishes on the same frame the
            // time runs out counts as complete.
            if (_LevelChk == false)
            {
                TimeManagement();
                if (_Finish == true)
                {
                    _LevelChk = true;
                    print("LevelDone");
                    // Making the body kinematic freezes the car in place while the result box is
                    // shown.
                    Player.GetComponent<Rigidbody>().isKinematic = true;
                    CompleteCondition();

                }
                else if (_DownFall == true || helthbar.fillAmount <= 0 || TimeValue1 <= 0 || passengerKilled == true || workerKilled == true || civiliankilled == true)
                {
                    // When several causes are true together, failCondition chooses the message in
                    // its own priority order.
                    failCondition();
                    _LevelChk = true;
                    Player.GetComponent<Rigidbody>().isKinematic = true;

                }
            }

        }

        else if (PlayerPrefs.GetString("MODE") == "Free")
        {
            // Elapsed seconds are split into minutes and seconds: 125.4 s shows as "02 : 05".
            elapsedTime += Time.deltaTime;

            elapsedMin = Mathf.Floor(elapsedTime / 60).ToString("00");
            elapsedSec = Mathf.Floor(elapsedTime % 60).ToString("00");
            TimeValueShow1.text = elapsedMin + " : " + elapsedSec;

            if (Player == null)
            {
                print("t1");
                playerscript = FindObjectOfType<RCC_CarControllerV3>();
                Player = GameObject.FindGameObjectWithTag("Player");
            }
            // This branch has no _LevelChk latch. failCondition and the freeze repeat every frame
            // while _DownFall or workerKilled stays true, until Continue clears them.
            if(_DownFall == true || workerKilled ==true)
			{
                failCondition();
               Player.GetComponent<Rigidbody>().isKinematic = true;

            }


        }
    }
    /// <summary>
    /// Hides the controls and shows the complete box. It advances progress, turns the star slot
    /// into stars and a time bonus, and keeps the best star count per level.
    /// </summary>
    void CompleteCondition()
    {
        if (PlayerPrefs.GetInt("noAdd") == 0)
        {
            chart_Ads.chart_AdsInstance.ShowAds();
        }

        if (PlayerPrefs.GetInt("ControlSelection") == 2)
        {
            SteeringwheelObj.SetActive(false);
        }
        // MISSION advances only when the level just played is above it and MISSION is below 19.
        // Finishing level 5 with MISSION 4 gives 5, while replaying level 3 with MISSION 4 leaves
        // it at 4.
        if (PlayerPrefs.GetInt("MISSION") <PlayerPrefs.GetInt("Levelno")  && PlayerPrefs.GetInt("MISSION") < 19)
        {
            print("compl");
            PlayerPrefs.SetInt("MISSION", PlayerPrefs.GetInt("MISSION") + 1);
        }
        if (PlayerPrefs.GetInt("Levelno") == 20)
        {
            nextButton.SetActive(false);
        }
        CompleteBox.SetActive(true);
        Controls.SetActive(false);
        Acceleration.SetActive(false);
        Break.SetActive(false);
        Left.SetActive(false);
        Right.SetActive(false);
        Gear.SetActive(false);
        Comfertbar.SetActive(false);
        horn.SetActive(false);
        Camera.SetActive(false);
        pause.SetActive(false);
        speedtext.SetActive(false);
        timeBase.SetActive(false);

        // "Mission" is a separate PlayerPrefs key from "MISSION" and goes up by one on every
        // completion, without limits.
        PlayerPrefs.SetInt("Mission", PlayerPrefs.GetInt("Mission") + 1);

        // Time bonus by star slot for SELECTED_BUS 1, 2 and 3: three stars give 25, 35 and 50; two
        // stars give 10, 15 and 25; one star gives 0, 5 and 15. Any other bus value leaves
        // TimeBonusValue unchanged.
        if (_Completein_1TimeSlot == true)
        {
            StarValue = 3;

            if (PlayerPrefs.GetInt("SELECTED_BUS") == 1)
            {
                TimeBonusValue = 25;
            }
            else if (PlayerPrefs.GetInt("SELECTED_BUS") == 2)
            {
                TimeBonusValue = 35;
            }
            else if (PlayerPrefs.GetInt("SELECTED_BUS") == 3)
            {
                TimeBonusValue = 50;
            }
            print("3 * * *");
        }
        else if (_Completein_2TimeSlot == true)
        {
            StarValue = 2;
            if (PlayerPrefs.GetInt("SELECTED_BUS") == 1)
            {
                TimeBonusValue =10;
            }
            else if (PlayerPrefs.GetInt("SELECTED_BUS") == 2)
            {
                TimeBonusValue = 15;
            }
            else if (PlayerPrefs.GetInt("SELECTED_BUS") == 3)
            {
                TimeBonusValue = 25;
            }
            print("2  * *");
        }
        else if (_Completein_3TimeSlot == true)
        {
            print("1 * ");
            StarValue = 1;
            if (PlayerPrefs.GetInt("SELECTED_BUS") == 1)
            {
                TimeBonusValue = 0;
            }
            else if (PlayerPrefs.GetInt("SELECTED_BUS") == 2)
            {
                TimeBonusValue = 5;
            }
            else if (PlayerPrefs.GetInt("SELECTED_BUS") == 3)
            {
                TimeBonusValue = 15;
            }
        }

        // The stored star count is only ever raised, so a worse replay keeps the earlier best.
        if (PlayerPrefs.GetInt("LEVEL" + level.levelno + "STAR") < StarValue)
        {
            PlayerPrefs.SetInt("LEVEL" + level.levelno + "STAR", StarValue);
        }



        // The bonus must be computed before labelShow, because labelShow reads TotalBonus and
        // PassengerComfertBonus.
        PassengerComfertBonusCalCulation();
        labelShow();
        StartCoroutine(CompleteBox.GetComponent<completeScript>().StarShow());

    }
    /// <summary>
    /// Scales the remaining health by 100, 200 or 300 for buses 1 to 3, truncating the result.
    /// Example: fill 0.75 on bus 2 gives 150. Level 3 with three stars then totals 800 + 150 + 35 =
    /// 985. Any other bus keeps the previous comfort bonus.
    /// </summary>
    private void PassengerComfertBonusCalCulation()
    {

        if (PlayerPrefs.GetInt("SELECTED_BUS") == 1)
        {
            PassengerComfertBonus = (int)(helthbar.fillAmount * 100f);
        }
        else if (PlayerPrefs.GetInt("SELECTED_BUS") == 2)
        {
            PassengerComfertBonus = (int)(helthbar.fillAmount * 200f);
        }
        else if (PlayerPrefs.GetInt("SELECTED_BUS") == 3)
        {
            PassengerComfertBonus = (int)(helthbar.fillAmount * 300f);
        }
        print(PassengerComfertBonus);
        TotalBonus = levelRewardValue + PassengerComfertBonus + TimeBonusValue;

    }
    public void labelShow()
    {

        if (DoubleRewards == false)
        {

            // The distance is rounded to two decimals before the "km" suffix: 3.14159 shows as
            // "3.14km".
            distanceShow.text = (float)System.Math.Round(playerscript.distanceTravelled, 2) + "km";
            // elapsedMin and elapsedSec hold the elapsed time last written by TimeManagement.
            timetakenshow.text = elapsedMin + " : " + elapsedSec;
            levelRewardShow.text = "" + levelRewardValue;
            PassengerComfertBonusshow.text = "" + PassengerComfertBonus;
            TimeBonus.text = "" + TimeBonusValue;
            TotalValueShow.text = "" + TotalBonus;
        }
        else if (DoubleRewards == true)
        {
            distanceShow.text = (float)System.Math.Round(playerscript.distanceTravelled, 2)  + "km";
            timetakenshow.text = elapsedMin + " : " + elapsedSec;
            levelRewardShow.text = "" + levelRewardValue + " x 2";
            PassengerComfertBonusshow.text = "" + PassengerComfertBonus + " x 2";
            TimeBonus.text = "" + TimeBonusValue + " x 2";
            TotalValueShow.text = "" + 2 * TotalBonus;
        }
    }

    /// <summary>
    /// Hides the driving controls and shows the fail box with a title, reason and suggestion.
    /// Comfertbar is hidden only in Challange mode, which matches Continue showing it again only in
    /// that mode.
    /// </summary>
    void failCondition()

    {
        if (PlayerPrefs.GetInt("ControlSelection") == 2)
        {
            SteeringwheelObj.SetActive(false);
        }
        FailBox.SetActive(true);
        Acceleration.SetActive(false);
        Break.SetActive(false);
        Left.SetActive(false);
        Right.SetActive(false);
        Gear.SetActive(false);
        

        if (PlayerPrefs.GetString("MODE") == "Challange")
        {
            Comfertbar.SetActive(false);
        }
      
        horn.SetActive(false);
        Camera.SetActive(false);
        pause.SetActive(false);
        speedtext.SetActive(false);
        timeBase.SetActive(false);
        Controls.SetActive(false);



        // Only the first true cause sets the labels, checked in this order: time, health,
        // passenger, fall, worker, civilian. When the time and the health both run out on one
        // frame, the box reads "Time Up".
        if (PlayerPrefs.GetString("MODE") == "Challange")
        {
            if (TimeValue1 <= 0)
            {
                LevelFailText.text = "Time Up";
                ReasonFail.text = "You need to be faster!";
                SuggestionFail.text = "Upgrade to get a High Speed Car!";
            }

            else if (helthbar.fillAmount <= 0)
            {
                LevelFailText.text = "Crashed";
                ReasonFail.text = "Oh No! Car 100% damaged.";
                SuggestionFail.text = "Upgrade to a more Powerful Car";
            }
            else if (passengerKilled == true)
            {
                LevelFailText.text = "Passenger Killed";
                ReasonFail.text = "Oh No! You killed a Passenger!";
                SuggestionFail.text = "Upgrade your Car! Get stronger brakes!";
            }
            else if (_DownFall == true)
            {
                LevelFailText.text = "Down Hill";
                ReasonFail.text = "Oh No! You fell off the hill!";
                SuggestionFail.text = "Upgrade your Car for better controls!";
            }
            else if(workerKilled == true)
			{
                LevelFailText.text = "Worker Killed";
                ReasonFail.text = "Oh No! You killed a worker!";
                SuggestionFail.text = "Upgrade your Car! Get stronger brakes!";
            }
            else if (civiliankilled == true)
            {
                LevelFailText.text = "Civilian Killed";
                ReasonFail.text = "Oh No! You killed a civilian!";
                SuggestionFail.text = "Upgrade your Car! Get stronger brakes!";
            }
        }
        else
        {
            // Free mode never checks time, health, passengers or civilians, so only these two
            // causes can appear.
            if (_DownFall == true)
            {
                LevelFailText.text = "Down Hill";
                ReasonFail.text = "Oh No! You fell off the hill!";
                SuggestionFail.text = "Upgrade your Car for better controls!";
            }
            else if (workerKilled == true)
            {
                LevelFailText.text = "Worker Killed";
                ReasonFail.text = "Oh No! You killed a worker!";
                SuggestionFail.text = "Upgrade your Car! Get stronger brakes!";
            }
        }
    }

   
    /// <summary>
    /// Resumes a failed run. It clears the kill and fall flags and the _LevelChk latch, unfreezes
    /// the car and moves it to LastPosition, then brings back the controls hidden by failCondition.
    /// </summary>
    public void Continue()
    {
       print("Continue pressed");
        passengerKilled = false;
        workerKilled = false;
        civiliankilled = false;
        Player.GetComponent<Rigidbody>().isKinematic = false;
        _LevelChk = false;


        _DownFall = false;
        FailBox.SetActive(false);

        Player.transform.position = LastPosition.transform.position;
        Player.transform.rotation = LastPosition.transform.rotation;

        Acceleration.SetActive(true);
        Break.SetActive(true);
        Left.SetActive(true);
        Right.SetActive(true);
        Gear.SetActive(true);
        Controls.SetActive(true);
        
        if (PlayerPrefs.GetString("MODE") == "Challange")
        {
            Comfertbar.SetActive(true);
        }
        
        horn.SetActive(true);
        Camera.SetActive(true);
        pause.SetActive(true);
        speedtext.SetActive(true);
        timeBase.SetActive(true);
        if (PlayerPrefs.GetInt("ControlSelection") == 2)
        {
            SteeringwheelObj.SetActive(true);
        }

        // Only one cause is refilled, with time first. A run that timed out gets 30 s, and a
        // crashed one gets 0.4 health. After a kill or a fall, nothing is refilled. The star slot
        // is not reset, and 30 s is below every level's TimeValue3 (50 at least), so a resumed
        // timed-out run earns one star.
        if (PlayerPrefs.GetString("MODE") == "Challange" && _Finish == false)
        {
            // Less-than-or-equal, as in the fail check, so a run that timed out at exactly zero is
            // refilled too.
            if (TimeValue1 <= 0)
            {
                TimeValue1 = 30;
            }
            else if(helthbar.fillAmount <=0)
			{
                print("bar");
                    helthbar.fillAmount =0.4f;
            }
        }
    }

    /// <summary>
    /// Turns on the scene content and end point for the current level only. Numbers outside 1 to 20
    /// activate nothing.
    /// </summary>
    void LevelController()
    {

        switch (level.levelno)
        {
            case 1:
                Level1.SetActive(true);
                Endpos1.SetActive(true);
                break;

            case 2:
                Level2.SetActive(true);
                Endpos2.SetActive(true);
                break;
            case 3:
                Level3.SetActive(true);
                Endpos3.SetActive(true);
                break;
            case 4:
                Level4.SetActive(true);
                Endpos4.SetActive(true);
                break;
            case 5:
                Level5.SetActive(true);
                Endpos5.SetActive(true);
                break;
            case 6:
                Level6.SetActive(true);
                Endpos6.SetActive(true);
                break;
            case 7:
                Level7.SetActive(true);
                Endpos7.SetActive(true);
                break;
            case 8:
                Level8.SetActive(true);
                Endpos8.SetActive(true);
                break;
            case 9:
                Level9.SetActive(true);
                Endpos9.SetActive(true);
                break;
            case 10:
                Level10.SetActive(true);
                Endpos10.SetActive(true);
                break;
            case 11:
                Level11.SetActive(true);
                Endpos11.SetActive(true);
                break;
            case 12:
                Level12.SetActive(true);
                Endpos12.SetActive(true);
                break;
            case 13:
                Level13.SetActive(true);
                Endpos13.SetActive(true);
                break;
            case 14:
                Level14.SetActive(true);
                Endpos14.SetActive(true);
                break;
            case 15:
                Level15.SetActive(true);
                Endpos15.SetActive(true);
                break;
            case 16:
                Level16.SetActive(true);
                Endpos16.SetActive(true);
                break;
            case 17:
                Level17.SetActive(true);
                Endpos17.SetActive(true);
                break;
            case 18:
                Level18.SetActive(true);
                Endpos18.SetActive(true);
                break;
            case 19:
                Level19.SetActive(true);
                Endpos19.SetActive(true);
                break;
            case 20:
                Level20.SetActive(true);
                Endpos20.SetActive(true);
                break;
            default:
                break;
        }

    }

    void TimeManagement()
    {
        // Called each frame in Challange mode until the run is judged. Elapsed time goes up, and
        // the same deltaTime comes off the remaining time.
        elapsedTime += Time.deltaTime;
        elapsedMin = Mathf.Floor(elapsedTime / 60).ToString("00");
        elapsedSec = Mathf.Floor(elapsedTime % 60).ToString("00");

        TimeValue1 -= Time.deltaTime;
        remainingMin = Mathf.Floor(TimeValue1 / 60).ToString("00");
        remainingSec = Mathf.Floor(TimeValue1 % 60).ToString("00");


        // Flooring a negative time gives "-01", so once the time is below zero the display shows a
        // fixed "00 : 00".
        if (TimeValue1 >= 0)
        {
            TimeValueShow1.text = remainingMin + " : " + remainingSec;
        }
        else
        {
            TimeValueShow1.text = "00" + " : " + "00";
        }


        // Moves to the next slot as thresholds are crossed. For level 1, 200 s left keeps slot 1,
        // 150 s gives slot 2, and 89 s gives slot 3.
        if (TimeValue1 <= TimeValue2 && TimeValue1 >= TimeValue3)

        {
            _Completein_1TimeSlot = false;
            _Completein_2TimeSlot = true;
        }
        else if (TimeValue1 < TimeValue3)

        {
            _Completein_2TimeSlot = false;
            _Completein_3TimeSlot = true;
        }

    }
}

/*
 * Shows Unity Ads placements and grants rewards when a rewarded video finishes. ShowRewardedAd
 * plays the "rewardedVideo" placement with HandleShowResult as its callback; if the placement is
 * not ready, it shows noAdstext and starts noTexthide to hide it again. The reward depends on the
 * name of the GameObject this component sits on: it adds coins in PlayerPrefs, calls into level,
 * or calls into LevelManager. ShowDefaultAd and FreeCashMenu first check the "noAdd" PlayerPrefs
 * value.
 */
using UnityEngine.Advertisements;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class UnityAdsExample : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares one value; ContinueLevel sets it.
    /// </summary>
    public static bool iscontinueads;
    public int buttonIndex;
    public GameObject noAdstext;
    void Start()
    {

    }

    /// <summary>
    /// Waits one second of scaled game time, then hides the no-ads text shown by ShowRewardedAd.
    /// </summary>
    IEnumerator noTexthide()
    {
        yield return new WaitForSeconds(1);
        if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "missionScene")
        {
        }

        noAdstext.SetActive(false);

    }
    public void ShowRewardedAd()
    {
        // When the video is not ready no reward callback runs; the no-ads text shows for a second.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
            Debug.Log("Ads Ready");
        }
        else
        {
            noAdstext.SetActive(true);
            StartCoroutine(noTexthide());
        }
    }

    public  void buttonIndexShow(int index)
    {
        buttonIndex = index;
        // Stored under "btnindex" so the index outlives this object and later scene loads.
        PlayerPrefs.SetInt("btnindex", index);
    }
    private void HandleShowResult(ShowResult result)
    {
        try
        {
            switch (result)
            {
                case ShowResult.Finished:
                    // Compares the host GameObject's name, so the same component gives different
                    // rewards on different buttons; any unmatched name falls through to the plain
                    // 500-coin grant.
                    if(gameObject.name == "yes")
                    {
                        // GetInt returns 0 for a missing key, so the first reward gives 500; a
                        // stored 1200 becomes 1700.
                        PlayerPrefs.SetInt("COIN", PlayerPrefs.GetInt("COIN") + 500);
                        level.levelScript.yesrewards();
                    }
                    else if(gameObject.name == "Claim")
                    {
                        LevelManager._levelManagerInstance.DoubleRewards = true;
                        LevelManager._levelManagerInstance.labelShow();

                    }
                    else if (gameObject.name == "Continue")
                    {
                        print("^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^");
                        LevelManager._levelManagerInstance.Continue();

                    }
                    else
                    {
                        print("else");
                        PlayerPrefs.SetInt("COIN", PlayerPrefs.GetInt("COIN") + 500);


                    }
                    break;

                // Skipped and failed views grant nothing and only log.
                case ShowResult.Skipped:
                    Debug.Log("The ad was skipped before reaching the end.");
                    break;

                case ShowResult.Failed:
                    Debug.LogError("The ad failed to be shown.");
                    break;
            }


        }
        catch (Exception e)
        {
            // Any exception from the reward calls is logged instead of leaving the ads callback.
            Debug.LogError("Exception occured: " + e);
        }


    }

    public  void ContinueLevel(bool isContinueBtn)
    {
        iscontinueads = isContinueBtn;
    }
    public void ShowDefaultAd()
    {
        // A missing "noAdd" key reads as 0, so ads show until the value is set to something else.
        if (PlayerPrefs.GetInt("noAdd") == 0)
        {
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
                
            }
            else
            {
                Debug.Log("Ads not ready for default placement");

            }
        }

    }

    public  void  FreeCashMenu()
    {
        // Only the value 1 suppresses the rewarded ad; any other value, including a missing key,
        // shows it.
        if (PlayerPrefs.GetInt("noAdd") == 1)
        {
          
        }
        else
        {
            ShowRewardedAd();
        }
    }
}

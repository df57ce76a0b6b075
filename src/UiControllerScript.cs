/*
 * Runs the home menu: it seeds a 500 coin balance on first launch, keeps the coin label in step
 * with the stored value, and hides the special offer button once the offer has been used. Its
 * buttons start the game with an optional ad and an async load of GarageScene, open the shop
 * scene, or open an external store page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UiControllerScript : MonoBehaviour {
    public UILabel coinlebel;
    public GameObject specialofferButton,SpecialOfferprompt;
    public GameObject bluebg;

    /// <summary>
    /// Assigned in Start, so it is null for any caller that runs before this object's Start.
    /// </summary>
    public static UiControllerScript _instance;
	public GameObject unlockfullgame;
	public GameObject _loadingScreen;
	AsyncOperation ao = null;

	// Use this for initialization
	void Start () {
		_instance = this;
        // The COIN key is written only when it is absent, so a saved balance is never reset. A
        // balance of zero is kept as it is.
        if (!PlayerPrefs.HasKey("COIN"))
        {
            print("coin");

            PlayerPrefs.SetInt("COIN", 500);

        }
        // GetInt returns 0 for a missing key, so the button stays visible until specialOffer is
        // stored as exactly 1.
        if (PlayerPrefs.GetInt("specialOffer")==1)
        {
            specialofferButton.SetActive(false);
        }
    }
    public void BAckSpecial()
    {
        SpecialOfferprompt.GetComponent<TweenScale>().ResetToBeginning();
        bluebg.SetActive(false);
    }
    // Update is called once per frame
    void Update () {
        // The label is refreshed every frame from PlayerPrefs, so coin changes made by other
        // scripts show up without a callback.
        coinlebel.text = PlayerPrefs.GetInt("COIN").ToString();
    }




	/// <summary>
	/// The coroutine starts the load and only then shows the loading screen. It yields once, and ao
	/// is never polled for progress.
	/// </summary>
	IEnumerator LoadAsynchronously(string levelName)
	{
		ao = SceneManager.LoadSceneAsync(levelName);
		_loadingScreen.SetActive(true);
		yield return null;
	}

	public  void PLAY()
	{


		// An ad is shown only while noAdd is 0. A missing key also reads as 0.
		if(PlayerPrefs.GetInt("noAdd")==0)
		{
			chart_Ads.chart_AdsInstance.ShowAds();
		}
        StartCoroutine(LoadAsynchronously("GarageScene"));

    }
    public void InApp()
    {
       // Stores fromHome under the shop key before the SHOP scene loads, so the value is already
       // saved when that scene starts.
       PlayerPrefs.SetString("shop", "fromHome");
       SceneManager.LoadScene("SHOP");
       
        


    }



    public void option()
    {

    }

    public void moregames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Publisher");
    }

   
}

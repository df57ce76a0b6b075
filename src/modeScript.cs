/*
 * Handles the play-mode menu. Each button stores "Challange" or "Free" under the PlayerPrefs key
 * "MODE", which LevelManager reads, and then loads the mission scene or starts an asynchronous
 * load of "freemode". Escape returns to the garage scene. The free-mode reward sprite and the
 * rewarded ad appear only while "noAdd" is 0.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class modeScript : MonoBehaviour

{
    AsyncOperation ao;
    public GameObject _loadingScreen;
    public GameObject FreeModeRewardSprite;
    UnityAdsExample adobj;
    void Start()
	{
        adobj = GameObject.FindObjectOfType<UnityAdsExample>();
        if(PlayerPrefs.GetInt("noAdd") ==0)
		{
            FreeModeRewardSprite.SetActive(true);
        }
		else
		{
            FreeModeRewardSprite.SetActive(false);
        }
	}

    void Update()
    {

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Back();
        }
    }

    public void ChallangeMode()
    {
        PlayerPrefs.SetString("MODE", "Challange");
        SceneManager.LoadScene("missionScene");

    }
    public void FreeMode()
    {
        PlayerPrefs.SetString("MODE", "Free");
        StartCoroutine(LoadAsynchronously("freemode"));
        if(PlayerPrefs.GetInt("noAdd") == 0)
		{
            adobj.ShowRewardedAd();
        }
        
    }
    public void Back()
    {
        SceneManager.LoadScene("GarageScene");
    }

    IEnumerator LoadAsynchronously(string levelName)
    {
        ao = SceneManager.LoadSceneAsync(levelName);
        _loadingScreen.SetActive(true);


        yield return null;
    }
}

/*
 * Keeps one Chartboost interstitial manager alive across scene loads. Awake destroys any later
 * duplicate, and Start turns on auto-caching and caches the default location. ShowAds plays a
 * cached interstitial if one exists, or otherwise requests caching so a later call can show it.
 */
using UnityEngine;
using ChartboostSDK;


/// <summary>
/// the ads
/// </summary>

public class chart_Ads : MonoBehaviour
{
    public static chart_Ads chart_AdsInstance;


    private void Awake()
    {

        // A copy created when a scene reloads is destroyed at once, so the static reference stays
        // on the first instance.
        if (chart_AdsInstance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
            chart_AdsInstance = this;
        }
    }

    void Start()
    {
        try
        {

            Chartboost.setAutoCacheAds(true);
            Chartboost.cacheInterstitial(CBLocation.Default);

        }
        catch (System.Exception e)
        {

        }

    }

    private void Update()
    {

    }

    public void ShowAds()
    {

        if (Chartboost.hasInterstitial(CBLocation.Default))
        {
            Chartboost.showInterstitial(CBLocation.Default);
            return;
        }
        Chartboost.cacheInterstitial(CBLocation.Default);

    }
}

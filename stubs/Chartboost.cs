// Stand-in for the Chartboost SDK, the interstitial ad service. No ad is fetched or drawn: caching
// makes one interstitial available, and showing one logs it and uses it up.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        readonly string name;

        CBLocation(string name) { this.name = name; }

        public override string ToString() => name;
    }

    public static class Chartboost
    {
        static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();
        static bool autoCache;

        public static void setAutoCacheAds(bool autoCacheAds) => autoCache = autoCacheAds;
        public static void cacheInterstitial(CBLocation location) => cached.Add(location);
        public static bool hasInterstitial(CBLocation location) => cached.Contains(location);

        // With auto-cache on, another interstitial is cached once this one is shown.
        public static void showInterstitial(CBLocation location)
        {
            if (!cached.Remove(location)) return;
            Debug.Log("Chartboost: interstitial at " + location);
            if (autoCache) cached.Add(location);
        }
    }
}

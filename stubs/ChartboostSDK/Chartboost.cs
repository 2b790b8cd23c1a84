// Stand-in for the Chartboost SDK (ChartboostSDK), an ad network that is not rebuilt here: no
// network and no ads, only the caching and the events that the game's scripts use. Caching an
// interstitial succeeds at once; showing one closes it at once, as a user closing the ad would.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        readonly string m_name;

        CBLocation(string name) { m_name = name; }
        public override string ToString() { return m_name; }
    }

    public static class Chartboost
    {
        static readonly HashSet<CBLocation> s_cached = new HashSet<CBLocation>();

        public static event Action<CBLocation> didCacheInterstitial;
        public static event Action<CBLocation> didCloseInterstitial;

        public static void cacheInterstitial(CBLocation location)
        {
            s_cached.Add(location);
            didCacheInterstitial?.Invoke(location);
        }

        public static bool hasInterstitial(CBLocation location) { return s_cached.Contains(location); }

        public static void showInterstitial(CBLocation location)
        {
            if (s_cached.Remove(location))
                didCloseInterstitial?.Invoke(location);
        }
    }
}

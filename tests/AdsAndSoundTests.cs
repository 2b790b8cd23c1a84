/*
 * Tests the custom ads, the Chartboost interstitial and the sound setting. Some tests load a scene
 * in process and inspect its objects; others call RunExample with a scene name, a prefs file and a
 * newline-separated command script, and compare the printed lines. The sound test passes one prefs
 * file to three runs, so a setting written in one run is read by the next.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AdsAndSoundTests : SceneTest
{
    [Fact]
    public void CustomAdsKeepAppsWithIconsAndTakeTurnsWithFullScreenImages()
    {
        Scenes.Menu("TestApps");
        Host.Run(1);
        TGCustomAds ads = Find<TGCustomAds>("TGCustomAds");

        // Two calls to CacheNextFullScreenAds move from Alpha Centauri Explorer to Gamma and back
        // to Alpha Centauri Explorer, so in this list only those two take turns for the
        // full-screen ad.
        Assert.Equal(new[] { "Alpha Centauri Explorer", "Beta", "Gamma", "Delta" }, ads.m_appsWithIcon.Select(a => a.m_title));
        Assert.Equal("Alpha Centauri Explorer", ads.m_appForFullScreenAd.m_title);
        ads.CacheNextFullScreenAds();
        Assert.Equal("Gamma", ads.m_appForFullScreenAd.m_title);
        Assert.Equal("FullScreenAd1", ads.m_appForFullScreenAd.m_fullScreenImageTexture2D.name);
        ads.CacheNextFullScreenAds();
        Assert.Equal("Alpha Centauri Explorer", ads.m_appForFullScreenAd.m_title);
    }

    [Fact]
    public void ChartboostInterstitialIsReadyClosesAndIsCachedAgain()
    {
        // Showing the interstitial closes it and caches it again, so the IsAdsReady sent
        // afterwards prints True.
        string[] output = RunExample("menu", Path.GetTempFileName(), "frames 1\nsend TGCustomAds ShowInterstitial\nsend TGCustomAds IsAdsReady\n");
        Assert.Equal(new[]
        {
            "TGChartboost::didCacheInterstitialEvent: Default",
            "TGCustomAds::OnInterstitialLoaded",
            "TGChartboost::didCloseInterstitialEvent: Default",
            "TGCustomAds::OnInterstitialClosed",
            "TGChartboost::didCacheInterstitialEvent: Default",
            "TGCustomAds::OnInterstitialLoaded",
            "True",
        }, output);
    }

    [Fact]
    public void SoundSettingSurvivesARestartAndTheMusicFollowsIt()
    {
        string prefs = Path.GetTempFileName();
        Assert.Contains("GameController GameController 0 0 playing", RunExample("game", prefs, "frames 1\nshow\n"));
        // No frames are run here; the send alone must write the setting into the shared prefs file
        // before the next game run reads it.
        RunExample("menu", prefs, "send SoundManager SetSoundEnabled false\n");
        Assert.Contains("GameController GameController 0 0 silent", RunExample("game", prefs, "frames 1\nshow\n"));
    }
}

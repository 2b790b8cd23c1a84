/*
 * Drives the menu scene through taps, touches and the back key, and checks the pause dialog, the
 * featured apps, the ads bar, the ticker, the full-screen ad and the button textures. Tap and
 * Touch act at scene coordinates; a screen or dialog is open when GameObject.Find finds it and
 * closed when it gives null.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// Gives the texture on the named object's shared material, the texture the object shows.
    /// </summary>
    static Texture2D Shown(string name)
    {
        return GameObject.Find(name).renderer.sharedMaterial.mainTexture;
    }

    [Fact]
    public void BackKeyPausesTheMenuUntilCancel()
    {
        Scenes.Menu();
        Host.Run(1);
        Back();
        MenuController menu = Find<MenuController>("Menu");
        Assert.True(menu.m_bPaused);
        Back();
        // The second back key must not stack a second dialog on the first.
        Assert.Single(Host.Scene(), o => o.name == "RatingScreen");

        // The button at (-3, -2) is the dialog's cancel, which resumes the menu.
        Tap(-3, -2);
        Host.Run(10);
        Assert.False(menu.m_bPaused);
        Assert.Null(GameObject.Find("RatingScreen"));
    }

    [Fact]
    public void DialogListsTheAppsOpensTheTappedOneAndQuits()
    {
        Scenes.Menu();
        Host.Run(1);
        Back();

        RatingScreenFeaturedApp[] slots = GameObject.Find("RatingScreen").GetComponentsInChildren<RatingScreenFeaturedApp>();
        // Titles are sorted because slot order isn't checked; long texts are cut, 20 characters of
        // a title and 31 of a description, followed by "..".
        Assert.Equal(new[] { "Sky Hopper Deluxe Ed..", "Tiny Racer", "Word Garden" }, slots.Select(s => s.m_appTitle.text).OrderBy(t => t));
        Assert.Contains(slots, s => s.m_appDescription.text == "Hop from cloud to cloud and col..");
        // The app whose icon fills the first slot is found by texture, so the slot tapped at (-5,
        // 2) is checked against its own link.
        TGApp first = Find<TGCustomAds>("TGCustomAds").m_appsWithIcon.Single(a => a.m_imageTexture2D == slots[0].m_image.renderer.material.mainTexture);
        Tap(-5, 2);
        Assert.True(Printed("OpenURL " + first.m_applink));
        Tap(0, -2);
        Assert.True(Printed("Quit"));
    }

    [Fact]
    public void AdsBarShowsTheFirstAppsWithCutTitlesAndOpensTheTappedOne()
    {
        Scenes.Menu("TestApps");
        Host.Run(1);

        // Bar titles are cut shorter, keeping 11 characters before "..".
        Assert.Equal(new[] { "Alpha Centa..", "Beta", "Gamma" }, Find<TGAdsBarController>("AdsBar").m_titles.Select(t => t.text));
        Assert.Equal("AppIcon3", Shown("AppImage3").name);
        Find<TGAdsBarController>("AdsBar").TappedOnButton("AppImage2");
        Assert.True(Printed("OpenURL link-beta"));
    }

    [Fact]
    public void TickerCyclesTheAppsAndOpensTheOneShown()
    {
        Scenes.Menu();
        Host.Run(1);
        Assert.Equal("AppIcon1", Shown("AdTicker").name);
        // After 125 more frames the ticker has moved on to the next icon, and the tap opens the
        // app it now shows.
        Host.Run(125);
        Assert.Equal("AppIcon2", Shown("AdTicker").name);
        Tap(6, 3);
        Assert.True(Printed("OpenURL market://details?id=com.example.wordgarden"));
    }

    [Theory]
    [InlineData("FullScreenAdImageButton")]
    [InlineData("CloseButton")]
    [InlineData("Escape")]
    public void FullScreenAdShowsAndCloses(string closeBy)
    {
        Scenes.Menu();
        Host.Run(1);
        FullScreenAdController ad = Find<FullScreenAdController>("FullScreenAd");
        TGCustomAds ads = Find<TGCustomAds>("TGCustomAds");
        ad.ShowAds(true);
        // The ad is shown by moving it to x 0 and hidden by moving it to -100, not by deactivating
        // it.
        Assert.Equal(0, ad.transform.position.x);
        Assert.Equal("FullScreenAd1", Shown("FullScreenAdImageButton").name);
        Assert.True(ads.m_fullScreenAdsReady);

        if (closeBy == "Escape")
            Back();
        else if (closeBy == "CloseButton")
            Tap(4.5f, 3);
        else
            Tap(0, 0);
        Assert.Equal(-100, ad.transform.position.x);
        Assert.True(Printed("TGCustomAds::OnCustomFullScreenAdClose"));
        Assert.Equal(closeBy == "FullScreenAdImageButton", Printed("OpenURL market://details?id=com.example.skyhopper"));
    }

    [Fact]
    public void WithNoAppsNothingIsPromoted()
    {
        // A list name that doesn't exist leaves no apps, so the bar, the ticker, the full-screen
        // ad and the dialog's apps panel stay hidden or absent.
        Scenes.Menu("NoSuchList");
        Host.Run(200);
        Assert.Null(GameObject.Find("AppImage1"));
        Assert.False(Find<TGAdsBarController>("AdsBar").m_bVisible);
        Assert.False(GameObject.Find("AdTicker").renderer.enabled);
        FullScreenAdController ad = Find<FullScreenAdController>("FullScreenAd");
        ad.ShowAds(true);
        Assert.Equal(-100, ad.transform.position.x);
        Assert.False(ad.m_bAdsDisplaying);

        Back();
        Assert.Null(GameObject.Find("Apps"));
        Assert.Equal(1.5f, GameObject.Find("Dialog").transform.position.y);
    }

    [Fact]
    public void TouchesActOnlyWhenPressAndReleaseMeetOnOneButton()
    {
        Scenes.Menu();
        Host.Run(1);
        Back();
        // Set to Android so the scene reads the touches sent below.
        Application.platform = RuntimePlatform.Android;
        // A canceled touch, and a press on one button released on another, do nothing and leave no
        // button pressed.
        Touch(TouchPhase.Began, 0, -2);
        Touch(TouchPhase.Canceled, 0, -2);
        Touch(TouchPhase.Began, 0, -2);
        Touch(TouchPhase.Ended, -3, -2);
        Assert.False(Printed("Quit"));
        Assert.False(Find<ButtonState>("QuitButton").m_bPressed);
        Assert.True(Find<MenuController>("Menu").m_bPaused);

        Touch(TouchPhase.Began, -3, -2);
        Touch(TouchPhase.Ended, -3, -2);
        Assert.False(Find<MenuController>("Menu").m_bPaused);
    }

    static void Touch(TouchPhase phase, float x, float y)
    {
        Host.Touch(phase, new Vector2(x, y));
        Host.Run(1);
    }

    [Fact]
    public void ButtonsShowThePressedTextureAndTogglesFlipOnlyWhenPressed()
    {
        Scenes.Menu();
        Host.Run(1);
        Back();
        ButtonState slot = Find<ButtonState>("FeaturedApp1");
        slot.m_texture1 = new Texture2D(1, 1);
        slot.m_texture2 = new Texture2D(1, 1);
        // After the tap the pressed texture shows for one frame, then the first texture comes
        // back.
        Host.Tap(new Vector3(-5, 2, 0));
        Host.Run(1);
        Assert.Same(slot.m_texture2, Shown("FeaturedApp1"));
        Host.Run(1);
        Assert.Same(slot.m_texture1, Shown("FeaturedApp1"));

        ButtonState sound = Find<ButtonState>("SoundButton");
        Assert.Equal(1, sound.m_state);
        // A toggle doesn't flip on press; state 1 shows SoundOn, the release flips it to SoundOff,
        // and SetState(1) shows SoundOn again.
        sound.TouchDown();
        Assert.Equal("SoundOn", Shown("SoundButton").name);
        sound.TouchUp();
        Assert.Equal("SoundOff", Shown("SoundButton").name);
        sound.SetState(1);
        Assert.Equal("SoundOn", Shown("SoundButton").name);
    }
}

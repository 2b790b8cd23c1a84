// The menu and game scenes, built in code from the game's own classes as the engine would load
// them from its scene files (which are not written). The example program and the tests build their
// scenes here.
using UnityEngine;

public static class Scenes
{
    static readonly Vector3 one = new Vector3(1, 1, 1);

    static GameObject Make(string name, string tag, Transform parent, Vector3 position, Vector3 scale)
    {
        GameObject o = new GameObject(name);
        o.tag = tag;
        // The parent is set before the local position, so the position counts as an offset from
        // the parent; the other order would keep it as a world position.
        o.transform.parent = parent;
        o.transform.localPosition = position;
        o.transform.localScale = scale;
        return o;
    }

    static GameObject Button(string name, Transform parent, Vector3 position, Vector3 scale)
    {
        // Show counts an object as tappable only when it has both the "Button" tag and a Collider.
        GameObject button = Make(name, "Button", parent, position, scale);
        button.AddComponent<ButtonState>();
        button.AddComponent<Collider>();
        button.AddComponent<Renderer>();
        return button;
    }

    static TextMesh Text(string name, Transform parent, Vector3 position)
    {
        return Make(name, "Untagged", parent, position, one).AddComponent<TextMesh>();
    }

    static GameObject Prefab(string name, Vector3 position, Vector3 scale)
    {
        GameObject prefab = Host.Prefab(name);
        // Instantiate(original) places each copy at this position and copies this scale, and every
        // copy gets the Renderer added here.
        prefab.transform.position = position;
        prefab.transform.localScale = scale;
        prefab.AddComponent<Renderer>();
        return prefab;
    }

    /// <summary>
    /// The cross-promotion object, with its app list read from Resources.
    /// </summary>
    static void CustomAds(string appList)
    {
        GameObject ads = Make("TGCustomAds", "TGCustomAds", null, Vector3.zero, one);
        ads.AddComponent<TGCustomAds>().m_appListFile = appList;
        ads.AddComponent<TGChartboost>();
    }

    /// <summary>
    /// The rate-or-quit dialog: three app slots above, Cancel, Quit and Review below.
    /// </summary>
    public static GameObject RatingScreen()
    {
        GameObject root = Host.Prefab("RatingScreen");
        // The dialog sits at z = -15, between the menu camera at -20 and the full-screen ad at
        // -10.
        root.transform.position = new Vector3(0, 0, -15);
        RatingScreenController rating = root.AddComponent<RatingScreenController>();
        rating.m_appUX = Make("Apps", "Untagged", root.transform, new Vector3(0, 2, 0), one);
        rating.m_AppGOs = new RatingScreenFeaturedApp[3];
        for (int i = 0; i < 3; i++)
        {
            // The slots sit at x = -5, 0 and 5 and are each 4 wide, so 1 unit lies between
            // neighbours (-3 to -2, 2 to 3).
            GameObject slot = Button("FeaturedApp" + (i + 1), rating.m_appUX.transform, new Vector3(-5 + 5 * i, 0, 0), new Vector3(4, 2, 1));
            RatingScreenFeaturedApp app = slot.AddComponent<RatingScreenFeaturedApp>();
            app.m_appTitle = Text("Title", slot.transform, new Vector3(0.5f, 0.5f, 0));
            app.m_appDescription = Text("Description", slot.transform, new Vector3(0.5f, -0.5f, 0));
            app.m_image = Make("Image", "Untagged", slot.transform, new Vector3(-1.5f, 0, 0), one);
            app.m_image.AddComponent<Renderer>();
            rating.m_AppGOs[i] = app;
        }
        rating.m_dialogUX = Make("Dialog", "Untagged", root.transform, new Vector3(0, -2, 0), one);
        // World positions add the parents', so CancelButton sits at (-3, -2, -15).
        rating.m_cancelButton = Button("CancelButton", rating.m_dialogUX.transform, new Vector3(-3, 0, 0), new Vector3(2, 1, 1));
        rating.m_quitButton = Button("QuitButton", rating.m_dialogUX.transform, new Vector3(0, 0, 0), new Vector3(2, 1, 1));
        rating.m_reviewButton = Button("ReviewButton", rating.m_dialogUX.transform, new Vector3(3, 0, 0), new Vector3(2, 1, 1));
        return root;
    }

    /// <summary>
    /// The menu: the ads bar at y = -4 (x = -3, 0, 3), the ticker at (6, 3), the sound toggle at
    /// (-6, 3), and the full-screen ad, which shows at x = 0 with its close button at (4.5, 3).
    /// </summary>
    public static void Menu(string appList = "TGApps")
    {
        Make("MainCamera", "MainCamera", null, new Vector3(0, 0, -20), one).AddComponent<Camera>();
        CustomAds(appList);
        Make("Menu", "MenuController", null, Vector3.zero, one).AddComponent<MenuController>().m_ratingScreenPrefab = RatingScreen();

        TGAdsBarController adsBar = Make("AdsBar", "Untagged", null, new Vector3(0, -4, -5), one).AddComponent<TGAdsBarController>();
        adsBar.m_buttons = new GameObject[3];
        adsBar.m_titles = new TextMesh[3];
        for (int i = 0; i < 3; i++)
        {
            // The images sit at x = -3, 0 and 3 with their titles 1.5 below, at world y -4 and
            // -5.5.
            adsBar.m_buttons[i] = Button("AppImage" + (i + 1), adsBar.transform, new Vector3(-3 + 3 * i, 0, 0), new Vector3(2, 2, 1));
            adsBar.m_titles[i] = Text("AppTitle" + (i + 1), adsBar.transform, new Vector3(-3 + 3 * i, -1.5f, 0));
        }

        GameObject ticker = Make("AdTicker", "TGAdTicker", null, new Vector3(6, 3, -5), new Vector3(2, 2, 1));
        ticker.AddComponent<TGAdTicker>();
        ticker.AddComponent<Collider>();
        ticker.AddComponent<Renderer>();

        FullScreenAdController fullScreenAd = Make("FullScreenAd", "Untagged", null, new Vector3(0, 0, -10), one).AddComponent<FullScreenAdController>();
        // The close button's local z = -1 puts it at world z -11, one unit in front of the image.
        fullScreenAd.m_imageGO = Button("FullScreenAdImageButton", fullScreenAd.transform, Vector3.zero, new Vector3(8, 5, 1));
        Button("CloseButton", fullScreenAd.transform, new Vector3(4.5f, 3, -1), one);

        ButtonState soundToggle = Button("SoundButton", null, new Vector3(-6, 3, -5), one).GetComponent<ButtonState>();
        soundToggle.m_isToggle = true;
        soundToggle.m_texture1 = new Texture2D(1, 1) { name = "SoundOn" };
        soundToggle.m_texture2 = new Texture2D(1, 1) { name = "SoundOff" };
        Make("SoundManager", "Untagged", null, Vector3.zero, one).AddComponent<SoundManager>();
        Make("Sprites", "Untagged", null, Vector3.zero, one).AddComponent<BackWork>().atlasJSONs = new[] { "Sprites" };
    }

    /// <summary>
    /// Obstacles of each pattern as (track, x offset) pairs; the last is the pattern's last child.
    /// Only the third pattern blocks the player's track 2.
    /// </summary>
    static readonly int[][] s_patterns =
    {
        new[] { 1, 0, 3, 0, 4, 4 },
        new[] { 1, 0, 4, 0, 3, 4 },
        new[] { 2, 0, 4, 0, 1, 4 },
        new[] { 1, 0, 3, 3, 4, 6 },
        new[] { 4, 0, 3, 3, 1, 6 },
        new[] { 1, 0, 3, 0, 4, 5 },
        new[] { 3, 0, 4, 2, 1, 4 },
        new[] { 1, 0, 4, 0, 3, 6 },
    };

    static GameObject Pattern(int index, GameController game)
    {
        float[] trackY = { game.m_track1Y, game.m_track2Y, game.m_track3Y, game.m_track4Y };
        float[] trackZ = { game.m_track1Z, game.m_track2Z, game.m_track3Z, game.m_track4Z };
        GameObject pattern = Host.Prefab("Pattern" + (index + 1));
        // The layout is read as pairs: { 1, 0, 3, 0, 4, 4 } gives track 1 at x 0, track 3 at x 0
        // and track 4 at x 4.
        int[] layout = s_patterns[index];
        for (int i = 0; i < layout.Length; i += 2)
        {
            // Track numbers run 1 to 4; any other value indexes outside trackY and throws.
            int track = layout[i] - 1;
            GameObject obstacle = Make("Obstacle", "Untagged", pattern.transform, new Vector3(layout[i + 1], trackY[track], trackZ[track]), one);
            obstacle.AddComponent<Renderer>();
            obstacle.AddComponent<Collider>();
            // This is true only for the last pair, at i = layout.Length - 2 (4 for six numbers).
            obstacle.AddComponent<Opponent>().m_bLastChild = i == layout.Length - 2;
        }
        return pattern;
    }

    /// <summary>
    /// The run: the player on track 2 with the main camera as its child, the background camera,
    /// and every prefab that GameController instantiates.
    /// </summary>
    public static void Game(string appList = "TGApps")
    {
        CustomAds(appList);
        GameObject controller = Make("GameController", "GameController", null, Vector3.zero, one);
        // This AudioSource is what Show reports as playing or silent for GameController.
        controller.AddComponent<AudioSource>();
        GameController game = controller.AddComponent<GameController>();
        game.m_speed = 12;
        game.m_backCameraSpeed = 4;
        game.m_paternDistance = 10;
        game.m_backLayer2Start = -20;
        game.m_backLayer3Start = -20;
        // These are set before the patterns are built, since Pattern reads the track values when
        // it places obstacles.
        game.m_track2Y = -0.5f;
        game.m_track3Y = -1;
        game.m_track4Y = -1.5f;

        GameObject player = Make("Player", "Player", null, new Vector3(0, game.m_track2Y, game.m_track2Z), one);
        player.AddComponent<PlayerController>();
        player.AddComponent<Collider>();
        game.m_player = player;
        game.m_Character = player;
        // The camera is a child of the player, so it follows it at the offset (5, 2, -20).
        GameObject camera1 = Make("MainCamera", "MainCamera", player.transform, new Vector3(5, 2, -20), one);
        game.m_camera1 = camera1.AddComponent<Camera>();
        game.m_camera2 = Make("BackCamera", "Untagged", null, new Vector3(5, 2, -30), one).AddComponent<Camera>();
        // The score texts are children of the camera, so they move with it.
        game.m_scoreTextMesh = Text("Score", camera1.transform, new Vector3(-7, 3, 10));
        game.m_highScoreTextMesh = Text("Best", camera1.transform, new Vector3(-7, 2, 10));

        game.m_road1Prefab = Prefab("Road", new Vector3(0, -2.5f, -5), new Vector3(20, 1, 1));
        game.m_backLayer2Prefab = Prefab("BackLayer2", new Vector3(0, 1, 5), new Vector3(20, 4, 1));
        game.m_backLayer3PreFab = Prefab("BackLayer3", new Vector3(0, 0, 8), new Vector3(20, 6, 1));
        game.m_groundLayerPreFab = Prefab("Ground", new Vector3(0, -4, -4), new Vector3(20, 1, 1));
        game.m_cloudePrefab1 = Prefab("Cloud1", new Vector3(0, 6, 10), new Vector3(2, 1, 1));
        game.m_cloudePrefab2 = Prefab("Cloud2", new Vector3(0, 6, 10), new Vector3(2, 1, 1));
        game.m_cloudePrefab3 = Prefab("Cloud3", new Vector3(0, 6, 10), new Vector3(2, 1, 1));
        game.m_cloudePrefab4 = Prefab("Cloud4", new Vector3(0, 6, 10), new Vector3(2, 1, 1));
        game.m_cloudePrefab5 = Prefab("Cloud5", new Vector3(0, 6, 10), new Vector3(2, 1, 1));
        game.m_GoldCoin = Prefab("GoldCoin", Vector3.zero, one);
        // Rows 3 to 7 of s_patterns go to m_patern6Prefab through m_patern10Prefab.
        game.m_patern1Prefab = Pattern(0, game);
        game.m_patern2Prefab = Pattern(1, game);
        game.m_patern3Prefab = Pattern(2, game);
        game.m_patern6Prefab = Pattern(3, game);
        game.m_patern7Prefab = Pattern(4, game);
        game.m_patern8Prefab = Pattern(5, game);
        game.m_patern9Prefab = Pattern(6, game);
        game.m_patern10Prefab = Pattern(7, game);
        game.m_ratingScreenPrefab = RatingScreen();
    }
}

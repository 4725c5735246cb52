// Unity's part of loading a scene: each scene laid out in code, as its scene file would be, with
// every field that the scripts read wired to an object. Art and sound are blank placeholders
// with a name. The tests open these same layouts.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public static class Scenes
{
    /// <summary>
    /// Engine.Load looks scenes up by these names and runs the layout while its layout flag is set,
    /// so nothing set here is printed and no script wakes until Load activates the layout's new
    /// root objects afterwards.
    /// </summary>
    public static void Register()
    {
        // Program.Open loads this scene by name and runs frames until the main menu scene is
        // active.
        Engine.Register("Splash", Splash);
        Engine.Register(GameConstants.MainMenuScene, MainMenu);
        Engine.Register(GameConstants.GamePlayScene, Gameplay);
        Engine.Register("Example", () => Add<exampleScript>("Example"));
    }

    /// <summary>
    /// Engine.Activate skips any script whose object is not active in the hierarchy, so passing
    /// active false keeps this object's scripts asleep when the scene opens.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.SetParent(parent?.transform);
        o.SetActive(active);
        return o;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component => Obj(name, parent, active).AddComponent<T>();

    /// <summary>
    /// A placeholder with only a name, which AudioSource.Play prints.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    static void Splash()
    {
        Add<GameSplash>("Splash").videoName = "Intro.mp4";
        // The SDK's inspector holds the bundle identifier: the prefix that the store item ids share.
        Add<ConsoliAds>("ConsoliAds").bundleIdentifier = GameConstants.UnlockAll.Substring(0, GameConstants.UnlockAll.LastIndexOf('.'));
    }

    static void MainMenu()
    {
        // The dialogs below are inactive roots, so none of their scripts wake when the menu opens;
        // the offers, coin text, store and sound objects are active.
        var menu = Add<MainMenu>("MainMenu");
        menu.levelSelectionObj = Obj("LevelSelection", null, false);
        // Only Level 1 starts active because allShown is false; every button calls
        // menu.LevelSelected with its zero-based index.
        menu.levels = LevelButtons(menu.levelSelectionObj, menu.LevelSelected, false);
        menu.vehicleSelectionObj = Obj("VehicleSelection", null, false);
        menu.bicycles = Obj("Bicycles", menu.vehicleSelectionObj).transform;
        // Each lock is its bike's only child: Bicycle 1 is active with its lock hidden, while
        // Bicycles 2 and 3 start hidden with their locks active.
        for (int i = 1; i <= 3; i++)
            Obj("Bicycle " + i + " Lock", Obj("Bicycle " + i, menu.bicycles.gameObject, i == 1), i > 1);
        menu.PreviousBikeButton = Obj("PreviousBike", menu.vehicleSelectionObj);
        menu.NextBikeButton = Obj("NextBike", menu.vehicleSelectionObj);
        menu.BuyButton = Obj("BuyButton", menu.vehicleSelectionObj);
        menu.buyText = Add<Text>("BuyText", menu.vehicleSelectionObj);
        menu.loadingScreenObj = Obj("LoadingScreen", null, false);
        menu.rateUsDialogObj = Obj("RateUsDialog", null, false);
        menu.aboutUsDialogObj = Obj("AboutUsDialog", null, false);
        menu.UnlockAllObj = Obj("UnlockAllOffer");
        menu.RemoveAdsObj = Obj("RemoveAdsOffer");
        menu.InAppSheet = Obj("InAppSheet", null, false);
        menu.msg = Obj("NotEnoughCoinsMessage", null, false);
        menu.coinText = Add<Text>("CoinText");
        // Each scene makes its own store; PELDERIXInAppPurchases.restorePurchases reads the items
        // from the first active one it finds.
        menu.pelderixInApp = Store();
        menu.policies = new MainMenu.PrivacyPolicies();
        var sound = Add<MainMenuSoundManager>("MainMenuSoundManager");
        sound.SoundAudioSource = Add<AudioSource>("SoundSource");
        sound.MusicAudioSource = Add<AudioSource>("MusicSource");
        sound.buttonClickSound = Clip("Click");
        sound.menuMusic = Clip("MenuMusic");
        sound.Bell = Clip("Bell");
        Add<WatchVideoWrapper>("WatchVideoWrapper");
        Add<Skybox>("Main Camera");
        Weather();
    }

    static void Gameplay()
    {
        var game = Add<Gameplay>("Gameplay");
        // Three inactive bikes share the player tag and each gets a Collider; Program's enter and
        // exit commands pass the player-tagged object's Collider as the one entering.
        game.Bikes = Enumerable.Range(1, 3).Select(i => Add<Rigidbody>("Bike " + i, null, false).gameObject).ToArray();
        foreach (var bike in game.Bikes)
        {
            bike.tag = GameConstants.PlayerTag;
            bike.AddComponent<Collider>();
        }
        game.levels = new Gameplay.Level[GameConstants.NumberOfLevels];
        for (int i = 0; i < game.levels.Length; i++)
        {
            // Each track starts inactive with its checkpoints and celebration under it, while its
            // start marker is a separate active root. Level index i starts at x = 100·i turned
            // 10·i degrees about y, so i = 2 starts at (200, 0, 0) facing 20 degrees.
            var track = Obj("Track " + (i + 1), null, false);
            var start = Obj("Start " + (i + 1)).transform;
            start.position = new Vector3(100 * i, 0, 0);
            start.eulerAngles = new Vector3(0, 10 * i, 0);
            var checkPoints = Obj("Checkpoints " + (i + 1), track);
            for (int j = 1; j <= 3; j++)
            {
                // Every track gets three checkpoints, each carrying its own AudioSource with a
                // bell clip, a minimap item and a Collider.
                var checkpoint = Add<Checkpoint>("Checkpoint " + j, checkPoints);
                checkpoint.checkpointSound = checkpoint.gameObject.AddComponent<AudioSource>();
                checkpoint.checkpointSound.clip = Clip("CheckpointBell");
                checkpoint.gameObject.AddComponent<bl_MiniMapItem>();
                checkpoint.gameObject.AddComponent<Collider>();
            }
            game.levels[i] = new Gameplay.Level { startingLocation = start, levelObject = track, checkPoints = checkPoints, celebration = Obj("Celebration " + (i + 1), track, false) };
        }

        // Both panels are made first so the dialog fields can hang children on them: the unlock
        // offer and all level buttons under the panel, the two toggle images under settings.
        var levelPanel = Obj("LevelPanel", null, false);
        var settings = Obj("Settings", null, false);
        game.dialogs = new Gameplay.Dialogs
        {
            PauseMenu = Obj("PauseMenu", null, false),
            levelComplete = Obj("LevelComplete", null, false),
            levelFailed = Obj("LevelFailed", null, false),
            loadingScreen = Obj("LoadingScreen", null, false),
            levelObjective = Obj("ObjectiveDialog", null, false),
            levelSelection = new Gameplay.Dialogs.LevelSelection { levelSelectionObj = levelPanel, InAppSheet = Obj("InAppSheet", null, false), unlockAllLevels = Obj("UnlockAllOffer", levelPanel), levels = LevelButtons(levelPanel, game.LevelSelected, true) },
            settings = new Gameplay.Dialogs.SettingsClass { Settings = settings, musicImage = Add<Image>("MusicToggle", settings), soundImage = Add<Image>("SoundToggle", settings), ON = new Sprite { name = "ON" }, OFF = new Sprite { name = "OFF" } }
        };
        // The objective text lives inside the inactive objective dialog.
        game.objectiveText = Add<Text>("ObjectiveText", game.dialogs.levelObjective);

        // The same AllButtons root holds the bike and stunt button groups and is also handed to
        // the cutscene.
        var allButtons = Obj("AllButtons");
        game.BikeButtons = Obj("BikeButtons", allButtons);
        game.StuntsButtons = Obj("StuntsButtons", allButtons);
        game.stunts = new Gameplay.Stunts { Flip180 = Obj("Flip180Button", game.StuntsButtons), BunnyHop = Obj("BunnyHopButton", game.StuntsButtons) };
        game.BossterFiller = Add<Image>("BoosterBar", game.BikeButtons);
        // The camera carries SmoothFollow and a Skybox and is shared with the cutscene.
        game.mainCamera = Add<SmoothFollow>("Main Camera").gameObject;
        game.mainCamera.AddComponent<Skybox>();
        var map = Add<bl_MiniMap>("MapCanvas").gameObject;
        map.tag = GameConstants.MapTag;
        var cutscene = Add<CutsceneManager>("Cutscene");
        cutscene.MainCamera = game.mainCamera;
        cutscene.allButtons = allButtons;
        cutscene.Map = map;
        // The skip button is a child of the cutscene; game.CutSceneButton receives the cutscene
        // object itself, not the skip button's object.
        cutscene.SkipButton = Add<Button>("SkipButton", cutscene.gameObject);
        cutscene.cutsceneButton = cutscene.SkipButton.gameObject;
        game.CutSceneButton = cutscene.gameObject;

        var coins = Obj("Coins", null, false);
        // Five coins, each a CoinsManager with a Collider, sit under an inactive Coins root; the
        // coin animation starts inactive and the coin bar, holding the coin text, starts active.
        for (int j = 1; j <= 5; j++)
            Add<CoinsManager>("Coin " + j, coins).gameObject.AddComponent<Collider>();
        game.coinsObj = new Gameplay.Coins { coinAnimation = Add<DisableAnimation>("CoinAnimation", null, false).gameObject, coinBar = Obj("CoinBar"), CoinObject = coins };
        game.coinsObj.coinText = Add<Text>("CoinText", game.coinsObj.coinBar);

        // The praise object starts inactive, with one Good sprite and one Bad sprite.
        var praise = Add<AppreciationText>("Appreciation", null, false);
        praise.gameObject.AddComponent<Image>();
        praise.Good = new[] { new Sprite { name = "Awesome" } };
        praise.Bad = new[] { new Sprite { name = "Oops" } };
        game.AppreciationTextObj = praise.gameObject;
        // A bare root whose transform is handed to the script.
        game.savedTransform = Obj("SavedTransform").transform;
        // The bike controller's two scripts share one object.
        Add<controlHub>("BikeController").gameObject.AddComponent<keyboardControls>();

        var sound = Add<SoundManager>("SoundManager");
        // Each channel has its own AudioSource object, named so that Play and mute lines show
        // which channel acted.
        sound.biCycleAudioSource = Add<AudioSource>("BikeSource");
        sound.SoundAudioSource = Add<AudioSource>("SoundSource");
        sound.MusicAudioSource = Add<AudioSource>("MusicSource");
        sound.VoiceOverAudioSource = Add<AudioSource>("VoiceOverSource");
        sound.buttonClickSound = Clip("Click");
        sound.chainSound = Clip("Chain");
        sound.raceSound = Clip("Race");
        sound.levelSuccessMusic = Clip("SuccessMusic");
        sound.levelFailMusic = Clip("FailMusic");
        sound.menuMusic = Clip("MenuMusic");
        sound.gamePlayMusic = Clip("GameplayMusic");
        sound.gotHitSounds = new[] { Clip("Hit") };
        sound.voiceOverSounds = new[] { Clip("WellDone") };

        var rain = Add<RotateMe>("Rain", null, false);
        rain.particles = new[] { rain.gameObject.AddComponent<ParticleSystem>() };
        // The Gameplay scene also gets a WeatherSystem, and its Rain is the inactive object whose
        // RotateMe holds the one ParticleSystem.
        Weather().Rain = rain.gameObject;
        // Water and Ramp are active roots, so Program's enter and exit commands can find them by
        // these names and send trigger messages to LevelFail and AutoStunts.
        Add<LevelFail>("Water").gameObject.AddComponent<Collider>();
        Add<AutoStunts>("Ramp").gameObject.AddComponent<Collider>();
        Add<Stunts>("Stunts");
        Add<LevelFinisher>("LevelFinisher");
        game.pelderixInApp = Store();
        Add<WatchVideoWrapper>("WatchVideoWrapper");
    }

    /// <summary>Level buttons "Level 1".."Level 10", each calling select with its index, child 1 its lock.</summary>
    static GameObject LevelButtons(GameObject parent, Action<int> select, bool allShown)
    {
        // All buttons go under one Levels object, which is returned.
        var levels = Obj("Levels", parent);
        for (int i = 0; i < GameConstants.NumberOfLevels; i++)
        {
            // The copy is needed: a C# for loop shares one i across iterations, so capturing i
            // would make every button pass NumberOfLevels.
            int index = i;
            // Made with the GameObject constructor so the Button exists from the start; its parent
            // is set afterwards.
            var button = new GameObject("Level " + (i + 1), typeof(RectTransform), typeof(Button));
            button.transform.SetParent(levels.transform);
            // With allShown false, only Level 1 (i = 0) is active.
            button.SetActive(allShown || i == 0);
            // Engine.Click runs onClick only while the button is active, enabled and interactable;
            // clicking Level 3 calls select(2).
            button.GetComponent<Button>().onClick.AddListener(() => select(index));
            Obj("Level " + (i + 1) + " Picture", button);
            Obj("Level " + (i + 1) + " Lock", button);
        }
        return levels;
    }

    static PELDERIXInAppPurchases Store()
    {
        var store = Add<PELDERIXInAppPurchases>("Store");
        // restorePurchases answers PurchaseCanceled for each item in this order, RemoveAds then
        // UnlockAll.
        store.SKUS = new[] { new PELDERIXInAppPurchases.SKU { ID = GameConstants.RemoveAds }, new PELDERIXInAppPurchases.SKU { ID = GameConstants.UnlockAll } };
        return store;
    }

    /// <summary>A WeatherSystem with one weather a WeatherType, and the light that it turns.</summary>
    static WeatherSystem Weather()
    {
        var weather = Add<WeatherSystem>("WeatherSystem");
        // The light sits on its own root named Directional Light.
        weather.Light = Add<Light>("Directional Light").gameObject;
        // One weather per WeatherType value in value order; the red channel of each gradient is
        // the type's value over 4, so the type with value 2 gets a sky of (0.5, 0.5, 1), equator
        // (0.5, 0.4, 0.8) and ground (0.5, 0.3, 0.2).
        weather.weathers = Enum.GetValues<WeatherSystem.WeatherType>().Select(type => new WeatherSystem.Weather
        {
            weatherType = type,
            skybox = new Material { name = type + " Sky" },
            skyGradient = new Color((int)type / 4f, 0.5f, 1f),
            equatorGradient = new Color((int)type / 4f, 0.4f, 0.8f),
            groundGradient = new Color((int)type / 4f, 0.3f, 0.2f)
        }).ToArray();
        return weather;
    }
}

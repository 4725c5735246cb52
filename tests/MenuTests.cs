/*
 * xUnit facts for the splash, main menu and the ad SDK's sample screen: each opens the menu with
 * Play.Menu and optional PlayerPrefs pairs. Each then drives it with Play.Do steps, direct calls
 * such as PurchaseSuccessful, or Engine.Run and Engine.Frame to let time pass, and checks active
 * objects, stored prefs and the engine's printed lines for audio, ads, store, URLs and scenes.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The splash, the main menu and the ad SDK's sample screen.</summary>
public class MenuTests
{
    /// <summary>
    /// The UnlockAll product id without its last dotted part: an id a.b.c.d gives a.b.c, whose
    /// second part, b, is the publisher in the search URL checked in the rate-dialog fact.
    /// </summary>
    static readonly string Bundle = GameConstants.UnlockAll.Substring(0, GameConstants.UnlockAll.LastIndexOf('.'));

    /// <summary>
    /// Level card i is child i of the menu's levels object; a card's child 1 is expected active
    /// exactly when that level is locked.
    /// </summary>
    static Button Card(MainMenu menu, int index) => menu.levels.transform.GetChild(index).GetComponent<Button>();

    [Fact]
    public void SplashPlaysTheMovieThenOpensTheMenu()
    {
        Play.Menu();
        int movie = Engine.Printed.IndexOf("[movie] Intro.mp4 plays until a touch");
        // The movie line must be printed, at index 0 or later, and not after the line for the main
        // menu opening.
        Assert.InRange(movie, 0, Engine.Printed.IndexOf("[scene] MainMenu opened"));
        Assert.Equal(GameConstants.MainMenuScene, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MenuShowsSavedCoinsLocksOffersAndMusicThenTheBanner()
    {
        var menu = Play.Menu((GameConstants.Coins, 120), (GameConstants.LevelsUnlocked, 3), (GameConstants.RemoveAds, 1));
        Assert.Equal("120", menu.coinText.text);
        for (int i = 0; i < GameConstants.NumberOfLevels; i++)
        {
            // With 3 unlocked, cards 0 to 2 take clicks and cards 3 onward show their lock.
            Assert.Equal(i < 3, Card(menu, i).interactable);
            Assert.Equal(i >= 3, Card(menu, i).transform.GetChild(1).gameObject.activeSelf);
        }
        Assert.False(menu.RemoveAdsObj.activeSelf);
        Assert.True(menu.UnlockAllObj.activeSelf);
        Assert.True(Play.Saw("[audio] MusicSource plays MenuMusic in a loop"));
        // The banner appears between 1.9 and 2.1 s after the menu opens, together with the screen
        // log.
        Engine.Run(1.9f);
        Assert.False(Play.Saw("[ads] banner shown"));
        Engine.Run(0.2f);
        Assert.True(Play.Saw("[ads] banner shown") && Play.Saw("[ads] screen logged: Main Menu"));
    }

    [Fact]
    public void MusicOffPlaysNothingAndSourcesFollowTheSettings()
    {
        var menu = Play.Menu((GameConstants.Music, 0), (GameConstants.Sound, 0), (GameConstants.LevelsUnlocked, 10));
        var sound = Play.Find<MainMenuSoundManager>();
        Assert.Null(sound.MusicAudioSource.clip);
        Assert.True(sound.MusicAudioSource.mute && sound.SoundAudioSource.mute);
        Assert.False(menu.UnlockAllObj.activeSelf);
        // The music source follows the stored setting within one frame, without reopening the
        // menu.
        PlayerPrefs.SetInt(GameConstants.Music, 1);
        Engine.Frame();
        Assert.False(sound.MusicAudioSource.mute);
    }

    [Fact]
    public void ThirdVisitOpensTheRateDialogAndRateUsOpensTheStorePage()
    {
        // Each menu opening raises RateUsCounter by one; the stored 2 becomes 3 here, and the
        // dialog appears between 0.9 and 1 s after opening.
        var menu = Play.Menu((GameConstants.RateUsCounter, 2));
        Play.Do("wait 0.9");
        Assert.False(menu.rateUsDialogObj.activeSelf);
        Play.Do("wait 0.1");
        Assert.True(menu.rateUsDialogObj.activeSelf);
        // RateUs opens the store page for Bundle and stores RateUs 1; after these calls the rate
        // dialog is closed, the about dialog is open, and MoreApps has opened the publisher
        // search.
        Play.Do("call MainMenu.RateUs", "call MainMenu.RateUsDialog", "call MainMenu.AboutUsDialog", "call MainMenu.MoreApps");
        Assert.True(Play.Saw("[url] market://details?id=" + Bundle));
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.RateUs));
        Assert.False(menu.rateUsDialogObj.activeSelf);
        Assert.True(menu.aboutUsDialogObj.activeSelf);
        Assert.True(Play.Saw("[url] market://search?q=pub:" + Bundle.Split('.')[1]));
    }

    [Fact]
    public void RateDialogOnlyOnEveryThirdVisitAndNeverAfterRateUs()
    {
        // A stored 3 becomes 4 and shows no dialog; two more openings reach 6, yet with RateUs
        // stored the dialog stays closed.
        var menu = Play.Menu((GameConstants.RateUsCounter, 3));
        Play.Do("wait 1.1");
        Assert.False(menu.rateUsDialogObj.activeSelf);
        PlayerPrefs.SetInt(GameConstants.RateUs, 1);
        Play.Do("load MainMenu", "load MainMenu", "wait 1.1");
        Assert.Equal(6, PlayerPrefs.GetInt(GameConstants.RateUsCounter));
        Assert.False(Play.Find<MainMenu>().rateUsDialogObj.activeSelf);
    }

    [Fact]
    public void PrivacyPolicyOpensTheStudioOfTheBundlePrefix()
    {
        Play.Menu();
        Play.Do("call MainMenu.PrivacyPolicy");
        // The default bundle identifier leads to the IXVORIO address; an identifier of another
        // studio opens no URL at all.
        Assert.True(Play.Saw("[url] " + new MainMenu.PrivacyPolicies().IXVORIO));
        ConsoliAds.Instance.bundleIdentifier = "com.unknownstudio.game";
        Engine.Printed.Clear();
        Play.Do("call MainMenu.PrivacyPolicy");
        Assert.DoesNotContain(Engine.Printed, line => line.StartsWith("[url]"));
    }

    [Fact]
    public void ModesAndLevelCardsLeadToBikeSelection()
    {
        var menu = Play.Menu((GameConstants.LevelsUnlocked, 2));
        Play.Do("call MainMenu.PlayGame", "call MainMenu.Back");
        Assert.False(menu.levelSelectionObj.activeSelf);
        Play.Do("call MainMenu.ModeSelected 1");
        // Mode 1 stores level 20 and goes straight to bike selection; mode 0 opens the level cards
        // instead.
        Assert.Equal(20, PlayerPrefs.GetInt(GameConstants.LevelSelected));
        Assert.True(menu.vehicleSelectionObj.activeSelf && !menu.levelSelectionObj.activeSelf);
        // Right, Right, Left leaves only card 1 shown; clicking Level 2 stores index 1, and coming
        // back shows card 0 again.
        Play.Do("call MainMenu.BackToLevelSelection", "call MainMenu.ModeSelected 0", "call MainMenu.Right", "call MainMenu.Right", "call MainMenu.Left");
        Assert.False(menu.vehicleSelectionObj.activeSelf);
        Assert.Equal(new[] { false, true, false }, Enumerable.Range(0, 3).Select(i => Card(menu, i).gameObject.activeSelf));
        Play.Do("click Level 2");
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.LevelSelected));
        Assert.True(menu.vehicleSelectionObj.activeSelf && !menu.levelSelectionObj.activeSelf);
        Play.Do("call MainMenu.BackToLevelSelection");
        Assert.Equal(new[] { true, false, false }, Enumerable.Range(0, 3).Select(i => Card(menu, i).gameObject.activeSelf));
    }

    [Fact]
    public void LockedCardTakesNoClickUntilUnlockAllIsPaid()
    {
        var menu = Play.Menu();
        // With nothing stored, Level 2 is locked and its click opens nothing until UnlockAll is
        // paid, which stores 10 and clears every lock.
        Play.Do("call MainMenu.PlayGame", "call MainMenu.Right", "click Level 2");
        Assert.False(menu.vehicleSelectionObj.activeSelf);
        menu.PurchaseSuccessful(GameConstants.UnlockAll);
        Assert.Equal(10, PlayerPrefs.GetInt(GameConstants.LevelsUnlocked));
        Assert.False(menu.UnlockAllObj.activeSelf);
        Assert.All(Enumerable.Range(0, 10), i => Assert.True(Card(menu, i).interactable && !Card(menu, i).transform.GetChild(1).gameObject.activeSelf));
        Play.Do("click Level 2");
        Assert.True(menu.vehicleSelectionObj.activeSelf);
    }

    [Fact]
    public void BikesPageShowLocksAndPricesAndBuyingTakesTheCoins()
    {
        var menu = Play.Menu((GameConstants.Coins, 2000));
        Play.Do("call MainMenu.ModeSelected 1");
        Assert.False(menu.PreviousBikeButton.activeSelf);
        Play.Do("call MainMenu.NextBike");
        // Bike 1 shows its lock and the buy button at 1500 coins; bike 2 costs 2750 and is the
        // last, with no next button.
        Assert.True(menu.bicycles.GetChild(1).GetChild(0).gameObject.activeSelf && menu.BuyButton.activeSelf);
        Assert.Equal("1500 Coins", menu.buyText.text);
        Play.Do("call MainMenu.NextBike");
        Assert.Equal("2750 Coins", menu.buyText.text);
        Assert.False(menu.NextBikeButton.activeSelf);
        // Buying bike 1 from 2000 coins stores Vehicle01 as 1 and leaves 2000 - 1500 = 500; a
        // reloaded menu still treats it as owned, and picking a level shows bike 0 again.
        Play.Do("call MainMenu.PreviousBike", "call MainMenu.BuyVehicle");
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.Vehicle01));
        Assert.Equal(500, PlayerPrefs.GetInt(GameConstants.Coins));
        Assert.Equal("500", menu.coinText.text);
        Assert.False(menu.bicycles.GetChild(1).GetChild(0).gameObject.activeSelf || menu.BuyButton.activeSelf);
        Play.Do("load MainMenu", "call MainMenu.ModeSelected 1", "call MainMenu.NextBike");
        Assert.False(Play.Find<MainMenu>().BuyButton.activeSelf);
        Play.Do("call MainMenu.BackToLevelSelection", "click Level 1");
        Assert.Equal(new[] { true, false, false }, Enumerable.Range(0, 3).Select(i => Play.Find<MainMenu>().bicycles.GetChild(i).gameObject.activeSelf));
    }

    [Fact]
    public void TooFewCoinsShowsTheMessageAndBuysNothing()
    {
        var menu = Play.Menu((GameConstants.Coins, 2000));
        // Bike 2's 2750 is more than 2000, so the message shows, nothing is stored or spent, and
        // the message hides between 3.4 and 3.5 s.
        Play.Do("call MainMenu.ModeSelected 1", "call MainMenu.NextBike", "call MainMenu.NextBike", "call MainMenu.BuyVehicle");
        Assert.True(menu.msg.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.Vehicle02));
        Assert.Equal(2000, PlayerPrefs.GetInt(GameConstants.Coins));
        Assert.True(menu.BuyButton.activeSelf);
        Play.Do("wait 3.4");
        Assert.True(menu.msg.activeSelf);
        Play.Do("wait 0.1");
        Assert.False(menu.msg.activeSelf);
    }

    [Fact]
    public void BikeSelectedLoadsTheLevelWithThatBike()
    {
        var menu = Play.Menu((GameConstants.LevelsUnlocked, 2));
        // The Level 2 card and bike 1 lead, through the loading screen, to the gameplay scene with
        // level index 1, VehicleSelected 1 and that bike active.
        Play.Do("call MainMenu.PlayGame", "call MainMenu.Right", "click Level 2", "call MainMenu.NextBike", "call MainMenu.BikeSelected");
        Assert.True(Play.Saw("[shown] LoadingScreen"));
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.VehicleSelected));
        var game = Play.Find<Gameplay>();
        Assert.Equal(GameConstants.GamePlayScene, SceneManager.GetActiveScene().name);
        Assert.Equal(1, game.currentLevel);
        Assert.True(game.levels[1].levelObject.activeSelf);
        Assert.True(game.Bike == game.Bikes[1] && game.Bike.activeSelf);
    }

    [Fact]
    public void StoreAnswersUnpaidInTheMenuAndAPaidRemoveAdsHidesTheOffer()
    {
        var menu = Play.Menu();
        // Each of the three store calls shows and hides the in-app sheet once; nothing is paid, so
        // both prefs stay 0 and both offers stay.
        Play.Do("call MainMenu.InAppButtonClicked 0", "call MainMenu.InAppButtonClicked 1", "call MainMenu.RestorePurchases");
        Assert.Equal(3, Engine.Printed.Count(line => line == "[shown] InAppSheet"));
        Assert.Equal(3, Engine.Printed.Count(line => line == "[hidden] InAppSheet"));
        Assert.True(Play.Saw("[store] " + GameConstants.RemoveAds + " not paid") && Play.Saw("[store] nothing owned to restore"));
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.RemoveAds) + PlayerPrefs.GetInt(GameConstants.LevelsUnlocked));
        Assert.True(menu.RemoveAdsObj.activeSelf && menu.UnlockAllObj.activeSelf);
        // A paid RemoveAds stores 1 and hides its offer, and the banner no longer shows by 2.1 s.
        menu.PurchaseSuccessful(GameConstants.RemoveAds);
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.RemoveAds));
        Assert.False(menu.RemoveAdsObj.activeSelf);
        Engine.Printed.Clear();
        Play.Do("wait 2.1");
        Assert.False(Play.Saw("[ads] banner shown"));
    }

    [Fact]
    public void BackKeyRequestsAnAdAndStaysPut()
    {
        var menu = Play.Menu();
        Play.Do("key Escape");
        Assert.True(Play.Saw("[ads] interstitial ad 1 shown"));
        Assert.False(menu.levelSelectionObj.activeSelf || menu.vehicleSelectionObj.activeSelf);
        Assert.Equal(GameConstants.MainMenuScene, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BonusVideoSelectsARandomLockedLevel()
    {
        var menu = Play.Menu((GameConstants.LevelsUnlocked, 3));
        // With 3 unlocked, the bonus video picks a level index from 5 to 9 and opens bike
        // selection; from gameplay the same call loads such a level.
        Play.Do("call WatchVideoWrapper.WatchVideoBonusClicked");
        Assert.True(Play.Saw("[ads] rewarded video shown and watched"));
        Assert.InRange(PlayerPrefs.GetInt(GameConstants.LevelSelected), 5, 9);
        Assert.True(menu.vehicleSelectionObj.activeSelf);
        Play.Ride(0, 0, (GameConstants.LevelsUnlocked, 3));
        Play.Do("call WatchVideoWrapper.WatchVideoBonusClicked", "wait 2.5");
        Assert.InRange(Play.Find<Gameplay>().currentLevel, 5, 9);
    }

    [Fact]
    public void BonusVideoWithEightUnlockedSelectsNothing()
    {
        var menu = Play.Menu((GameConstants.LevelsUnlocked, 8));
        Play.Do("call WatchVideoWrapper.WatchVideoBonusClicked");
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.LevelSelected));
        Assert.False(menu.vehicleSelectionObj.activeSelf);
    }

    [Fact]
    public void SampleScreenButtonsReachTheStandIns()
    {
        Play.Menu();
        // Each gui step presses the sample screen's button with that label; the last four printed
        // lines must be the banner hide and show, in this order.
        Play.Do("load Example", "gui Show Exit Ad", "gui Show Rewarded Ad", "gui Purchase Item", "gui Login Game Center", "gui Show Leaderboard", "gui Log Event", "gui Show Ad", "gui Hide Banner", "gui Show Banner");
        Assert.True(Play.Saw("[ads] exit ad shown"));
        Assert.True(Play.Saw("[log] Rewarded Video Ad Shown..."));
        Assert.True(Play.Saw("[log] Purchase Cancelled with SKU::com.gss.police.sniper.prison.gaurd.removeads"));
        Assert.True(Play.Saw("[log] Google Game Center SIgned in FAIL Client."));
        Assert.True(Play.Saw("[sign-in] leaderboard YOUR_LEADERBOARD_ID needs a signed-in player"));
        Assert.True(Play.Saw("[ads] screen logged: MainMenu") && Play.Saw("[ads] interstitial ad 2 shown"));
        Assert.Equal(new[] { "[log] Hiding Banner.", "[ads] banner hidden", "[log] Showing Banner.", "[ads] banner shown" }, Engine.Printed.TakeLast(4));
    }
}

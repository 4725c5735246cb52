/*
 * xUnit facts that open the gameplay scene with Play.Ride, drive it with Play.Do steps (clicks,
 * waits in seconds, method calls with one argument, entering or leaving named objects), then check
 * active objects, Time.timeScale, PlayerPrefs and the engine's printed lines. Riding adds the
 * steps past the cutscene and objective dialog, so facts built on it start riding at once. Facts
 * that reload the scene fetch the new Gameplay with Play.Find, since the one held before the
 * reload is not the live object afterwards.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Gameplay, opened with the level and bike stored as the menu stores them.</summary>
public class GameplayTests
{
    /// <summary>
    /// Level index of free roam: the menu's mode 1 stores 20 as the selected level, as
    /// ModesAndLevelCardsLeadToBikeSelection checks.
    /// </summary>
    const int FreeRoam = 20;

    /// <summary>
    /// Checkpoints are the children of the current level's checkPoints object in order; only the
    /// next one to reach is expected active.
    /// </summary>
    static GameObject CheckpointOf(Gameplay game, int index) => game.levels[game.currentLevel].checkPoints.transform.GetChild(index).gameObject;

    /// <summary>Skips the cutscene and closes the objective, as the player does.</summary>
    static Gameplay Riding(int level, params (string key, int value)[] prefs)
    {
        Play.Ride(level, 0, prefs);
        // After the skip, the loading screen lasts 1.5 s and the objective dialog comes 1 s later,
        // so a 2.5 s wait finds it open; hiding it restores Time.timeScale to 1.
        Play.Do("click SkipButton", "wait 2.5", "call Gameplay.HideObjectiveDialog");
        return Play.Find<Gameplay>();
    }

    [Fact]
    public void LevelStartsWithItsBikeCutsceneLoadingAndObjective()
    {
        var game = Play.Ride(2, 1);
        // Only the chosen level's object is active, which for level 2 is the third of the first
        // four, and bike index 1 is the one shown, at the level's start.
        Assert.Equal(new[] { false, false, true, false }, game.levels.Take(4).Select(l => l.levelObject.activeSelf));
        Assert.True(game.Bike == game.Bikes[1] && game.Bike.activeSelf);
        Assert.Equal(game.levels[2].startingLocation.position, game.Bike.transform.position);
        Play.Do("wait 1");
        Assert.Equal(0.95f, Time.timeScale);
        Assert.False(game.BikeButtons.transform.parent.gameObject.activeSelf || game.MapCanvas.activeSelf);
        Play.Do("click SkipButton");
        Assert.True(game.dialogs.loadingScreen.activeSelf);
        Assert.Equal(new[] { true, false, false }, Enumerable.Range(0, 3).Select(i => CheckpointOf(game, i).activeSelf));
        Play.Do("wait 1.5");
        Assert.False(game.dialogs.loadingScreen.activeSelf);
        Assert.False(game.dialogs.levelObjective.activeSelf);
        Play.Do("wait 1");
        Assert.True(game.dialogs.levelObjective.activeSelf);
        Assert.Equal("Go to the target location shown in map", game.objectiveText.text);
        // While the objective is open, time is nearly stopped; hiding it restores 1 and shows the
        // bike buttons, whose activeInHierarchy also needs their hidden parent shown again.
        Assert.True(Time.timeScale < 0.001f);
        Play.Do("call Gameplay.HideObjectiveDialog");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(game.MapCanvas.activeSelf && game.BikeButtons.activeInHierarchy);
    }

    [Fact]
    public void CheckpointsInOrderThenTheLevelCompletesAndUnlocksTheNext()
    {
        var game = Riding(0);
        // Entering Checkpoint 1 sets currentCheckPoint to 1, rings its bell, shows the map icon of
        // Checkpoint 2 and moves the active checkpoint child from index 0 to 1.
        Play.Do("enter Checkpoint 1");
        Assert.Equal(1, game.currentCheckPoint);
        Assert.True(Play.Saw("[audio] Checkpoint 1 plays CheckpointBell") && Play.Saw("[map] Checkpoint 2 icon shown"));
        Assert.False(CheckpointOf(game, 0).activeSelf);
        Assert.True(CheckpointOf(game, 1).activeSelf);
        // The respawn point is saved one unit above the bike's height when the checkpoint is
        // reached.
        Assert.Equal(game.Bike.transform.position.y + 1, game.savedTransform.position.y);
        Play.Do("enter Checkpoint 2", "enter Checkpoint 3");
        // The third checkpoint ends level 0: the celebration shows and time slows, then within 9 s
        // come the complete dialog, success music and interstitial ad 2.
        Assert.True(game.levels[0].celebration.activeSelf);
        Assert.True(Time.timeScale < 1f);
        Play.Do("wait 9");
        Assert.True(game.dialogs.levelComplete.activeSelf);
        Assert.True(Play.Saw("[audio] MusicSource plays SuccessMusic") && Play.Saw("[ads] interstitial ad 2 shown"));
        // With nothing stored before, finishing level 0 stores 2 unlocked levels.
        Assert.Equal(2, PlayerPrefs.GetInt(GameConstants.LevelsUnlocked));
    }

    [Fact]
    public void FinishingAnOlderLevelUnlocksNothing()
    {
        Riding(0, (GameConstants.LevelsUnlocked, 3));
        Play.Do("enter Checkpoint 1", "enter Checkpoint 2", "enter Checkpoint 3", "wait 9");
        Assert.True(Play.Find<Gameplay>().dialogs.levelComplete.activeSelf);
        // A stored 3 is above the 2 that finishing level 0 gives, so it stays.
        Assert.Equal(3, PlayerPrefs.GetInt(GameConstants.LevelsUnlocked));
    }

    [Fact]
    public void CrashFailsTheLevel()
    {
        var game = Riding(0);
        Play.Do("enter Water");
        Assert.True(game.hub.crashed);
        Play.Do("wait 7");
        Assert.True(game.dialogs.levelFailed.activeSelf);
        Assert.True(Play.Saw("[audio] MusicSource plays FailMusic") && Play.Saw("[ads] interstitial ad 2 shown"));
    }

    [Fact]
    public void OnlyTheFirstOfCompletionAndCrashCounts()
    {
        var game = Riding(0);
        // Steps run in order: here completion comes first and the later crash must not fail the
        // level; the second ride reverses the order and expects neither completion nor
        // celebration.
        Play.Do("enter Checkpoint 1", "enter Checkpoint 2", "enter Checkpoint 3", "enter Water", "wait 9");
        Assert.True(game.dialogs.levelComplete.activeSelf);
        Assert.False(game.dialogs.levelFailed.activeSelf);
        game = Riding(0);
        Play.Do("enter Water", "enter Checkpoint 1", "enter Checkpoint 2", "enter Checkpoint 3", "wait 9");
        Assert.True(game.dialogs.levelFailed.activeSelf);
        Assert.False(game.dialogs.levelComplete.activeSelf || game.levels[0].celebration.activeSelf);
    }

    [Fact]
    public void ContinueByVideoResumesAtTheLastCheckpoint()
    {
        var game = Riding(1);
        // The 7 s wait brings up the failed dialog after the crash; the video call then reloads
        // the scene, which 2.5 s covers.
        Play.Do("enter Checkpoint 1", "enter Water", "wait 7", "call WatchVideoWrapper.WatchVideoToContinue", "wait 2.5");
        Assert.NotSame(game, Play.Find<Gameplay>());
        game = Play.Find<Gameplay>();
        // The reloaded level skips the cutscene, resumes at checkpoint 1 with only the second
        // checkpoint shown, puts the bike at the start's x with y at 1, and shows no failed
        // dialog.
        Assert.Null(Play.Find<CutsceneManager>());
        Assert.Equal(1, game.currentCheckPoint);
        Assert.Equal(new[] { false, true, false }, Enumerable.Range(0, 3).Select(i => CheckpointOf(game, i).activeSelf));
        Assert.Equal(game.levels[1].startingLocation.position.x, game.Bike.transform.position.x);
        Assert.Equal(1f, game.Bike.transform.position.y);
        Assert.False(game.dialogs.levelFailed.activeSelf);
    }

    [Fact]
    public void FreeRoamCollectsCoinsAndSavesThemOnLeaving()
    {
        var game = Play.Ride(FreeRoam, 0, (GameConstants.Coins, 10));
        Assert.True(game.coinsObj.CoinObject.activeSelf);
        Assert.False(game.MapCanvas.activeSelf || game.CutSceneButton.activeSelf);
        Play.Do("wait 0.1");
        Assert.Equal("Roam in the city and collect coins.", game.objectiveText.text);
        // Entering the same coin twice adds one coin: the stored 10 becomes 11, shown as text,
        // with the coin animation playing.
        Play.Do("enter Coin 1", "enter Coin 1");
        Assert.Equal(11, game.coinsObj.coinCount);
        Assert.Equal("11", game.coinsObj.coinText.text);
        Assert.True(game.coinsObj.coinAnimation.activeSelf);
        Play.Do("call DisableAnimation.DisableMeAnim", "call Gameplay.HomeClicked", "wait 2.5");
        Assert.False(game.coinsObj.coinAnimation.activeSelf);
        Assert.Equal(11, PlayerPrefs.GetInt(GameConstants.Coins));
        Assert.Equal(GameConstants.MainMenuScene, SceneManager.GetActiveScene().name);
        // levels.Length is one past the last level index; opening it leaves the map hidden after 3
        // s.
        var pastLastLevel = Play.Ride(game.levels.Length);
        Play.Do("wait 3");
        Assert.False(pastLastLevel.MapCanvas.activeSelf);
    }

    [Fact]
    public void DrivingControlsSetTheBikeInput()
    {
        var hub = Play.Ride(FreeRoam).hub;
        // A forward input of 1 is stored as 1 / 1.112, about 0.899, while -0.5 passes unchanged.
        Play.Do("call Gameplay.Accelerate 1");
        Assert.Equal(1 / 1.112f, hub.Vertical);
        Play.Do("call Gameplay.Accelerate -0.5", "call Gameplay.Steer -1");
        Assert.Equal(-0.5f, hub.Vertical);
        Assert.Equal(-1f, hub.Horizontal);
        // Braking at speed 10 uses the rear brake; at speed 0 the next 0.1 s turns it into
        // reverse, and releasing the brake clears reverse and the forward input.
        hub.bikeSpeed = 10;
        Play.Do("call Gameplay.Brake true");
        Assert.True(hub.rearBrakeOn && !hub.reverse);
        hub.bikeSpeed = 0;
        Play.Do("wait 0.1");
        Assert.True(hub.reverse && !hub.rearBrakeOn);
        Play.Do("call Gameplay.Brake false");
        Assert.False(hub.reverse);
        Assert.Equal(0f, hub.Vertical);
        var bar = Play.Find<Gameplay>().BossterFiller;
        // The booster gives full forward input: after 1 s the bar is between 0.73 and 0.76, and by
        // 4.5 s the input is back to 0 with the bar near 0.01.
        Play.Do("call Gameplay.SpeedBooster", "wait 1");
        Assert.Equal(1f, hub.Vertical);
        Assert.InRange(bar.fillAmount, 0.73f, 0.76f);
        Play.Do("wait 3.5");
        Assert.Equal(0f, hub.Vertical);
        Assert.InRange(bar.fillAmount, 0.005f, 0.02f);
    }

    [Fact]
    public void BoosterUnderNinetyFivePercentDoesNothing()
    {
        var game = Play.Ride(FreeRoam);
        // At 0.9 the booster does not start: input stays 0 and the bar grows to about 0.92 within
        // that second.
        game.BossterFiller.fillAmount = 0.9f;
        Play.Do("call Gameplay.SpeedBooster", "wait 1");
        Assert.Equal(0f, game.hub.Vertical);
        Assert.InRange(game.BossterFiller.fillAmount, 0.92f, 0.921f);
    }

    [Fact]
    public void StuntsCountAndShowPraiseThenAVoiceOver()
    {
        var game = Play.Ride(FreeRoam);
        // The bunny hop counts only 0.6 s after the call, with its stunt object, the appreciation
        // text and the Awesome sprite; the voice over waits 0.65 s more, and the text hides 0.4 s
        // after that.
        Play.Do("call Gameplay.DoABunnyHop");
        Assert.False(game.stunts.BunnyHop.activeSelf);
        Play.Do("wait 0.6");
        Assert.Equal(1, game.BunnyHopCount);
        Assert.True(game.stunts.BunnyHop.activeSelf && game.AppreciationTextObj.activeSelf);
        Assert.True(Play.Saw("[sprite] Appreciation: Awesome"));
        Assert.False(Play.Saw("[audio] VoiceOverSource plays WellDone"));
        Play.Do("wait 0.65");
        Assert.True(Play.Saw("[audio] VoiceOverSource plays WellDone"));
        Play.Do("wait 0.4");
        Assert.False(game.AppreciationTextObj.activeSelf);
        Play.Do("call Gameplay.DoAFlip180", "exit Ramp", "wait 0.7");
        Assert.Equal(1, game.Flip180Count);
        Assert.Equal(1, game.Flip360Count);
        Assert.True(game.hub.autoStunt);
    }

    [Fact]
    public void StuntEndingInACrashCountsNothingAndTaunts()
    {
        var game = Play.Ride(FreeRoam);
        Play.Do("enter Water", "call Gameplay.DoAFlip360", "wait 0.7");
        Assert.Equal(0, game.Flip360Count);
        Assert.True(Play.Saw("[sprite] Appreciation: Oops"));
    }

    [Fact]
    public void PauseResumeRestartAndHome()
    {
        var game = Riding(1);
        Play.Do("enter Checkpoint 1", "call Gameplay.PauseButtonPressed");
        Assert.True(Play.Saw("[ads] interstitial ad 3 shown"));
        Assert.True(game.dialogs.PauseMenu.activeSelf && Time.timeScale < 0.001f);
        Play.Do("call Gameplay.ResumeButtonPressed");
        Assert.False(game.dialogs.PauseMenu.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Play.Do("call Gameplay.RestartClicked", "wait 2.5");
        game = Play.Find<Gameplay>();
        Assert.Equal(0, game.currentCheckPoint);
        Assert.Equal(0.95f, Time.timeScale);
        Assert.Equal(game.levels[1].startingLocation.position, game.Bike.transform.position);
        Play.Do("call Gameplay.HomeClicked", "wait 2.5");
        Assert.Equal(GameConstants.MainMenuScene, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SettingsToggleMusicAndSoundAndSoundsPlay()
    {
        var game = Play.Ride(FreeRoam);
        var sound = Play.Find<SoundManager>();
        Play.Do("wait 0.1", "call Gameplay.SettingsClicked");
        Assert.True(Play.Saw("[audio] MusicSource plays GameplayMusic in a loop"));
        Assert.True(game.dialogs.settings.Settings.activeSelf);
        Assert.Equal("ON", game.dialogs.settings.musicImage.sprite.name);
        // Turning music and sound off shows the OFF sprite and mutes all three sources; turning
        // sound on again unmutes the sound source.
        Play.Do("call Gameplay.toggleMusic", "call Gameplay.toggleSound");
        Assert.Equal("OFF", game.dialogs.settings.soundImage.sprite.name);
        Assert.True(sound.MusicAudioSource.mute && sound.SoundAudioSource.mute && sound.VoiceOverAudioSource.mute);
        Play.Do("call Gameplay.toggleSound", "call Gameplay.HideSettings");
        Assert.False(sound.SoundAudioSource.mute || game.dialogs.settings.Settings.activeSelf);
        Engine.Printed.Clear();
        Play.Do("call SoundManager.PlaySound 0", "call SoundManager.PlaySound 2", "call SoundManager.PlaySound 4", "call SoundManager.PlaySound 5");
        Assert.True(Play.Saw("[muted] BikeSource"));
        Assert.True(Play.Saw("[audio] SoundSource plays Click") && Play.Saw("[audio] SoundSource plays Hit"));
        Assert.True(Play.Saw("[audio] BikeSource plays Race in a loop") && Play.Saw("[audio] BikeSource plays Chain in a loop"));
    }

    [Fact]
    public void SoundOffPlaysNothingAndMusicOffAssignsNoClip()
    {
        Play.Ride(FreeRoam, 0, (GameConstants.Sound, 0), (GameConstants.Music, 0));
        Play.Do("wait 0.1", "call SoundManager.PlaySound 0", "call SoundManager.PlaySound 4");
        Assert.DoesNotContain(Engine.Printed, line => line.StartsWith("[audio]"));
        Assert.Null(Play.Find<SoundManager>().MusicAudioSource.clip);
    }

    [Fact]
    public void LevelPanelShowsLocksStoreAnswersUnpaidAndUnlockAllOpensEveryLevel()
    {
        var game = Riding(0, (GameConstants.LevelsUnlocked, 2));
        var panel = game.dialogs.levelSelection;
        Play.Do("call Gameplay.NextLevelClicked");
        Assert.True(panel.levelSelectionObj.activeSelf && panel.unlockAllLevels.activeSelf);
        Assert.False(panel.levels.transform.GetChild(1).GetChild(1).gameObject.activeSelf);
        // Level 3 is locked; the store sheet opens and closes with UnlockAll reported unpaid, so 2
        // stays stored.
        Play.Do("click Level 3", "call Gameplay.BackToLevelComplete", "call Gameplay.InAppButtonClicked 1");
        Assert.False(panel.levelSelectionObj.activeSelf || panel.InAppSheet.activeSelf);
        Assert.True(Play.Saw("[shown] InAppSheet") && Play.Saw("[store] " + GameConstants.UnlockAll + " not paid"));
        Assert.Equal(2, PlayerPrefs.GetInt(GameConstants.LevelsUnlocked));
        // A paid UnlockAll stores 10 and hides the offer; labels count from 1, so Level 10 opens
        // level index 9.
        game.PurchaseSuccessful(GameConstants.UnlockAll);
        Assert.Equal(10, PlayerPrefs.GetInt(GameConstants.LevelsUnlocked));
        Assert.False(panel.unlockAllLevels.activeSelf);
        Play.Do("call Gameplay.NextLevelClicked", "click Level 10", "wait 2.5");
        Assert.Equal(9, Play.Find<Gameplay>().currentLevel);
    }

    [Fact]
    public void WeatherSetsTheSkyAndRainCirclesThePlayer()
    {
        // The weather pick uses UnityEngine.Random, so seed 0 gives the rainy weather checked here
        // and seed 1 a weather without rain.
        Random.InitState(0);
        var game = Play.Ride(FreeRoam);
        var weather = Play.Find<WeatherSystem>();
        Play.Do("wait 0.1");
        var rainy = weather.weathers.First(w => w.weatherType == WeatherSystem.WeatherType.Rainy);
        Assert.Same(rainy.skybox, game.mainCamera.GetComponent<Skybox>().material);
        Assert.Equal(rainy.groundGradient, RenderSettings.ambientGroundColor);
        Assert.True(weather.Rain.activeSelf);
        var rain = weather.Rain.GetComponent<RotateMe>();
        Assert.Same(game.Bike.transform, rain.target);
        float heading = weather.Light.transform.eulerAngles.y, turned = rain.transform.eulerAngles.y;
        Play.Do("call Gameplay.PauseButtonPressed", "wait 1");
        Assert.True(rain.particles[0].time > 0.9f);
        Play.Do("call Gameplay.ResumeButtonPressed", "wait 1");
        // Across the pause and one second of riding, the rain turns by 19 to 22 degrees and the
        // light by 10 to 11 about the vertical axis.
        Assert.InRange(rain.transform.eulerAngles.y - turned, 19f, 22f);
        Assert.InRange(weather.Light.transform.eulerAngles.y - heading, 10f, 11f);
        Random.InitState(1);
        Play.Ride(FreeRoam);
        Play.Do("wait 0.1");
        Assert.False(Play.Find<WeatherSystem>().Rain.activeSelf);
    }
}

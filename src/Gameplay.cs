/*
 * Runs one gameplay scene as either a numbered level or free roam, picked by the level index saved
 * in PlayerPrefs: an index below levels.Length selects a level, and any higher index means free
 * mode. Awake activates the chosen level and bike and picks a start or saved checkpoint pose.
 * Update then watches checkpoint progress and the crash flag to start the complete or failed flow
 * once. On-screen buttons drive the bike by writing the shared controlHub fields. Time.timeScale
 * doubles as the pause switch, and every scene change saves coins through ActivateScene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public class Gameplay : MonoBehaviour, IGSSInAppPurchases
{
    #region Variables

    public GameObject[] Bikes;
    public GameObject mainCamera;
    public GameObject BikeButtons;
    public GameObject StuntsButtons;
    public GameObject CutSceneButton;
    public GameObject Bike;
    public GameObject AppreciationTextObj;
    public Image BossterFiller;
    public Text objectiveText;
    [HideInInspector]
    public string[] levelIntroductorySentences = { "Hey Rider! ", "Hey Champ! ", "Hey Buddy! ", "Hey! " };

    [Serializable]
    public class Dialogs
    {
        public GameObject PauseMenu;
        public GameObject levelComplete;
        public GameObject levelFailed;
        public GameObject loadingScreen;
        public GameObject levelObjective;
        [SerializeField]
        public LevelSelection levelSelection;
        [SerializeField]
        public SettingsClass settings;

        [Serializable]
        public class LevelSelection
        {
            public GameObject levelSelectionObj;
            public GameObject InAppSheet;
            public GameObject unlockAllLevels;
            public GameObject levels;
        }

        [Serializable]
        public class SettingsClass
        {
            public GameObject Settings;
            public Image musicImage;
            public Image soundImage;
            public Sprite ON;
            public Sprite OFF;
        }
    }

    [Serializable]
    public class Stunts
    {
        public GameObject Flip180;
        public GameObject BunnyHop;
    }

    [Serializable]
    public class Coins
    {
        public GameObject coinAnimation;
        public GameObject coinBar;
        public Text coinText;
        /// <summary>
        /// Loaded from PlayerPrefs in Awake and written back by ActivateScene before any scene
        /// change; Update copies it into coinText every frame.
        /// </summary>
        public int coinCount;
        public GameObject CoinObject;
    }
    
    [Serializable]
    public class Level
    {
        public Transform startingLocation;
        public GameObject levelObject;
        public GameObject celebration;
        /// <summary>
        /// Its children are the level's checkpoints; the objective counts as complete once
        /// currentCheckPoint reaches their count.
        /// </summary>
        public GameObject checkPoints;
        [HideInInspector]
        public bool objectiveCompleted;
        [HideInInspector]
        public string ObjectiveText;
    }

    [SerializeField]
    public Level[] levels;
    [SerializeField]
    public Dialogs dialogs;
    [SerializeField]
    public Stunts stunts;
    [SerializeField]
    public Coins coinsObj;
    [HideInInspector]
    public int currentLevel;
    [HideInInspector]
    public GameObject MapCanvas;
    [HideInInspector]
    public keyboardControls keyControls;
    [HideInInspector]
    public controlHub hub;
    [HideInInspector]
    public int Flip360Count;
    [HideInInspector]
    public int Flip180Count;
    [HideInInspector]
    public int BunnyHopCount;
    [HideInInspector]
    public Animator playerAnimator;
    [HideInInspector]
    public float LevelTimer;
    [HideInInspector]
    public SoundManager soundManager;
    [HideInInspector]
    public int currentCheckPoint;
    [HideInInspector]
    public static bool loadFromCheckpoint;

    public PELDERIXInAppPurchases pelderixInApp;

    /// <summary>
    /// Holds the spawn pose: written by SetTransform and Awake, read by Start and by
    /// ResumeGameAfterWatchVideo.
    /// </summary>
    public Transform savedTransform;
    bool startTimer;
    bool racePressed;
    bool boosterPressed;
    bool brakePressed;
    bool shouldCall = true;
    /// <summary>
    /// Latch so that only the first of completion or crash starts its end flow in this scene.
    /// </summary>
    bool shouldCallCompleteOrFailed = true;
    #endregion
    public void SetTransform(Vector3 pos, Vector3 rot)
    {
        savedTransform.position = pos;
        savedTransform.eulerAngles = rot;
    }

    void Awake()
    {
        // timeScale is global and survives scene loads, so a near-zero value left by a pause or
        // end dialog must be reset here.
        Time.timeScale = 1f;

        currentLevel = PlayerPrefs.GetInt(GameConstants.LevelSelected, 0);
        coinsObj.coinCount = PlayerPrefs.GetInt(GameConstants.Coins, 0);

        int vehicleSelected = PlayerPrefs.GetInt(GameConstants.VehicleSelected, 0);

        if (currentLevel < levels.Length)
        {
            // For the level indices 6 and 9, every child of this object is deactivated before the
            // levels are set up.
            if(currentLevel == 6 || currentLevel == 9)
            {
                for (int i = 0; i < this.gameObject.transform.childCount; i++)
                {
                    this.gameObject.transform.GetChild(i).gameObject.SetActive(false);
                }
            }

            for (int i = 0; i < levels.Length; i++)
            {
                levels[i].levelObject.SetActive(i == currentLevel ? true : false);
            }

            // Level mode hides the coin object and coin bar; free mode shows the coin object and
            // drops the cutscene button.
            coinsObj.CoinObject.SetActive(false);
            coinsObj.coinBar.SetActive(false);
        }
        else
        {
            ConsoliPELDERIXUtills.logScreen("Free Mode Started");
            coinsObj.CoinObject.SetActive(true);
            CutSceneButton.SetActive(false);
        }
        // A fresh start uses the level's starting location. A resume turns off the cutscene, trims
        // checkpoints and rebuilds the pose from six saved floats, each defaulting to 0 if never
        // written. Free mode touches neither.
        if (!loadFromCheckpoint && currentLevel < levels.Length)
        {
            SetTransform(levels[currentLevel].startingLocation.position, levels[currentLevel].startingLocation.eulerAngles);
        }
        else if (currentLevel < levels.Length)
        {
            FindObjectOfType<CutsceneManager>().cutsceneButton.SetActive(false);
            FindObjectOfType<CutsceneManager>().gameObject.SetActive(false);
            HideAllCheckPoints();
            savedTransform.position = new Vector3(PlayerPrefs.GetFloat(GameConstants.PX, 0), PlayerPrefs.GetFloat(GameConstants.PY, 0), PlayerPrefs.GetFloat(GameConstants.PZ, 0));
            savedTransform.eulerAngles = new Vector3(PlayerPrefs.GetFloat(GameConstants.EX, 0), PlayerPrefs.GetFloat(GameConstants.EY, 0), PlayerPrefs.GetFloat(GameConstants.EZ, 0));
        }

        keyControls = FindObjectOfType<keyboardControls>();
        hub = FindObjectOfType<controlHub>();

        // Keyboard control is switched off, so the UI buttons below are the input path.
        keyControls.enabled = false;
        BikeButtons.SetActive(true);
        MapCanvas = GameObject.FindGameObjectWithTag(GameConstants.MapTag);
        MapCanvas.SetActive(currentLevel < levels.Length ? true : false);

        // vehicleSelected is used as a raw index, so it must be below Bikes.Length.
        Bike = Bikes[vehicleSelected];
        Bike.SetActive(true);
        FindObjectOfType<SmoothFollow>().target = Bike.transform;

        soundManager = FindObjectOfType<SoundManager>();

        if (currentLevel < levels.Length)
        {
            FindObjectOfType<bl_MiniMap>().m_Target = Bike;
        }
    }
    IEnumerator showBannerAd()
    {
        yield return new WaitForSeconds(2);
        ConsoliPELDERIXUtills.showBanner();
    }
    /// <summary>
    /// Waits one scaled second, then lowers the follow camera's height to 1.65.
    /// </summary>
    IEnumerator EnvironmentZoom()
    {
        SmoothFollow smoothFollow = FindObjectOfType<SmoothFollow>();
        yield return new WaitForSeconds(1);
        smoothFollow.height = 1.65f;
    }
    IEnumerator ShowLoadingScreen()
    {
        dialogs.loadingScreen.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        dialogs.loadingScreen.SetActive(false);
    }
    /// <summary>
    /// On a fresh start, child 0 stays visible and later checkpoints are hidden and deactivated. On
    /// a resume, only the saved checkpoint index stays. Both paths show the loading screen for 1.5
    /// seconds and start the camera zoom.
    /// </summary>
    public void HideAllCheckPoints()
    {
        StartCoroutine(ShowLoadingScreen());
        StartCoroutine(EnvironmentZoom());

        if (!loadFromCheckpoint)
        {
            // Only a fresh start shows the objective dialog; a resume goes straight back to
            // riding.
            StartCoroutine(showLevelObjective());

            for (int i = 1; i < levels[currentLevel].checkPoints.transform.childCount; i++)
            {
                levels[currentLevel].checkPoints.transform.GetChild(i).gameObject.GetComponent<bl_MiniMapItem>().HideItem();
                levels[currentLevel].checkPoints.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        else
        {
            currentCheckPoint = PlayerPrefs.GetInt(GameConstants.CheckpointCounter, 0);
            for (int i = 0; i < levels[currentLevel].checkPoints.transform.childCount; i++)
            {
                if (i != currentCheckPoint)
                {
                    levels[currentLevel].checkPoints.transform.GetChild(i).gameObject.GetComponent<bl_MiniMapItem>().HideItem();
                    levels[currentLevel].checkPoints.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
    }


    void Start()
    {
        StartCoroutine(showBannerAd());
        if (currentLevel < levels.Length)
        {
            if (!loadFromCheckpoint)
            {
                Bike.transform.position = levels[currentLevel].startingLocation.position;
                Bike.transform.rotation = levels[currentLevel].startingLocation.rotation;
            }
            else
            {
                // The resume path copies local Euler angles from savedTransform, while a fresh
                // start copies the start rotation directly.
                Bike.transform.position = savedTransform.position;
                Bike.transform.localEulerAngles = savedTransform.localEulerAngles;
            }
        }
        pelderixInApp = FindObjectOfType<PELDERIXInAppPurchases>();
        GenerateObjective();

    }

    /// <summary>
    /// Level mode stores the text for showLevelObjective to display later; free mode writes it
    /// straight to the UI.
    /// </summary>
    void GenerateObjective() {
        if (currentLevel < levels.Length)
        {
            levels[currentLevel].ObjectiveText = "Go to the target location shown in map";
        }
        else {
            objectiveText.text = "Roam in the city and collect coins.";
        }
    }

    /// <summary>
    /// Saves the current pose and checkpoint to PlayerPrefs and sets the static flag, so Awake in
    /// the reloaded scene takes the resume branch.
    /// </summary>
    public void ResumeGameAfterWatchVideo()
    {
        loadFromCheckpoint = true;
        PlayerPrefs.SetFloat(GameConstants.PX, savedTransform.position.x);
        PlayerPrefs.SetFloat(GameConstants.PY, savedTransform.position.y);
        PlayerPrefs.SetFloat(GameConstants.PZ, savedTransform.position.z);
        PlayerPrefs.SetFloat(GameConstants.EX, savedTransform.eulerAngles.x);
        PlayerPrefs.SetFloat(GameConstants.EY, savedTransform.eulerAngles.y);
        PlayerPrefs.SetFloat(GameConstants.EZ, savedTransform.eulerAngles.z);
        PlayerPrefs.SetInt(GameConstants.CheckpointCounter, currentCheckPoint);
        dialogs.levelFailed.SetActive(false);
        Time.timeScale = 1f;

        dialogs.loadingScreen.SetActive(true);
        var operation = SceneManager.LoadSceneAsync(GameConstants.GamePlayScene);
        operation.allowSceneActivation = false;
        StartCoroutine(ActivateScene(operation));
    }

    void Update()
    {

        // Runs every frame in both modes, so brake-to-reverse works in free roam too.
        Reverse();

        if (currentLevel < levels.Length)
        {
            CheckLevelObjectiveCompleted();

            // Completion is checked before the crash, so if both happen in the same frame,
            // completion wins and the latch blocks the failure.
            if (levels[currentLevel].objectiveCompleted && shouldCallCompleteOrFailed)
            {
                levels[currentLevel].celebration.SetActive(true);
                StartCoroutine(LevelComplete());
                StartCoroutine(SlowDownTime());
                shouldCallCompleteOrFailed = false;
            }
            if (hub.crashed && shouldCallCompleteOrFailed)
            {
                StartCoroutine(LevelFailed());
                StartCoroutine(SlowDownTime());
                shouldCallCompleteOrFailed = false;
            }
        }

        // Recharges at 0.02 per scaled second, so an empty bar takes about 50 seconds to refill;
        // recharge pauses while a boost runs.
        if (!boosterPressed && BossterFiller.fillAmount < 1f)
        {
            BossterFiller.fillAmount += 0.02f * Time.deltaTime;
        }
        // The map is hidden in free mode, during loading, and whenever timeScale drops below 0.99,
        // which includes pauses and the end-of-level slow-down.
        if(currentLevel >= levels.Length)
        {
            MapCanvas.SetActive(false);
        }else if (dialogs.loadingScreen.activeInHierarchy)
        {
            MapCanvas.SetActive(false);
        }
        else
        {
            MapCanvas.SetActive((Time.timeScale >= 0.99f) ? true : false);
        }
        // Controls disappear below 0.5; SlowDownTime reaches that on its second step.
        BikeButtons.SetActive(Time.timeScale < 0.5f ? false : true);
        StuntsButtons.SetActive(Time.timeScale < 0.5f ? false : true);

        coinsObj.coinText.text = coinsObj.coinCount.ToString();
    }
    /// <summary>
    /// Holding brake at exactly zero speed switches to reverse. Releasing the brake leaves reverse
    /// and zeroes throttle. While both hold, throttle is pinned at 1/1.112, about 0.9, the same
    /// scaling Accelerate gives forward input.
    /// </summary>
    void Reverse()
    {
        if (brakePressed && hub.bikeSpeed == 0f)
        {
            hub.reverse = true;
            hub.rearBrakeOn = false;
        }
        if (!brakePressed && hub.reverse)
        {
            hub.reverse = false;
            hub.Vertical = 0f;
        }
        if (brakePressed && hub.reverse)
        {
            hub.Vertical = 1f / 1.112f;
        }
    }

    void CheckLevelObjectiveCompleted()
    {
        // Uses >=, so overshooting still completes; with three checkpoint children, completion
        // happens once currentCheckPoint reaches 3.
        if (currentCheckPoint >= levels[currentLevel].checkPoints.transform.childCount)
        {
            levels[currentLevel].objectiveCompleted = true;
        }
    }
    /// <summary>
    /// The 2.5-second wait runs on scaled time. The tiny timeScale then freezes play behind the
    /// dialog until HideObjectiveDialog restores 1.
    /// </summary>
    public IEnumerator showLevelObjective()
    {
        yield return new WaitForSeconds(2.5f);

        if (currentLevel < levels.Length)
        {
            objectiveText.text = levels[currentLevel].ObjectiveText;
        }
        dialogs.levelObjective.SetActive(true);
        Time.timeScale = 0.00001f;
    }
    public void HideObjectiveDialog()
    {
        dialogs.levelObjective.SetActive(false);
        Time.timeScale = 1f;
        startTimer = true;
    }
    #region Settings

    public void SettingsClicked()
    {
        dialogs.settings.Settings.SetActive(true);
        // A missing key defaults to 1 and shows as on.
        dialogs.settings.musicImage.sprite = PlayerPrefs.GetInt(GameConstants.Music, 1) == 1 ? dialogs.settings.ON : dialogs.settings.OFF;
        dialogs.settings.soundImage.sprite = PlayerPrefs.GetInt(GameConstants.Sound, 1) == 1 ? dialogs.settings.ON : dialogs.settings.OFF;
    }
    public void HideSettings()
    {
        dialogs.settings.Settings.SetActive(false);
    }
    public void toggleMusic()
    {
        // Any nonzero stored value counts as on and becomes 0; 0 becomes 1.
        PlayerPrefs.SetInt(GameConstants.Music, PlayerPrefs.GetInt(GameConstants.Music, 1) != 0 ? 0 : 1);
        dialogs.settings.musicImage.sprite = PlayerPrefs.GetInt(GameConstants.Music, 1) == 1 ? dialogs.settings.ON : dialogs.settings.OFF;

    }

    public void toggleSound()
    {
        PlayerPrefs.SetInt(GameConstants.Sound, PlayerPrefs.GetInt(GameConstants.Sound, 1) != 0 ? 0 : 1);
       dialogs.settings.soundImage.sprite = PlayerPrefs.GetInt(GameConstants.Sound, 1) == 1 ? dialogs.settings.ON : dialogs.settings.OFF;
    }
    #endregion

    /// <summary>
    /// Passes the id to ConsoliPELDERIXUtills.showAd and logs the level index with the label; it
    /// ends after one frame.
    /// </summary>
    IEnumerator showTheAds(int id,string functionName)
    {
        ConsoliPELDERIXUtills.showAd(id);
        ConsoliPELDERIXUtills.logScreen("Level " + currentLevel +" "+functionName);
        yield return null;
    }

    #region All Pause Controls Like Resume Home Restart

    public void PauseButtonPressed()
    {
        StartCoroutine(showTheAds(3, "Paused"));

        dialogs.PauseMenu.SetActive(true);
        BikeButtons.SetActive(false);
        StuntsButtons.SetActive(false);
        // Near-zero rather than zero, so time still advances very slowly; Update also hides the
        // map while paused.
        Time.timeScale = 0.00001f;
    }

    public void ResumeButtonPressed()
    {
        dialogs.PauseMenu.SetActive(false);
        BikeButtons.SetActive(true);
        StuntsButtons.SetActive(true);
        Time.timeScale = 1f;
    }

    public void HomeClicked()
    {
        dialogs.loadingScreen.SetActive(true);
        // Clearing the static flag makes the next scene start fresh instead of resuming.
        loadFromCheckpoint = false;
        var operation = SceneManager.LoadSceneAsync(GameConstants.MainMenuScene);
        operation.allowSceneActivation = false;
        StartCoroutine(ActivateScene(operation));

    }

    public void RestartClicked()
    {
        dialogs.loadingScreen.SetActive(true);
        loadFromCheckpoint = false;
        var operation = SceneManager.LoadSceneAsync(GameConstants.GamePlayScene);
        operation.allowSceneActivation = false;
        StartCoroutine(ActivateScene(operation));
    }

    #endregion

    #region Level Complete or Fail

    /// <summary>
    /// Subtracts 0.25 per frame while above 0.26: from 1 the scale goes 0.75, 0.5, 0.25 and stops,
    /// so the end flow plays at quarter speed.
    /// </summary>
    IEnumerator SlowDownTime()
    {
        while (Time.timeScale > 0.26f)
        {
            Time.timeScale -= 0.25f;
            yield return null;
        }
    }

    IEnumerator LevelComplete()
    {
        // At 0.25 time scale, this two-second wait lasts about eight real seconds.
        yield return new WaitForSeconds(2);

        // LevelsUnlocked is a count, so only finishing the highest unlocked level raises it: index
        // 2 with 3 unlocked makes 4, while replaying index 0 changes nothing.
        if (currentLevel + 1 == PlayerPrefs.GetInt(GameConstants.LevelsUnlocked, 1))
        {
            PlayerPrefs.SetInt(GameConstants.LevelsUnlocked, PlayerPrefs.GetInt(GameConstants.LevelsUnlocked, 1) + 1);
        }

        loadFromCheckpoint = false;
        StartCoroutine(showTheAds(2, "Completed"));
        soundManager.PlayMusic(3);
        Time.timeScale = 0.00001f;
        dialogs.levelComplete.SetActive(true);
        levels[currentLevel].celebration.SetActive(false);
        BikeButtons.SetActive(false);
        StuntsButtons.SetActive(false);
    }

    IEnumerator LevelFailed()
    {
        // Cleared before the wait so the flag is already reset however the dialog is left.
        loadFromCheckpoint = false;
        yield return new WaitForSeconds(1.5f);
        soundManager.PlayMusic(2);
        Time.timeScale = 0.00001f;
        StartCoroutine(showTheAds(2, "Failed"));
        dialogs.levelFailed.SetActive(true);
        BikeButtons.SetActive(false);
        StuntsButtons.SetActive(false);
    }
    public void BackToLevelComplete()
    {
        dialogs.levelSelection.levelSelectionObj.SetActive(false);
    }
    public void LevelSelected(int val)
    {
        PlayerPrefs.SetInt(GameConstants.LevelSelected, val);
        dialogs.loadingScreen.SetActive(true);
        loadFromCheckpoint = false;
        var operation = SceneManager.LoadSceneAsync(GameConstants.GamePlayScene);
        operation.allowSceneActivation = false;
        StartCoroutine(ActivateScene(operation));

    }
    public void InAppButtonClicked(int no)
    {
        dialogs.levelSelection.InAppSheet.SetActive(true);
        // Passes this object as the callback receiver; the sheet stays open until PurchaseCanceled
        // or PurchaseSuccessful hides it.
        PELDERIXInAppPurchases.PurchaseItem(pelderixInApp.SKUS[no].ID, this);
    }

    public void PurchaseCanceled(string Id)
    {
        if (pelderixInApp.SKUS[0].ID.Equals(Id))
        {
            Debug.Log("######################## Remove Ads InApp Canceled ###########################");
        }
        if (pelderixInApp.SKUS[1].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
        }
        dialogs.levelSelection.InAppSheet.SetActive(false);
    }
    public void PurchaseSuccessful(string Id)
    {
        // Only SKUS[1] changes saved state; any other successful id just closes the sheet.
        if (Id.Equals(pelderixInApp.SKUS[1].ID))
        {
            ConsoliPELDERIXUtills.logScreen("Unlock All(Levels) In Apps Purchased Successfully");
            // 10 is the value NextLevelClicked checks to hide the unlock-all button, and the loop
            // below then frees every button with an index below 10.
            PlayerPrefs.SetInt(GameConstants.LevelsUnlocked, 10);
            PlayerPrefs.Save();
            for (int i = 0; i < dialogs.levelSelection.levels.transform.childCount; i++)
            {
                if (i < PlayerPrefs.GetInt(GameConstants.LevelsUnlocked, 1))
                {
                    dialogs.levelSelection.levels.transform.GetChild(i).transform.GetChild(1).gameObject.SetActive(false);
                    dialogs.levelSelection.levels.transform.GetChild(i).GetComponent<Button>().interactable = true;
                }
            }
            dialogs.levelSelection.unlockAllLevels.SetActive(false);

        }
        dialogs.levelSelection.InAppSheet.SetActive(false);
    }

    public void NextLevelClicked()
    {
        // Opens level selection. Buttons whose index is below the unlocked count lose their second
        // child, and the rest become non-interactable; with 3 unlocked, buttons 0 to 2 are freed.
        if (PlayerPrefs.GetInt(GameConstants.LevelsUnlocked, 1) == 10)
        {
            dialogs.levelSelection.unlockAllLevels.SetActive(false);
        }
        for (int i = 0; i < dialogs.levelSelection.levels.transform.childCount; i++)
        {
            if (i < PlayerPrefs.GetInt(GameConstants.LevelsUnlocked, 1))
            {
                dialogs.levelSelection.levels.transform.GetChild(i).transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                dialogs.levelSelection.levels.transform.GetChild(i).GetComponent<Button>().interactable = false;
            }
        }

        dialogs.levelSelection.levelSelectionObj.SetActive(true);
    }

    #endregion

    #region load Level
    IEnumerator ActivateScene(AsyncOperation operation)
    {
        // Coins are saved before every scene change, so coins collected this run persist.
        PlayerPrefs.SetInt(GameConstants.Coins, coinsObj.coinCount);

        if(currentLevel >= levels.Length)
        {
            ConsoliPELDERIXUtills.logScreen("Free Mode Ended");
        }
        // At 0.45 scale, the one-second wait below lasts about 2.2 real seconds.
        Time.timeScale = 0.45f;
        // With allowSceneActivation false, Unity holds load progress at 0.9 until activation is
        // allowed.
        while (operation.progress < 0.9f)
        {
            yield return null;
        }
        yield return new WaitForSeconds(1);
        operation.allowSceneActivation = true;
    }
    #endregion

    #region Driving Controls Like Acceleration,Brake etc

    public void Accelerate(float val)
    {
        StartCoroutine(AccelerationDown(val));
    }

    public void SpeedBooster()
    {
        // Requires a nearly full bar; below 0.95 the tap is ignored.
        if (BossterFiller.fillAmount >= 0.95f)
        {
            StartCoroutine(Booster());
        }
    }
    /// <summary>
    /// Forces full throttle and drains the bar at 0.25 per scaled second, so a full bar lasts about
    /// four seconds; boosterPressed blocks the recharge in Update meanwhile.
    /// </summary>
    IEnumerator Booster()
    {
        boosterPressed = true;
        hub.Vertical = 1;

        while (BossterFiller.fillAmount > 0)
        {
            BossterFiller.fillAmount -= 0.25f * Time.deltaTime;
            yield return null;
        }

        hub.Vertical = 0;
        boosterPressed = false;
    }
    IEnumerator AccelerationDown(float val)
    {
        if (val > 0)
        {
            // Forward input is scaled down (1 becomes about 0.899); backward input passes
            // unchanged.
            hub.Vertical = val / 1.112f;
        }
        else
        {
            hub.Vertical = val;
        }
        yield return null;
    }

    public void Brake(bool val)
    {
        hub.rearBrakeOn = val;
        // Also feeds Reverse, which turns a held brake at standstill into reverse throttle.
        brakePressed = val;
    }

    public void Steer(float val)
    {
       hub.Horizontal = val;
    }

    #endregion

    #region Stunts

    public void DoAFlip360()
    {
        StartCoroutine(CheckFlip360Finish());
        soundManager.PlayVoiceOverSound();
    }
    public void DoAFlip180()
    {
        StartCoroutine(CheckFlip180Finish());
        soundManager.PlayVoiceOverSound();
    }
    public void DoABunnyHop()
    {
        // The button stays hidden until CheckBunnyHopFinish ends, so hops can't overlap.
        stunts.BunnyHop.SetActive(false);
        StartCoroutine(CheckBunnyHopFinish());
        soundManager.PlayVoiceOverSound();
    }
    /// <summary>
    /// The short first wait gives controlHub time to set inStunt. The routine then waits for the
    /// stunt to end plus half a second and counts it only if the bike did not crash; the
    /// appreciation text shows either way.
    /// </summary>
    IEnumerator CheckBunnyHopFinish()
    {
        yield return new WaitForSeconds(0.1f);
        while (hub.inStunt)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.5f);
        if (!hub.crashed)
        {
            BunnyHopCount++;
        }
        AppreciationTextObj.SetActive(true);
        stunts.BunnyHop.SetActive(true);
    }

    IEnumerator CheckFlip360Finish()
    {
        yield return new WaitForSeconds(0.1f);
        while (hub.inStunt)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.5f);
        if (!hub.crashed)
        {
            Flip360Count++;
        }
        AppreciationTextObj.SetActive(true);
    }

    IEnumerator CheckFlip180Finish()
    {
        yield return new WaitForSeconds(0.1f);
        while (hub.inStunt)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.5f);
        if (!hub.crashed)
        {
            Flip180Count++;
        }
        AppreciationTextObj.SetActive(true);
    }
    #endregion
}

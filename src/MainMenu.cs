/*
 * Drives the main menu. Start counts menu launches, may open the rate dialog, loads coins and bike
 * ownership from PlayerPrefs, and locks every level button beyond the unlocked count. Button
 * handlers lead from mode or level choice to the bike carousel, where bikeVisible picks one child
 * of bicycles. Update refreshes the buy and arrow buttons and the coin label every frame.
 * BikeSelected saves the choice and shows the loading screen, after which Update starts one async
 * load of the gameplay scene. Purchases are started with this object as the callback target, and
 * their results update PlayerPrefs and the menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour ,IGSSInAppPurchases {

    public GameObject levelSelectionObj;
    public GameObject levels;

    public GameObject vehicleSelectionObj;
    public GameObject loadingScreenObj;

    public GameObject rateUsDialogObj;

    public GameObject aboutUsDialogObj;

    public GameObject PreviousBikeButton, NextBikeButton, BuyButton;

    public GameObject UnlockAllObj, RemoveAdsObj;
    public GameObject InAppSheet;

    public GameObject msg;

    public Transform bicycles;

    public PELDERIXInAppPurchases pelderixInApp;

    public Text coinText, buyText;

    /// <summary>
    /// Cached ownership of the two paid bikes, read by GetLatestPlayerPrefs; VehicleObjects reads
    /// these every frame to show lock marks and the buy button.
    /// </summary>
    bool vehicle01, vehicle02;

    /// <summary>
    /// levelVisible is the shown child of levels for Left and Right; bikeVisible is the shown child
    /// of bicycles, kept within 0 to 2 only by the arrow buttons Update hides at the ends; coins
    /// mirrors the saved coin total.
    /// </summary>
    int levelVisible, bikeVisible, mode, coins;

    /// <summary>
    /// Waits one second so the dialog opens after the menu has come up.
    /// </summary>
    IEnumerator ShowRateUsDialog()
    {
        yield return new WaitForSeconds(1f);
        RateUsDialog();
    }
    void Start()
    {
        Time.timeScale = 1;

        // Counts menu starts across sessions; the key reads 0 before its first write, so the first
        // start stores 1.
        PlayerPrefs.SetInt(GameConstants.RateUsCounter, PlayerPrefs.GetInt(GameConstants.RateUsCounter) + 1);

        // The dialog opens at counts 3, 6, 9 and so on, but never once the RateUs button has
        // stored 1.
        if (((PlayerPrefs.GetInt(GameConstants.RateUsCounter) % 3) == 0) && PlayerPrefs.GetInt(GameConstants.RateUs) == 0)
        {
            StartCoroutine(ShowRateUsDialog());
        }

        coins = PlayerPrefs.GetInt(GameConstants.Coins, 0);
        GetLatestPlayerPrefs();

        coinText.text = coins.ToString();

        StartCoroutine(ShowBannerAd());

        if (PlayerPrefs.GetInt(GameConstants.RemoveAds, 0) == 1)
        {
            RemoveAdsObj.SetActive(false);
        }

        // 10 is the value the unlock-all purchase writes, so the offer stays hidden after buying.
        if (PlayerPrefs.GetInt(GameConstants.LevelsUnlocked,1) == 10)
        {
            UnlockAllObj.SetActive(false);
        }

        var level = PlayerPrefs.GetInt(GameConstants.LevelsUnlocked, 1);

        // Children below the unlocked count lose their lock mark (child 1), and the rest are made
        // non-interactable; for example, with 3 unlocked, levels 0 to 2 open and 3 onward stay
        // locked.
        for (int i = 0; i < levels.transform.childCount; i++)
        {
            if (i < level)
            {
                levels.transform.GetChild(i).transform.GetChild(1).gameObject.SetActive(false);
            }

            else
            {
                levels.transform.GetChild(i).GetComponent<Button>().interactable = false;
            }
        }

    }
    /// <summary>
    /// Shows the banner and logs the screen two seconds after Start.
    /// </summary>
    IEnumerator ShowBannerAd()
    {
        yield return new WaitForSeconds(2f);
        ConsoliPELDERIXUtills.showBanner();
        ConsoliPELDERIXUtills.logScreen("Main Menu");
    }
    public void PlayGame()
    {
        levelSelectionObj.SetActive(true);
    }

    public void RateUs()
    {
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
        PlayerPrefs.SetInt(GameConstants.RateUs, 1);
    }

    public void MoreApps()
    {
        Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
    }

    public void RateUsDialog()
    {
        rateUsDialogObj.SetActive(!rateUsDialogObj.activeInHierarchy);
    }

    public void AboutUsDialog()
    {
        aboutUsDialogObj.SetActive(!aboutUsDialogObj.activeInHierarchy);
    }
    [SerializeField]
    public PrivacyPolicies policies;
    [System.Serializable]
    public class PrivacyPolicies
    {
        public string PELDERIX = "http://studio-one.example/privacy-policy/";
        public string ELRITRO = "http://studio-two.example/privacy-policy/";
        public string VG = "http://studio-three.example/privacy-policy/";
        public string IXVORIO = "http://studio-four.example/privacy/";
        public string MELROVIK = "http://studio-five.example/privacy-policy";
        public string SELVATIX = "http://studio-six.example/privacy-policy/";
    }
    /// <summary>
    /// Opens the policy link for the first prefix that the bundle identifier contains, tested in
    /// this order; an identifier matching none of them opens nothing.
    /// </summary>
    public void PrivacyPolicy()
    {
        string bundleIdentifier = ConsoliAds.Instance.bundleIdentifier;
        if (bundleIdentifier.Contains("com.pelderix"))
        {
            Application.OpenURL(policies.PELDERIX);
        }
        else if (bundleIdentifier.Contains("com.ixvorio"))
        {
            Application.OpenURL(policies.IXVORIO);
        }
        else if (bundleIdentifier.Contains("com.vg"))
        {
            Application.OpenURL(policies.VG);
        }
        else if (bundleIdentifier.Contains("com.elritro"))
        {
            Application.OpenURL(policies.ELRITRO);
        }
        else if (bundleIdentifier.Contains("com.melrovik"))
        {
            Application.OpenURL(policies.MELROVIK);
        }
        else if (bundleIdentifier.Contains("com.ids"))
        {
            Application.OpenURL(policies.SELVATIX);
        }
    }
    /// <summary>
    /// Mode 0 stores level 0 and opens level selection; any other value stores 20 and goes straight
    /// to the bike carousel, reset to the first bike.
    /// </summary>
    public void ModeSelected(int val)
    {
        PlayerPrefs.SetInt(GameConstants.LevelSelected, val == 0 ? 0 : 20);

        if (val == 0)
        {
            levelSelectionObj.SetActive(true);
        }
        else
        {
            // The current bike is hidden before the index is reset, so only child 0 stays active.
            bicycles.GetChild(bikeVisible).gameObject.SetActive(false);
            bikeVisible = 0;
            bicycles.GetChild(bikeVisible).gameObject.SetActive(true);
            vehicleSelectionObj.SetActive(true);
            levelSelectionObj.SetActive(false);
        }

        mode = val;
    }

    void GetLatestPlayerPrefs()
    {
        vehicle01 = PlayerPrefs.GetInt(GameConstants.Vehicle01, 0) == 0 ? false : true;
        vehicle02 = PlayerPrefs.GetInt(GameConstants.Vehicle02, 0) == 0 ? false : true;
    }

    /// <summary>
    /// Child 0 of each paid bike is a lock mark shown while it is not owned. Bike 0 is free, so its
    /// buy button and price stay hidden; bikes 1 and 2 show their price only while unowned. Update
    /// calls this every frame, so a purchase shows on the next frame.
    /// </summary>
    void VehicleObjects()
    {
		bicycles.GetChild(1).GetChild(0).gameObject.SetActive(!vehicle01);
		bicycles.GetChild(2).GetChild(0).gameObject.SetActive(!vehicle02);

        if (bikeVisible==0)
        {
            BuyButton.SetActive(false);
            buyText.gameObject.SetActive(false);
        }

        if (bikeVisible ==1)
        {
            BuyButton.SetActive(!vehicle01);
            buyText.gameObject.SetActive(!vehicle01);
            buyText.text = "1500 Coins";
        }

        if(bikeVisible ==2)
        {
             BuyButton.SetActive(!vehicle02);
            buyText.gameObject.SetActive(!vehicle02);
            buyText.text = "2750 Coins";
        }
    }

    /// <summary>
    /// No bound check here: Update hides the Previous button while bikeVisible is 0.
    /// </summary>
    public void PreviousBike()
    {
        bicycles.GetChild(bikeVisible).gameObject.SetActive(false);
        bikeVisible--;
        bicycles.GetChild(bikeVisible).gameObject.SetActive(true);
    }

    /// <summary>
    /// Update hides the Next button while bikeVisible is 2, which keeps the index on one of the
    /// three bikes.
    /// </summary>
    public void NextBike()
    {	
        bicycles.GetChild(bikeVisible).gameObject.SetActive(false);
        bikeVisible++;
        bicycles.GetChild(bikeVisible).gameObject.SetActive(true);
    }

	/// <summary>
	/// Saves the carousel index as the chosen vehicle. The scene load itself starts in Update once
	/// the loading screen is active and shouldLoadScene is true.
	/// </summary>
	public void BikeSelected()
	{
		PlayerPrefs.SetInt (GameConstants.VehicleSelected, bikeVisible);

        loadingScreenObj.SetActive (true);

        shouldLoadScene = true;
    }

	/// <summary>
	/// Returns from the carousel with the level page reset to child 0.
	/// </summary>
	public void BackToLevelSelection ()
	{
        levelSelectionObj.SetActive (true);
		levels.transform.GetChild(levelVisible).gameObject.SetActive(false);
		levelVisible = 0;
		levels.transform.GetChild(levelVisible).gameObject.SetActive(true);
		vehicleSelectionObj.SetActive (false);
	}

    /// <summary>
    /// Shows the not-enough-coins message for 3.5 seconds; each failed buy starts its own
    /// coroutine.
    /// </summary>
    IEnumerator MsgDisplayer()
    {
        msg.SetActive(true);
        yield return new WaitForSeconds(3.5f);
        msg.SetActive(false);
    }

    /// <summary>
    /// A price is taken from both the saved and the cached coins only when enough coins exist; for
    /// example, 2000 coins buying bike 1 leave 500. Otherwise the message shows. Bike 0 does
    /// nothing. GetLatestPlayerPrefs then reloads ownership, so the lock mark goes on the next
    /// frame.
    /// </summary>
    public void BuyVehicle()
    {
        if (bikeVisible == 1)
        {
            if (coins >= 1500)
            {
                PlayerPrefs.SetInt(GameConstants.Vehicle01, 1);

                PlayerPrefs.SetInt(GameConstants.Coins, coins - 1500);

                coins = coins - 1500;
            }

            else
            {
                StartCoroutine(MsgDisplayer());
            }
        }

        if (bikeVisible == 2)
        {
            if (coins >= 2750)
            {
                PlayerPrefs.SetInt(GameConstants.Vehicle02, 1);

                PlayerPrefs.SetInt(GameConstants.Coins, coins - 2750);

                coins = coins-2750;
            }
            else
            {
                StartCoroutine(MsgDisplayer());
            }
        }
        GetLatestPlayerPrefs();
    }

    /// <summary>
    /// Saves the chosen level and opens the carousel at bike 0 in place of level selection.
    /// </summary>
    public void LevelSelected(int val)
    {
        bicycles.GetChild(bikeVisible).gameObject.SetActive(false);
        bikeVisible = 0;
        bicycles.GetChild(bikeVisible).gameObject.SetActive(true);
        PlayerPrefs.SetInt(GameConstants.LevelSelected, val);
		vehicleSelectionObj.SetActive (true);
        levelSelectionObj.SetActive(false);
    }

    public void Back()
    {
        if (levelSelectionObj.activeInHierarchy)
        {
            levelSelectionObj.SetActive(false);
        }
    }

    /// <summary>
    /// The incoming page is the previous sibling, so levelVisible must be above 0 when this is
    /// called.
    /// </summary>
    public void Left()
    {
        
        StartCoroutine(MoveLeft(levels.transform.GetChild(levelVisible).gameObject.GetComponent<RectTransform>(), levels.transform.GetChild(levelVisible - 1).gameObject.GetComponent<RectTransform>()));

    }

    public void Right()
    {
         
        // The incoming page is the next sibling, so a later child of levels must exist.
        StartCoroutine(MoveRight (levels.transform.GetChild(levelVisible).gameObject.GetComponent<RectTransform>(), levels.transform.GetChild(levelVisible +1).gameObject.GetComponent<RectTransform>()));
        
    }

    /// <summary>
    /// Swaps page visibility and moves the index in one frame; the RectTransforms are only used to
    /// reach their GameObjects.
    /// </summary>
    IEnumerator MoveLeft (RectTransform objOut, RectTransform objIn)
    {
        objIn.gameObject.SetActive(true);
        objOut.gameObject.SetActive(false);
        levelVisible -= 1;
        yield return null;
    }

    IEnumerator MoveRight(RectTransform objOut, RectTransform objIn)
    {
        objIn.gameObject.SetActive(true);
        objOut.gameObject.SetActive(false);
        levelVisible += 1;
        yield return null;
    }

    //In-App Purchase Functions
    public void RestorePurchases()
    {
        // The sheet stays up while the store works; PurchaseSuccessful or PurchaseCanceled hides
        // it.
        InAppSheet.SetActive(true);
        PELDERIXInAppPurchases.restorePurchases(this);
    }

    public void InAppButtonClicked(int no)
    {
        InAppSheet.SetActive(true);
        // no indexes SKUS; the callbacks treat SKUS[0] as remove ads and SKUS[1] as unlock all.
        PELDERIXInAppPurchases.PurchaseItem(pelderixInApp.SKUS[no].ID, this);
    }

    /// <summary>
    /// Only logs which item was cancelled, then hides the sheet.
    /// </summary>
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

        InAppSheet.SetActive(false);

    }

    /// <summary>
    /// SKU 0 turns ads off and stores RemoveAds 1, so Start hides that offer next time. SKU 1
    /// stores 10 unlocked levels and opens every level button right away.
    /// </summary>
    public void PurchaseSuccessful(string Id)
    {
        if (Id.Equals(pelderixInApp.SKUS[0].ID))
        {
            ConsoliPELDERIXUtills.logScreen("Remove Ads In Apps Purchased Successfully");

            ConsoliPELDERIXUtills.removeAds();

            PlayerPrefs.SetInt(GameConstants.RemoveAds, 1);

            RemoveAdsObj.SetActive(false);
        }

        if (Id.Equals(pelderixInApp.SKUS[1].ID))
        {
            ConsoliPELDERIXUtills.logScreen("Unlock All(Levels) In Apps Purchased Successfully");

            PlayerPrefs.SetInt(GameConstants.LevelsUnlocked, 10);

            // Writes PlayerPrefs to disk at once, not only when the application quits.
            PlayerPrefs.Save();

            UnlockAllObj.SetActive(false);

            for (int i = 0; i < levels.transform.childCount; i++)
            {
                levels.transform.GetChild(i).transform.GetChild(1).gameObject.SetActive(false);
                levels.transform.GetChild(i).GetComponent<Button>().interactable = true;
            }
        }

        InAppSheet.SetActive(false);

    }

    /// <summary>
    /// Every frame, Escape shows an ad, and the bike buttons, arrows and coin label are refreshed.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ConsoliPELDERIXUtills.showAd(1);
        }

        VehicleObjects();

        // Hiding the arrows at the ends is what keeps bikeVisible between 0 and 2 for three bikes.
        PreviousBikeButton.SetActive(bikeVisible == 0 ? false : true);
        NextBikeButton.SetActive(bikeVisible == 2 ? false : true);

        coinText.text = coins.ToString();

        // Clearing the flag after the first start means the load coroutine runs once.
        if (loadingScreenObj.activeInHierarchy && shouldLoadScene)
        {
            StartCoroutine(LoadTheScene());

            shouldLoadScene = false;
        }
    }

    /// <summary>
    /// Starts true, so a load begins as soon as the loading screen is active.
    /// </summary>
    public bool shouldLoadScene = true;

    /// <summary>
    /// Loads in the background with activation held back; Unity keeps progress at 0.9 until
    /// activation is allowed, so the loop waits for that point and then lets the scene switch.
    /// </summary>
    IEnumerator LoadTheScene()
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(GameConstants.GamePlayScene);

        operation.allowSceneActivation = false;

        while (operation.progress <0.9f)
        {
            yield return null;
        }

        operation.allowSceneActivation = true;
    }
}

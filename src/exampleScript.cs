/*
 * Test screen for ad, purchase and sign-in services. Start shows a banner and subscribes to the
 * rewarded-video and sign-in events. OnGUI draws buttons, and each button calls one service.
 * Purchase results come back through the IGSSInAppPurchases callbacks below. A success only sets a
 * private flag and logs the SKU.
 */
using UnityEngine;
using ConsoliGSSUtills = ConsoliPELDERIXUtills;
using GSSInAppPurchases = PELDERIXInAppPurchases;

public class exampleScript : MonoBehaviour , IGSSInAppPurchases
{
 
	private bool purchaseSuccess ;

	// Use this for initialization
	void Start ()
	{

		//static method sample for registering to a class re
		ConsoliAds.onRewardedVideoAdCompletedEvent += onRewardedVideoAdCompleted;

		ConsoliGSSUtills.showBanner();

		GooglePlayCenterWrapper.onSignInSucceededEvent += signinSuccess;
		GooglePlayCenterWrapper.onSignInFailedEvent += signinFail;

	}
	
	// The events are static: the handlers are removed here, so a reloaded screen answers once.
	void OnDestroy ()
	{
		ConsoliAds.onRewardedVideoAdCompletedEvent -= onRewardedVideoAdCompleted;
		GooglePlayCenterWrapper.onSignInSucceededEvent -= signinSuccess;
		GooglePlayCenterWrapper.onSignInFailedEvent -= signinFail;
	}

	// Update is called once per frame
	void Update ()
	{


	}

	/// <summary>
	/// The Rects are in screen pixels from the top left: two columns at x 10 and x 170, with rows
	/// 100 apart starting at y 130.
	/// </summary>
	void OnGUI ()
	{
		// OnGUI can run several times per frame, but GUI.Button returns true only on the click
		// event, so each press makes one call.
		if (GUI.Button (new Rect (10,130,150,100), "Show Exit Ad"))
		{
			ConsoliGSSUtills.showExitAd ();
		}

		if (GUI.Button (new Rect (10,230,150,100), "Show Rewarded Ad"))
		{
		ConsoliGSSUtills.showRewardedVideo();   //this is static void method sample
		}

		if (GUI.Button (new Rect (10,330,150,100), "Purchase Item"))
		{

			// Passing this hands the object over as the IGSSInAppPurchases receiver for this SKU's
			// result.
			GSSInAppPurchases.PurchaseItem("com.gss.police.sniper.prison.gaurd.removeads",this);

		}

		if (GUI.Button (new Rect (10,430,150,100), "Login Game Center"))
		{
			GooglePlayCenterWrapper.beginSignIn ();
		}

		if (GUI.Button (new Rect (170,130,150,100), "Show Leaderboard"))
		{
			GooglePlayCenterWrapper.showLeaderboard ("YOUR_LEADERBOARD_ID");
		}

		if (GUI.Button (new Rect (170,230,150,100), "Log Event"))
		{
			ConsoliGSSUtills.logScreen("MainMenu");
		}

		if (GUI.Button (new Rect (170,330,150,100), "Show Ad"))
		{
			ConsoliGSSUtills.showAd (2);
		}

		if (GUI.Button (new Rect (170,430,150,100), "Hide Banner"))
		{
			Debug.Log("Hiding Banner.");
			ConsoliGSSUtills.hideBanner ();
		}


		if (GUI.Button (new Rect (170,530,150,100), "Show Banner"))
		{
			Debug.Log("Showing Banner.");
			ConsoliGSSUtills.showBanner ();
		}

	}

	public void PurchaseSuccessful(string sku)
	{
		purchaseSuccess = true;
		Debug.Log("Purchase Success with SKU::" + sku);
	}

	public void PurchaseCanceled(string sku)
	{
		Debug.Log("Purchase Cancelled with SKU::" + sku);
	}

	/// <summary>
	/// Runs when the static rewarded-video event subscribed in Start fires.
	/// </summary>
	public void onRewardedVideoAdCompleted() 
	{
		Debug.Log ("Rewarded Video Ad Shown...");
	}


	public void signinSuccess() 
	{
		Debug.Log ("Google Game Center SIgned in Success Client."); 
	}

	public void signinFail() 
	{
		Debug.Log ("Google Game Center SIgned in FAIL Client.");
	}

}

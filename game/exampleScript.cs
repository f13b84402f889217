/*
 * Test screen for the ad, purchase and sign-in wrappers. Start subscribes handlers to static
 * rewarded-ad and sign-in events and shows a banner, and OnDestroy removes those handlers. OnGUI
 * buttons call the wrappers directly. A purchase passes this object as the IGSSInAppPurchases
 * callback target, so PurchaseSuccessful or PurchaseCanceled report the result. Every handler only
 * logs, except purchase success, which also sets purchaseSuccess.
 */
using UnityEngine;

public class exampleScript : MonoBehaviour,IGSSInAppPurchases
{
    /// <summary>
    /// Set to true on a successful purchase; this class never reads or resets it.
    /// </summary>
    bool purchaseSuccess =false;
    // Use this for initialization
    void Start () 
	{
        ConsoliAds.onRewardedVideoAdShownEvent += onRewardedVideoAdShown;
        ConsoliPELDERIXUtills.showBanner();
        GooglePlayCenterWrapper.onSignInSucceededEvent += signinSuccess;
        GooglePlayCenterWrapper.onSignInFailedEvent += signinFail;
    }
    // The static events would otherwise keep this object and call it again after the scene unloads.
    void OnDestroy()
    {
        ConsoliAds.onRewardedVideoAdShownEvent -= onRewardedVideoAdShown;
        GooglePlayCenterWrapper.onSignInSucceededEvent -= signinSuccess;
        GooglePlayCenterWrapper.onSignInFailedEvent -= signinFail;
    }
    // Update is called once per frame
    void Update ()
    {
		
	}

    /// <summary>
    /// OnGUI can run several times per frame, but GUI.Button returns true only on the event where
    /// the click lands, so each wrapper is called once per press. Buttons form two columns of four
    /// at x 10 and 170, each 150 by 100.
    /// </summary>
    void OnGUI()
    {
		if (GUI.Button(new Rect(10, 130, 150, 100), "Show Exit Ad")) 
		{
			ConsoliPELDERIXUtills.showExitAd ();
		}
        if (GUI.Button(new Rect(10, 230, 150, 100), "Show Rewarded Ad"))
        {
            ConsoliPELDERIXUtills.showRewardedVideo();
        }

        if (GUI.Button(new Rect(10, 330, 150, 100), "Purchase Item"))
        {
			PELDERIXInAppPurchases.PurchaseItem("YOUR_PRODUCT_SKU", this);
        }

        if (GUI.Button(new Rect(10, 430, 150, 100), "Login Game Center"))
        {
            GooglePlayCenterWrapper.beginSignIn();
        }

        if (GUI.Button(new Rect(170, 130, 150, 100), "Show Leaderboard"))
        {
            GooglePlayCenterWrapper.showLeaderboard("YOUR_LEADERBOARD_ID");
        }

        if (GUI.Button(new Rect(170, 230, 150, 100), "Log Event"))
        {
            ConsoliPELDERIXUtills.logScreen("MainMenu");
        }
        if (GUI.Button(new Rect(170, 330, 150, 100), "Show Ad"))
        {
            ConsoliPELDERIXUtills.showAd(3);
        }

        if (GUI.Button(new Rect(170, 430, 150, 100), "Hide Banner"))
        {
			Debug.Log ("Hiding Banner.");
            ConsoliPELDERIXUtills.hideBanner();
        }
    }
    public void PurchaseSuccessful(string sku)
    {
        purchaseSuccess = true;
        Debug.Log("Purchase Success with SKU::"+sku);
    }
    public void PurchaseCanceled(string sku)
    {
        Debug.Log("Purchase Cancelled with SKU::" + sku);
    }

    public void onRewardedVideoAdShown()
    {
        Debug.Log("Rewarded Video Ad Shown...");
    }


    public void signinSuccess()
    {
        Debug.Log("Google Game Center SIgned in Success Client.");
    }
    public void signinFail()
    {
        Debug.Log("Google Game Center SIgned in FAIL Client.");
    }
}

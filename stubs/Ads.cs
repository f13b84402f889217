// Stand-ins for the ad network (ConsoliAds, ConsoliPELDERIXUtills), the in-app purchase service
// (PELDERIXInAppPurchases, IGSSInAppPurchases) and the Google Play games sign-in (GooglePlayCenterWrapper):
// small working replacements written from the game's callers (exampleScript, WeaponUpgradeScript).
// There is no service: nothing is shown or bought, each call logs what it was asked with Debug.Log.
using System;
using UnityEngine;

public class ConsoliAds
{
    static ConsoliAds instance;
    public static ConsoliAds Instance => instance ??= new ConsoliAds();
    /// <summary>Never raised: no rewarded video is shown.</summary>
    public static event Action onRewardedVideoAdShownEvent;
    public void LogScreen(string name) => Debug.Log("ConsoliAds.LogScreen: " + name);
}

public static class ConsoliPELDERIXUtills
{
    public static void showBanner() => Debug.Log("Ads: showBanner (no ad shown)");
    public static void hideBanner() => Debug.Log("Ads: hideBanner");
    public static void showExitAd() => Debug.Log("Ads: showExitAd (no ad shown)");
    public static void showRewardedVideo() => Debug.Log("Ads: showRewardedVideo (no ad shown)");
    public static void showAd(int scene) => Debug.Log("Ads: showAd " + scene + " (no ad shown)");
    public static void logScreen(string name) => Debug.Log("Ads: logScreen " + name);
}

public interface IGSSInAppPurchases
{
    void PurchaseSuccessful(string sku);
    void PurchaseCanceled(string sku);
}

public static class PELDERIXInAppPurchases
{
    /// <summary>Nothing can be paid for: the receiver is always told the purchase was cancelled.</summary>
    public static void PurchaseItem(string sku, IGSSInAppPurchases receiver)
    {
        Debug.Log("InAppPurchases: PurchaseItem " + sku + " (no store: cancelled)");
        receiver?.PurchaseCanceled(sku);
    }
}

public static class GooglePlayCenterWrapper
{
    /// <summary>Never raised: there is no service to sign in to.</summary>
    public static event Action onSignInSucceededEvent;
    public static event Action onSignInFailedEvent;

    public static void beginSignIn()
    {
        Debug.Log("GooglePlay: beginSignIn (no service: failed)");
        onSignInFailedEvent?.Invoke();
    }

    public static void showLeaderboard(string id) => Debug.Log("GooglePlay: showLeaderboard " + id + " (not shown)");
}

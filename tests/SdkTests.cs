/*
 * Clicks the example screen's eight buttons in two columns of four. The checks require the logged
 * calls in order and no success message.
 */
using UnityEngine;
using Xunit;

public class SdkTests : EngineTest
{
    [Fact]
    public void J25_Buttons()
    {
        Make<exampleScript>("sdk");
        Host.Frame();
        foreach (float x in new[] { 85f, 245f })
            foreach (float top in new[] { 130f, 230f, 330f, 430f })
                Host.Click(x, 640 - top - 50);
        Assert.Matches("showBanner.*showExitAd.*showRewardedVideo.*PurchaseItem YOUR_PRODUCT_SKU.*Purchase Cancelled with SKU::YOUR_PRODUCT_SKU"
            + ".*beginSignIn.*SIgned in FAIL.*showLeaderboard YOUR_LEADERBOARD_ID.*logScreen MainMenu.*showAd 3.*Hiding Banner.*hideBanner",
            string.Join("|", Debug.logs));
        Assert.DoesNotContain(Debug.logs, l => l.Contains("Success"));
        Assert.Empty(Host.errors);
    }
}

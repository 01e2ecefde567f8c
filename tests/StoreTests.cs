/*
 * Checks what each store product grants through Purchaser.ProcessPurchase, using Paid(n) for known
 * products and a raw product for an unknown id. Coins, levels and ads are read back from
 * Preferences, and vehicle unlocks from PlayerPrefs. Restoring purchases is checked on two
 * platforms.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests : Fresh
{
    [Fact]
    public void EachOtherPurchaseGrantsWhatItOffers()
    {
        Screens.Open("ModeSelection");
        // Product 1 gives 2500 coins and removes ads, and products 2 to 4 together add 30000,
        // reaching 32500.
        Purchaser.Instance.ProcessPurchase(Paid(1));
        Assert.Equal(2500, Preferences.Instance.Coins);
        Assert.Equal(1, Preferences.Instance.RemoveAds);
        Purchaser.Instance.ProcessPurchase(Paid(2));
        Purchaser.Instance.ProcessPurchase(Paid(3));
        Purchaser.Instance.ProcessPurchase(Paid(4));
        Assert.Equal(32500, Preferences.Instance.Coins);

        // Product 6 sets the level to 10, while product 9 sets it to 11 and also unlocks the sixth
        // vehicle and the unlock-all flag.
        Purchaser.Instance.ProcessPurchase(Paid(6));
        Assert.Equal(10, Preferences.Instance.Level);
        Purchaser.Instance.ProcessPurchase(Paid(9));
        Assert.Equal(11, Preferences.Instance.Level);
        Assert.Equal(1, PlayerPrefs.GetInt("vehicles6"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockAllVehicles"));
    }

    [Fact]
    public void AnUnknownProductGrantsNothing()
    {
        Screens.Open("ModeSelection");
        // An unknown id still returns Complete, but it logs the product as unrecognized and grants
        // no coins, ad removal or mode.
        Assert.Equal(PurchaseProcessingResult.Complete, Purchaser.Instance.ProcessPurchase(new PurchaseEventArgs(new Product("other"))));
        Assert.Contains("Unrecognized product", Log);
        Assert.Equal(0, Preferences.Instance.Coins);
        Assert.Equal(0, Preferences.Instance.RemoveAds);
        Assert.Equal(0, Preferences.Instance.IsCarModeOn);
    }

    [Fact]
    public void PurchasesAreRestoredOnlyOnApple()
    {
        Screens.Open("ModeSelection");
        // Off Apple the request is refused before it starts, and on iPhone the restore reports
        // False and removes no ads.
        Purchaser.Instance.RestorePurchases();
        Assert.Contains("Not supported on this platform", Log);
        Assert.DoesNotContain("RestorePurchases started", Log);

        Application.platform = RuntimePlatform.IPhonePlayer;
        Purchaser.Instance.RestorePurchases();
        Assert.Contains("RestorePurchases continuing: False", Log);
        Assert.Equal(0, Preferences.Instance.RemoveAds);
    }
}

/*
 * Tests the mode, vehicle and character selection screens, opened through Screens, with coins and
 * ownership read from Preferences and PlayerPrefs. Time moves only when Frames is called, and
 * scene loads show in Host.loadedScene, which reads -1 when nothing was loaded. Store purchases
 * are simulated by passing Paid(n) to Purchaser.ProcessPurchase, and ads, analytics and failures
 * are checked as text in Log. Unlocks persist, so reopening a screen shows the state that an
 * earlier purchase left.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Fresh
{
    [Theory]
    [InlineData("Mode1", 3, false)]
    [InlineData("Mode2", 5, true)]
    public void ChoosingAModeLoadsItsSceneWhileTheBarFills(string mode, int scene, bool carMode)
    {
        // Without this the second mode stays locked, so both rows could not load their scene.
        Preferences.Instance.IsCarModeOn = 1;           // the challenge mode bought
        ModeSelection screen = (ModeSelection)Screens.Open("ModeSelection");
        // Invokes the screen's handler by the mode's name, exactly as a button press would.
        Screens.Call(mode, null);
        Assert.True(screen.Loading.activeSelf);
        // One frame fills the bar to 0.45, checked to three decimals, and two more frames fill it
        // and finish the load: Mode1 goes to scene 3 outside car mode, Mode2 to scene 5 in it.
        Frames(1);
        Assert.Equal(0.45f, screen.FillBar.fillAmount, 3);
        Frames(2);
        Assert.Equal(1f, screen.FillBar.fillAmount);
        Assert.Equal(scene, Host.loadedScene);
        Assert.Equal(carMode, GameManager.Instance.isCarmode);
    }

    [Fact]
    public void BuyingTheChallengeModeMakesItsButtonUsable()
    {
        ModeSelection screen = (ModeSelection)Screens.Open("ModeSelection");
        // With no Paid event, the failure callback runs and the challenge mode stays locked with
        // its unlock button shown.
        screen.BuyAllMode();
        Assert.Contains("OnPurchaseFailed", Log);
        Assert.False(screen.CarMode.interactable);
        Assert.True(screen.UnlockAllBtn.activeSelf);
        Assert.Equal(0, Preferences.Instance.IsCarModeOn);

        // Product 5 unlocks the mode and also removes ads, and a freshly opened screen keeps the
        // button usable.
        Purchaser.Instance.ProcessPurchase(Paid(5));
        Assert.True(screen.CarMode.interactable);
        Assert.False(screen.UnlockAllBtn.activeSelf);
        Assert.Equal(1, Preferences.Instance.RemoveAds);
        Assert.True(((ModeSelection)Screens.Open("ModeSelection")).CarMode.interactable);
    }

    [Fact]
    public void BuyingAVehicleWithCoinsOwnsIt()
    {
        // The second vehicle costs 500, so 600 coins leave 100, shown as "100$".
        Preferences.Instance.Coins = 600;
        CarSelection screen = (CarSelection)Screens.Open("CarSelection");
        screen.RightFun();
        Assert.Equal("500$", screen.price.text);
        Assert.True(screen.lockImage.activeSelf);
        screen.BuyButton();
        Assert.Equal("Owned", screen.price.text);
        Assert.False(screen.lockImage.activeSelf);
        Assert.True(screen.PlayBtn.activeSelf);
        Assert.Equal("100$", screen.totalEarning.text);
    }

    [Fact]
    public void BuyingWithoutEnoughCoinsIsRefused()
    {
        // One coin short of the 500 price: the refusal shows the not-enough-cash panel and changes
        // neither the coins nor the "vehicles2" key.
        Preferences.Instance.Coins = 499;
        CarSelection screen = (CarSelection)Screens.Open("CarSelection");
        screen.RightFun();
        screen.BuyButton();
        Assert.True(screen.EnoughCash.activeSelf);
        Assert.Equal(499, Preferences.Instance.Coins);
        Assert.Equal(0, PlayerPrefs.GetInt("vehicles2"));
    }

    [Fact]
    public void BrowsingWrapsAroundBothWays()
    {
        CarSelection screen = (CarSelection)Screens.Open("CarSelection");
        // There are six vehicles: Left from the first wraps to the sixth at 3000$, and Right from
        // the sixth wraps back to the first at 0$.
        screen.LeftFun();
        Assert.Equal(6, CarSelection.CharacterNumber);
        Assert.Equal("3000$", screen.price.text);
        screen.RightFun();
        Assert.Equal(1, CarSelection.CharacterNumber);
        Assert.Equal("0$", screen.price.text);
    }

    [Fact]
    public void PickingAnOwnedVehicleStartsTheGame()
    {
        // Setting "vehicles2" to 1 marks the second vehicle as owned before the screen reads it.
        PlayerPrefs.SetInt("vehicles2", 1);
        CarSelection screen = (CarSelection)Screens.Open("CarSelection");
        screen.RightFun();
        screen.SelectVehicle();
        Assert.True(screen.loading.activeSelf);
        Assert.Equal(2, GameManager.Instance.currentCar);
        Assert.Equal(1, GameManager.Instance.SessionStatus);
        // The bar is full after two frames, but the scene, 4, is only loaded on the third.
        Frames(2);
        Assert.Equal(1f, screen.FillBar.fillAmount);    // full once the load is at 0.9
        Frames(1);
        Assert.Equal(4, Host.loadedScene);
    }

    [Fact]
    public void ALockedVehicleIsRefused()
    {
        CarSelection screen = (CarSelection)Screens.Open("CarSelection");
        // With no "vehicles1" key the first vehicle counts as locked, so even after three frames
        // no loading panel shows and no scene loads.
        screen.SelectVehicle();
        Frames(3);
        Assert.False(screen.loading.activeSelf);
        Assert.Equal(-1, Host.loadedScene);
    }

    [Fact]
    public void ARewardedVideoEarns500CoinsOnEitherScreen()
    {
        CarSelection cars = (CarSelection)Screens.Open("CarSelection");
        // Each video adds 500 coins, and the total is shared across screens: two videos here and
        // one on the character screen give 1500.
        cars.ShowrewardedVideo();
        Assert.Equal("500$", cars.totalEarning.text);
        cars.ShowrewardedVideo();
        Assert.Equal(1000, Preferences.Instance.Coins);

        CharacterSelection characters = (CharacterSelection)Screens.Open("CharacterSelection");
        characters.ShowrewardedVideo();
        Assert.Equal("1500$", characters.totalEarning.text);
        Assert.False(characters.videoNotAvailable.activeSelf);
    }

    [Fact]
    public void BuyingAllVehiclesOwnsEachOneAndEndsTheOffer()
    {
        CarSelection screen = (CarSelection)Screens.Open("CarSelection");
        Assert.True(screen.UnlockAllDialogue.activeSelf);
        // Asking to buy all vehicles grants nothing until product 7 is processed.
        screen.BuyAllCars();
        Assert.Equal(0, PlayerPrefs.GetInt("vehicles1"));

        Purchaser.Instance.ProcessPurchase(Paid(7));
        Assert.False(screen.UnlockButton.activeSelf);
        // Walks all six vehicles with Right, checking that each one reads "Owned".
        for (int i = 0; i < 6; i++)
        {
            Assert.Equal("Owned", screen.price.text);
            screen.RightFun();
        }
        // A screen opened after the purchase no longer offers the unlock-all dialogue.
        screen = (CarSelection)Screens.Open("CarSelection");
        Assert.False(screen.UnlockAllDialogue.activeSelf);
    }

    [Fact]
    public void BuyingACharacterWithCoinsOwnsItAfterTheFirstVisitBonus()
    {
        // The first visit to the character screen grants 1000 coins once: reopening after spending
        // them all still leaves 0.
        PlayerPrefs.SetInt("IsFirsttime", 1);           // as a first launch leaves it
        CharacterSelection screen = (CharacterSelection)Screens.Open("CharacterSelection");
        Assert.Equal("1000$", screen.totalEarning.text);
        screen.RightFun();
        // The second character costs 1000, exactly the bonus, so buying it leaves 0 coins.
        Assert.Equal("1000$", screen.price.text);
        screen.BuyButton();
        Assert.Equal("Owned", screen.price.text);
        Assert.Equal(0, Preferences.Instance.Coins);

        Screens.Open("CharacterSelection");
        Assert.Equal(0, Preferences.Instance.Coins);
    }

    [Fact]
    public void PickingAnOwnedCharacterStartsTheGameplayUnderABanner()
    {
        // Marks the first character as owned, so selecting it starts loading, logs a big banner
        // and reaches scene 6 on the third frame.
        PlayerPrefs.SetInt("Character1", 1);
        CharacterSelection screen = (CharacterSelection)Screens.Open("CharacterSelection");
        screen.SelectVehicle();
        Assert.True(screen.loading.activeSelf);
        Assert.Equal(1, GameManager.Instance.currentCharacter);
        Assert.Contains("big banner", Log);
        Frames(2);
        Assert.Equal(1f, screen.FillBar.fillAmount);
        Frames(1);
        Assert.Equal(6, Host.loadedScene);
    }

    [Fact]
    public void BuyingAllCharactersOwnsEachOne()
    {
        CharacterSelection screen = (CharacterSelection)Screens.Open("CharacterSelection");
        Assert.True(screen.UnlockAllDialogue.activeSelf);
        // Product 8 owns all three characters, which the loop then walks through.
        screen.BuyAllCharacter();
        Assert.Equal(0, PlayerPrefs.GetInt("Character1"));

        Purchaser.Instance.ProcessPurchase(Paid(8));
        Assert.False(screen.UnlockButton.activeSelf);
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal("Owned", screen.price.text);
            screen.RightFun();
        }
    }

    [Fact]
    public void ScreensShowAnInterstitialUntilAdsAreRemoved()
    {
        Screens.Open("ModeSelection");
        // Opening a screen shows an interstitial until product 0 removes ads and hides the banner.
        Assert.Contains("interstitial", Log);
        Purchaser.Instance.ProcessPurchase(Paid(0));
        Assert.Contains("banner hidden", Log);
        // Marks the log length so the checks below see only output written after ads were removed.
        int before = Log.Length;

        Screens.Open("CarSelection");
        PlayerPrefs.SetInt("Character1", 1);
        ((CharacterSelection)Screens.Open("CharacterSelection")).SelectVehicle();
        AdsUtility.showAd(false);
        Assert.DoesNotContain("interstitial", Log.Substring(before));
        Assert.DoesNotContain("big banner", Log.Substring(before));
    }

    [Fact]
    public void BackReturnsToTheMainMenu()
    {
        ModeSelection modes = (ModeSelection)Screens.Open("ModeSelection");
        modes.Back();
        Assert.Equal(1, Host.loadedScene);

        ((CarSelection)Screens.Open("CarSelection")).BackButton();
        Assert.Equal(1, Host.loadedScene);

        Screens.Open("CharacterSelection");
        // A held Escape does nothing until the platform is Android, and then it loads the main
        // menu, scene 1.
        Input.heldKeys.Add(KeyCode.Escape);
        Frames(1);
        Assert.Equal(-1, Host.loadedScene);
        Application.platform = RuntimePlatform.Android;
        Frames(1);
        Assert.Equal(1, Host.loadedScene);
    }

    [Fact]
    public void EachScreenLogsItsDesignEvents()
    {
        ((ModeSelection)Screens.Open("ModeSelection")).Mode1();
        ((CarSelection)Screens.Open("CarSelection")).BackButton();
        Screens.Open("CharacterSelection");
        // Substring(17) removes the 17-character "Analytics event: " prefix and keeps the event
        // names in the order they were logged.
        string[] events = Log.Split('\n').Where(line => line.StartsWith("Analytics event: ")).Select(line => line.Trim().Substring(17)).ToArray();
        Assert.Equal(new[] { "Mode Selection", "StoryModeSelection", "CarSelection", "CarSelectionToMainMenu", "CharacterSelection" }, events);
    }
}

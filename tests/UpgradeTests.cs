/*
 * Drives the upgrade (car selection) screen through scripted Session commands and checks the
 * resulting UI state and saved player preferences. Most tests start with AtUpgrade, which passes
 * an optional setup action to Session.AtMenu and then clicks through to the upgrade screen. Run
 * takes command strings and returns text that the tests search for logged effects such as toasts,
 * URLs and scene loads. Details checks the selected car index, that only that car's model is
 * active, its name label and its four stat sliders. Singletons such as UpgradeManager._instance
 * are read only after navigation has reached their screen.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Session;

public class UpgradeTests
{
    /// <summary>
    /// Each click of the right arrow moves the selection one car forward.
    /// </summary>
    const string Right = "click Upgrade_Right_Button_Click";

    /// <summary>
    /// After play is clicked it waits 1.3 seconds, the delay after which the discount test sees the
    /// popup, and then clicks the popup's back button so the upgrade buttons can be reached.
    /// </summary>
    static Session AtUpgrade(Action setup = null)
    {
        Session game = Session.AtMenu(setup);
        game.Run("click Menu_Play_Click", "wait 1.3", "click DicountBackClick");
        return game;
    }

    /// <summary>
    /// The range 0..10 covers all eleven cars, so the Where check fails if any other model is also
    /// active. Slider values are rounded to three decimals so that float values such as 0.05f equal
    /// the expected doubles.
    /// </summary>
    static void Details(UpgradeManager upgrade, int car, params double[] sliders)
    {
        Assert.Equal(car, StaticVariableClass.CurrentCarIndex);
        Assert.Equal(new[] { car }, Enumerable.Range(0, 11).Where(i => upgrade.AllVehicles[i].activeSelf));
        Assert.Equal(upgrade.carNameText[car], upgrade.carName.text);
        Assert.Equal(sliders, new[] { upgrade.speed, upgrade.acceleration, upgrade.handle, upgrade.brake }.Select(s => Math.Round(s.value, 3)));
    }

    [Fact]
    public void ArrowsStepThroughTheCarsShowingEachOnesDetailsAndWayToUnlock()
    {
        using Session game = AtUpgrade();
        UpgradeManager upgrade = UpgradeManager._instance;
        // Car 0 is first, so the left arrow (Arrows[0]) is disabled and the car can already be
        // started.
        Details(upgrade, 0, 0.05, 0.08, 0.1, 0.12);
        Assert.False(upgrade.Arrows[0].interactable);
        Shown(upgrade.start_Button);
        game.Run(Right);
        Details(upgrade, 1, 0.06, 0.1, 0.13, 0.15);
        Shown(upgrade.share_Button);
        Hidden(upgrade.buy_Button);
        // Nine more steps from car 1 reach car 10, the last index.
        game.Run(Enumerable.Repeat(Right, 9).ToArray());
        Details(upgrade, 10, 0.6, 1, 1, 1);
        Shown(upgrade.buy_Button);
        Shown(upgrade.video_Button);
        Assert.Equal("10000", upgrade.currentCarCost.text);
        Assert.Equal("6", upgrade.currentCarVideoCount.text);
        // The right arrow is disabled at the last car, and one step left enables it again.
        Assert.False(upgrade.Arrows[1].interactable);
        game.Run("click Upgrade_Left_Button_Click");
        Details(upgrade, 9, 0.54, 0.9, 1, 1);
        Assert.True(upgrade.Arrows[1].interactable);
    }

    [Fact]
    public void BuyingACarTakesItsCostAndUnlocksItsAchievementOrSaysCashIsShort()
    {
        using Session game = AtUpgrade(() => PlayerPrefs.SetInt("TotalCash", 3500));
        UpgradeManager upgrade = UpgradeManager._instance;
        // Two steps select car 2. Buying it turns 3500 into 2500, so it costs 1000, and a lock
        // status of 0 marks it unlocked.
        game.Run(Right, Right, "click Upgrade_Buy_Click");
        Assert.Equal(0, PlayerPrefs.GetInt("CarLockStatus2"));
        Assert.Equal("2500", upgrade.totalCash.text);
        Shown(upgrade.start_Button);
        Assert.Contains(3, PlayGameServicesHandler.Instance.unlockedAchievements);
        // Buying car 3 takes 2000 more, leaving 500. The next step moves to car 4 to set up the
        // short-cash case.
        game.Run(Right, "click Upgrade_Buy_Click", Right);
        Assert.Equal(500, StaticVariableClass.GetTotalCash());
        // The preferences snapshot shows that the refused purchase changes nothing.
        string prefs = game.Run("prefs");
        Assert.Contains("toast: Not Enough Cash to Unlock the Car", game.Run("click Upgrade_Buy_Click"));
        Assert.Equal(prefs, game.Run("prefs"));
        using Session last = AtUpgrade(() =>
        {
            PlayerPrefs.SetInt("TotalCash", 10000);
            // Cars 0 to 9 start unlocked, so buying car 10 with exactly its 10000 cost leaves no
            // car locked.
            for (int car = 0; car < 10; car++) PlayerPrefs.SetInt("CarLockStatus" + car, 0);
        });
        last.Run(Enumerable.Repeat(Right, 10).Append("click Upgrade_Buy_Click").ToArray());
        Assert.Equal("true", PlayerPrefs.GetString("AllCarsUnlocked"));
        Assert.False(UpgradeManager._instance.unlockAllCarsBtn.activeSelf);
        Assert.Contains(9, PlayGameServicesHandler.Instance.unlockedAchievements);
    }

    [Fact]
    public void EachVideoTakesOneOffTheCarsCountAndTheLastUnlocksIt()
    {
        using Session game = AtUpgrade();
        UpgradeManager upgrade = UpgradeManager._instance;
        // One video leaves a count of 1 and the car still locked (status 1). The second video
        // unlocks it.
        game.Run(Right, Right, "click Upgrade_VideoBtn_Click");
        Assert.Equal("1", upgrade.currentCarVideoCount.text);
        Assert.Equal(1, PlayerPrefs.GetInt("CarLockStatus2"));
        game.Run("click Upgrade_VideoBtn_Click");
        Assert.Equal(0, PlayerPrefs.GetInt("CarLockStatus2"));
        Shown(upgrade.start_Button);
    }

    [Fact]
    public void SharingUnlocksTheSharedCarAfterADelay()
    {
        using Session game = AtUpgrade();
        game.Run(Right);
        // At 0.7 seconds after sharing the car is still locked. The extra 0.1 seconds passes the
        // unlock delay.
        Assert.Contains("Facebook: share dialog", game.Run("click Upgrade_Share_Click", "wait 0.7"));
        Assert.Equal(1, PlayerPrefs.GetInt("CarLockStatus1"));
        game.Run("wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("CarLockStatus1"));
        Shown(UpgradeManager._instance.start_Button);
    }

    [Fact]
    public void FreeCashPagesPayOnceEachAlsoOnLaterVisits()
    {
        // Button index i opens pages[i].
        string[] pages = { "www.facebook.com", "www.instagram.com", "twitter.com", "www.youtube.com" };
        using Session game = AtUpgrade(() => PlayerPrefs.SetInt("TotalCash", 100));
        UpgradeManager upgrade = UpgradeManager._instance;
        game.Run("click Upgrade_FreeCashClick");
        Shown(upgrade.freeCashPage);
        for (int i = 0; i < pages.Length; i++)
        {
            Assert.Contains("open URL https://" + pages[i] + "/samplestudio", game.Run("click Upgrade_FreeCash_Buttons_Click " + i));
            // A second click on the same button is refused, so each page pays once: four pages
            // turn 100 into 2100, 500 apiece.
            Assert.Contains("not interactable", game.Run("click Upgrade_FreeCash_Buttons_Click " + i));
        }
        Assert.Equal("2100", upgrade.totalCash.text);
        game.Run("click Upgrade_FreeCash_Close_Click");
        Hidden(upgrade.freeCashPage);
        Shown(upgrade.UpgradePageAllBtns);
        using Session next = game.Restart();
        next.Run("click Menu_Play_Click", "wait 0.3");
        Assert.All(UpgradeManager._instance.freeCashButtons, button => Assert.False(button.GetComponent<Button>().interactable));
    }

    [Fact]
    public void DiscountOfferOpensOnEveryThirdVisitWhileSomethingIsLockedAndIsNotSold()
    {
        using Session game = Session.AtMenu(() => PlayerPrefs.SetString("com.samplestudio.unlock_everything", "$9.99"));
        game.Run("click Menu_Play_Click", "wait 0.3");
        DiscountPopup discount = DiscountPopup._instance;
        // The popup is not yet up at 0.3 seconds but appears after one more second.
        Hidden(discount.discountPopup);
        game.Run("wait 1");
        Shown(discount.discountPopup);
        Hidden(UpgradeManager._instance.UpgradePageAllBtns);
        Assert.Equal(AdsManager.Instance.discountDescription, discount.descriptionText.text);
        Assert.Equal("$9.99 BUY", discount.oldCost.text + " " + discount.newCost.text);
        // The purchase fails, so the offer is not sold and can be closed.
        Assert.Contains("unlock_everything_offer failed", game.Run("click DicountBuyClick"));
        game.Run("click DicountBackClick");
        Hidden(discount.discountPopup);
        Shown(UpgradeManager._instance.UpgradePageAllBtns);
        // Going home and back makes another visit, and the popup stays hidden even after 1.3
        // seconds.
        game.Run("click Upgrade_Home_Click", "wait 0.3", "click Menu_Play_Click", "wait 1.3");
        Hidden(DiscountPopup._instance.discountPopup);
    }

    [Fact]
    public void ShopShowsCashAndPricesAnimatingInAndBackHidesIt()
    {
        using Session game = AtUpgrade(() => PlayerPrefs.SetInt("TotalCash", 700));
        UpgradeManager upgrade = UpgradeManager._instance;
        ShopPage shop = upgrade.shopPage.GetComponent<ShopPage>();
        game.Run("click UpgradeShopClick");
        Shown(upgrade.shopPage);
        Assert.Equal("700", upgrade.shopTotalCash.text);
        // Every pack price reads BUY.
        Assert.Equal(Enumerable.Repeat("BUY", 5), shop.packsCostText.Select(cost => cost.text));
        // Button 7 starts hidden and is shown once 1.2 seconds of animation have passed.
        Hidden(shop.AllUI_Btns[7]);
        game.Run("wait 1.2");
        Shown(shop.AllUI_Btns[7]);
        game.Run("click Shop_Back_Click");
        Hidden(upgrade.shopPage);
    }

    [Fact]
    public void UnlockAllCarsIsRefusedUnpaid()
    {
        using Session game = AtUpgrade();
        // The snapshot shows that the refused purchase writes nothing.
        string prefs = game.Run("prefs");
        Assert.Contains("unlock_all_cars failed", game.Run("click Upgrade_UnlockAllCars_Click"));
        Assert.Equal(prefs, game.Run("prefs"));
    }

    [Fact]
    public void HomeAndStartLeaveThroughTheLoadingPageStartWithTheChosenCar()
    {
        using Session game = AtUpgrade(() => PlayerPrefs.SetInt("CarLockStatus3", 0));
        game.Run("click Upgrade_Home_Click");
        Assert.True(UpgradeManager._instance.loadingPage.activeSelf);
        Assert.Contains("scene Home loaded", game.Run("wait 0.3"));
        // Three right steps from car 0 choose car 3, and the gameplay scene spawns its clone.
        game.Run("click Menu_Play_Click", "wait 0.3", Right, Right, Right, "click Upgrade_Start_Click");
        Assert.True(UpgradeManager._instance.loadingPage.activeSelf);
        Assert.Contains("scene GamePlay loaded", game.Run("wait 0.3"));
        Assert.Equal("Car3(Clone)", VehicleManager._instance.currentCar.name);
    }
}

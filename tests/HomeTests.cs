/*
 * Drives the menu scene through a scripted Session. Session.Start gives a first launch, AtMenu
 * seeds PlayerPrefs through a callback, and Run sends clicks, waits, touches and settings whose
 * returned text is checked together with MenuManager, DailyBonusManager and other singletons.
 * Restart starts the game again on the saved PlayerPrefs, which shows that the tutorial, the daily
 * bonus time, the sound choice and the rating last from one start to the next.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Session;

public class HomeTests
{
    /// <summary>
    /// A day and a minute before now, so the saved time is past the one-day mark however long the
    /// setup takes; ToString uses the current culture.
    /// </summary>
    static string DayOld()
    {
        return DateTime.Now.AddDays(-1).AddMinutes(-1).ToString();
    }

    /// <summary>
    /// First throws when no object has the exact name; only the first match is searched for the
    /// component.
    /// </summary>
    static T Named<T>(string name) where T : Component
    {
        return EngineLoop.Objects().First(o => o.name == name).GetComponent<T>();
    }

    [Fact]
    public void FirstLaunchTutorialEndsOnTheMenuAndIsNotReplayed()
    {
        using Session game = Session.Start();
        // With no TutorialCompleted saved, the tutorial runs and the menu buttons stay hidden.
        Assert.False(MenuManager._instance.MenuUIButtons[0].activeSelf);
        // The character stands turned a quarter left of the car, and the animated one takes its place.
        Transform character = MenuManager._instance.character.transform;
        // Precision 3 compares the two angles after rounding to three decimals.
        Assert.Equal(MenuManager._instance.Car.transform.localEulerAngles.y - 90, character.localEulerAngles.y, 3);
        game.Run("click TutorialStartClick");
        // The animated character starts with the standing one's angles.
        Assert.Equal(character.localEulerAngles, MenuManager._instance.animCharacter.transform.localEulerAngles);
        game.Run("wait 2.5");
        // After the 2.5 s entering animation, the first help text is ACCELERATE and the door has
        // just closed.
        Assert.Equal("ACCELERATE", MenuManager._instance.helpText.text);
        Assert.True(MenuManager._instance.animCharacter.GetComponent<TutoEnterAnim>().closeDoorSound.isPlaying);
        // Seven taps on the help text reach the gear step, whose text keeps its line break.
        game.Run("click HelpTextBgClick", "click HelpTextBgClick", "click HelpTextBgClick", "click HelpTextBgClick",
            "click HelpTextBgClick", "click HelpTextBgClick", "click HelpTextBgClick");
        Assert.Equal("CHANGE \n GEAR", MenuManager._instance.helpText.text);
        // One more tap and Drive enable the RCC canvas and start the car.
        game.Run("click HelpTextBgClick", "click DriveClick");
        Assert.True(MenuManager._instance.rcc_Canvas.enabled);
        Assert.True(MenuManager._instance.Car.GetComponent<RCC_CarControllerV3>().engineRunning);
        // With all four markers touched and TutorialUI[8] set to 3, the tutorial saves itself as
        // done within 5 s and the daily bonus begins at day 1.
        game.Run("touch Park_F1", "touch Park_F2", "touch Park_B1", "touch Park_B2", "set TutorialUI[8] 3", "wait 5");
        Assert.Equal("true", PlayerPrefs.GetString("TutorialCompleted"));
        Assert.Equal(1, DailyBonusManager._instance.day);
        using Session next = game.Restart();
        // The restart finds TutorialCompleted and opens straight on the menu, without the
        // tutorial.
        Assert.True(MenuManager._instance.MenuUIButtons[0].activeSelf);
        Assert.False(MenuManager._instance.TutorialUI[0].activeSelf);
    }

    [Fact]
    public void DailyBonusOpensAfterADayAndItsClaimPaysIntoEveryCashLabel()
    {
        using Session game = Session.AtMenu(() =>
        {
            // A saved time over a day old opens the bonus at start, and CurrentDay 6 selects the
            // last day.
            PlayerPrefs.SetString("CurrentTime", DayOld());
            PlayerPrefs.SetInt("CurrentDay", 6);
            PlayerPrefs.SetInt("TotalCash", 100);
        });
        MenuManager menu = MenuManager._instance;
        DailyBonusManager bonus = DailyBonusManager._instance;
        Shown(bonus.dailyBonusPopup);
        Assert.False(menu.MenuUIButtons[0].activeSelf);
        // The claim button appears only after the popup's 0.5 s opening.
        Assert.False(bonus.claimButtons[5].activeSelf);
        game.Run("wait 0.5");
        // The seventh opening shows the last day's button.
        Assert.True(bonus.claimButtons[5].activeSelf);
        // The last day pays 3000, so 100 becomes 3100 in all four cash labels.
        Assert.Contains("toast: Cash 3000 Added Successfully", game.Run("click DailyBonus_Claim_Click 5"));
        Hidden(bonus.dailyBonusPopup);
        Assert.All(menu.MenuUIButtons, button => Assert.True(button.activeSelf));
        Assert.All(new[] { menu.totalCash, menu.storeTotalCash, menu.shopTotalCash, menu.settingsTotalCash }, cash => Assert.Equal("3100", cash.text));
        // The opening saved its time, so the next start is less than a day later.
        using Session next = game.Restart();
        Hidden(DailyBonusManager._instance.dailyBonusPopup);
        Assert.True(MenuManager._instance.MenuUIButtons[0].activeSelf);
    }

    [Fact]
    public void SettingsShowCashAndSoundAndTheSoundChoiceLastsToTheNextStart()
    {
        using Session game = Session.AtMenu(() => PlayerPrefs.SetInt("TotalCash", 700));
        MenuManager menu = MenuManager._instance;
        game.Run("click Menu_Settings_Click");
        Hidden(menu.menuPage);
        Shown(menu.settingsPage);
        Assert.Equal("700", menu.settingsTotalCash.text);
        // With no Sounds choice saved, sound starts on.
        Assert.Equal("SOUND ON", menu.SoundOnOffText.text);
        game.Run("click Settings_SoundOnOff_Click");
        Assert.Equal("SOUND OFF", menu.SoundOnOffText.text);
        // Turning sound off pauses AudioListener and saves Sounds as false.
        Assert.True(AudioListener.pause);
        Assert.Equal("false", PlayerPrefs.GetString("Sounds"));
        string output = game.Run("click Settings_PromoCode_Click", "click Settings_MoreGames_Click", "click Settings_Shop_Click");
        Assert.Contains("ads: promo code popup", output);
        Assert.Contains("open URL " + AdsManager.Instance.moreGamesUrl, output);
        Shown(menu.shopPage);
        Assert.Equal("700", menu.shopTotalCash.text);
        // Back from settings returns to the menu even after the shop was opened from it.
        game.Run("click Settings_Back_Click");
        Hidden(menu.settingsPage);
        Shown(menu.menuPage);

        using Session next = game.Restart();
        // The saved choice is applied at start, before settings is opened.
        Assert.True(AudioListener.pause);
        next.Run("click Menu_Settings_Click");
        Assert.Equal("SOUND OFF", MenuManager._instance.SoundOnOffText.text);
        next.Run("click Settings_SoundOnOff_Click");
        Assert.Equal("SOUND ON", MenuManager._instance.SoundOnOffText.text);
        Assert.False(AudioListener.pause);
        Assert.Equal("true", PlayerPrefs.GetString("Sounds"));
    }

    [Fact]
    public void StoreShowsPricesAndCashAndGrantsNothingUnpaid()
    {
        using Session game = Session.AtMenu(() =>
        {
            PlayerPrefs.SetInt("TotalCash", 700);
            // A saved price replaces BUY on the second cost label; items with no saved price keep
            // BUY.
            PlayerPrefs.SetString("com.samplestudio.unlock_all_cars", "$2.99");
        });
        MenuManager menu = MenuManager._instance;
        game.Run("click Menu_Store_Click");
        Shown(menu.storePage);
        Assert.Equal(new[] { "BUY", "$2.99", "BUY", "BUY" }, menu.storeCosts.Select(cost => cost.text));
        Assert.Equal("700", menu.storeTotalCash.text);
        string prefs = game.Run("prefs");
        // Without a payment the buy fails and the PlayerPrefs listing stays the same.
        Assert.Contains("unlock_everything failed", game.Run("click StoreBuyClick 3"));
        Assert.Equal(prefs, game.Run("prefs"));
        Assert.Contains("open URL " + AdsManager.Instance.moreGamesUrl, game.Run("click Store_MoreGames_Click"));
        game.Run("click Store_Shop_Click");
        Shown(menu.shopPage);
        Assert.Equal("700", menu.shopTotalCash.text);
        game.Run("click Store_Back_Click");
        Hidden(menu.storePage);
    }

    [Fact]
    public void ShopShowsPricesPaysForAVideoGrantsNothingUnpaidAndBackRefreshesTheMenuCash()
    {
        using Session game = Session.AtMenu(() =>
        {
            PlayerPrefs.SetInt("TotalCash", 700);
            PlayerPrefs.SetString("com.samplestudio.cash_pack_2", "$4.99");
        });
        MenuManager menu = MenuManager._instance;
        game.Run("click Menu_Shop_Click");
        Shown(menu.shopPage);
        Assert.Equal("700", menu.shopTotalCash.text);
        Assert.Equal(new[] { "BUY", "$4.99", "BUY", "BUY", "BUY" }, menu.shopPage.GetComponent<ShopPage>().packsCostText.Select(cost => cost.text));
        // A watched video pays 500, shown at once on both the shop and the menu labels.
        Assert.Contains("toast: Cash 500 Added Successfully", game.Run("click Shop_WatchVideo_Click"));
        Assert.Equal("1200", menu.shopTotalCash.text);
        Assert.Equal("1200", menu.totalCash.text);
        string prefs = game.Run("prefs");
        // ShopBuClick 4 reaches the cash_pack_1 product; its failure changes no PlayerPrefs.
        Assert.Contains("cash_pack_1 failed", game.Run("click ShopBuClick 4"));
        Assert.Equal(prefs, game.Run("prefs"));
        Assert.Contains("open URL " + AdsManager.Instance.moreGamesUrl, game.Run("click Shop_MoreGames_Click"));
        // A pack paid meanwhile adds cash that only the way back shows on the menu.
        Purchaser.Instance.ProcessPurchase(5);
        game.Run("click Shop_Back_Click");
        Hidden(menu.shopPage);
        Assert.Equal("6200", menu.totalCash.text);
    }

    [Fact]
    public void RatingPagesLeadToTheStoreAndTheRateButtonStaysHiddenOnceRated()
    {
        using Session game = Session.AtMenu();
        MenuManager menu = MenuManager._instance;
        game.Run("click Menu_Rate_Click");
        Hidden(menu.menuPage);
        Shown(menu.feedbackPage);
        game.Run("click Feedback_Close_Click");
        // Closing feedback returns to the menu and leaves the rate button shown.
        Hidden(menu.feedbackPage);
        Shown(menu.menuPage);
        Shown(menu.MenuUIButtons[4]);
        game.Run("click Menu_Rate_Click", "click Feedback_Yes_Click");
        Hidden(menu.feedbackPage);
        Shown(menu.rateUsPage);
        // Closing the rate page goes back to feedback, not to the menu.
        game.Run("click RateUS_Close_Click");
        Hidden(menu.rateUsPage);
        Shown(menu.feedbackPage);
        string output = game.Run("click Feedback_Yes_Click", "click RateUS_Yes_Click");
        // Rating opens the store page address, returns to the menu and hides the rate button,
        // which stays hidden after a restart.
        Assert.Contains("open URL " + AdsManager.Instance.storePageUrl, output);
        Shown(menu.menuPage);
        Hidden(menu.MenuUIButtons[4]);
        using Session next = game.Restart();
        Hidden(MenuManager._instance.MenuUIButtons[4]);
    }

    [Fact]
    public void PlayGamesButtonsSignInAndOutAndReachTheService()
    {
        using Session game = Session.AtMenu();
        game.Run("click Menu_GSIGN_Click");
        // The button toggles, and its label names the next action.
        Assert.Equal("SIGN OUT", MenuManager._instance.signInOutText.text);
        game.Run("click Menu_GSIGN_Click");
        Assert.Equal("SIGN IN", MenuManager._instance.signInOutText.text);
        string output = game.Run("click Menu_Leaderboards_Click", "click Menu_Achivements_Click");
        Assert.Contains("Play Games: leaderboard", output);
        Assert.Contains("Play Games: achievements", output);
    }

    [Fact]
    public void LanguageChoiceReachesEveryObserverAndOnesShownLaterAndIgnoresUnknownNames()
    {
        using Session game = Session.AtMenu(() => PlayerPrefs.SetString("CurrentTime", DayOld()));
        // Index 1 of the language dropdown is Spanish; the change reaches Text, TextMesh, Image
        // and SpriteRenderer observers alike.
        game.Run("set dropDownListMultiLanguage 1");
        Action inSpanish = () =>
        {
            Assert.Equal("ESTACIONA EL COCHE", Named<Text>("gameNameText").text);
            Assert.Equal("ESTACIONA EL COCHE", Named<TextMesh>("titleBoardText").text);
            Assert.Equal("flag_spanish", Named<Image>("languageFlag").sprite.name);
            Assert.Equal("sign_spanish", Named<SpriteRenderer>("titleBoardSign").sprite.name);
        };
        inSpanish();
        // The Play button, hidden under the daily bonus, comes back after the claim.
        game.Run("wait 0.5", "click DailyBonus_Claim_Click 0");
        Assert.Equal("JUGAR", Named<Text>("playLabel").text);
        // An unknown language name is ignored, so the Spanish checks still pass.
        LanguageHandler.Instance.SetLanguageIndex("Klingon");
        inSpanish();
    }

    [Fact]
    public void MoreGamesOpensTheMoreGamesAddress()
    {
        using Session game = Session.AtMenu();
        Assert.Contains("open URL " + AdsManager.Instance.moreGamesUrl, game.Run("click Menu_MoreGames_Click"));
    }

    [Fact]
    public void PlayShowsTheLoadingProgressThenLoadsTheUpgradeScene()
    {
        using Session game = Session.AtMenu();
        LoadingPage loading = MenuManager._instance.loadingPage.GetComponent<LoadingPage>();
        game.Run("click Menu_Play_Click", "wait 0.07");
        // At 0.07 s the slider is partly filled, and the label shows it rounded to a whole
        // percent: 0.42 gives Loading 42%.
        Assert.InRange(loading.loadingPageSlider.value, 0.01f, 0.99f);
        Assert.Equal("Loading " + Mathf.RoundToInt(loading.loadingPageSlider.value * 100) + "%", loading.loadingPagePercentText.text);
        // The load ends by 0.17 s, leaving the slider at 1 and the label at 100%.
        Assert.Contains("scene Upgrade loaded", game.Run("wait 0.1"));
        Assert.Equal("Loading 100%", loading.loadingPagePercentText.text);
        Assert.Equal(1f, loading.loadingPageSlider.value);
    }
}

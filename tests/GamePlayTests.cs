/*
 * Plays the gameplay scene through a scripted Session. Each test seeds PlayerPrefs through a
 * callback handed to Session.AtMenu, then sends commands (click, wait, touch, leave, set, show,
 * prefs) and checks the text each Run returns along with the game's singletons. AtLevelSelect
 * walks from the menu through the upgrade page to level select. Playing adds the Play click and
 * the entering wait, and Park touches the four markers and shifts the gear. Objects are reached
 * through static _instance fields, so every read reflects the scene loaded last.
 */
using System;
using System.Linq;
using PlayerHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Session;

public class GamePlayTests
{
    /// <summary>
    /// The 2.5 s wait lets the entering animation finish; the play test finds the door sounds,
    /// running engine and driving buttons only after it.
    /// </summary>
    static readonly string[] Play = { "click Levels_PlayButtonClick", "wait 2.5" };
    /// <summary>
    /// The car counts as parked only while all four markers are touched; with three, the slot keeps
    /// its unparked material.
    /// </summary>
    static readonly string[] Markers = { "touch Park_F1", "touch Park_F2", "touch Park_B1", "touch Park_B2" };
    /// <summary>
    /// Eight commands, four hit-and-leave pairs: each hit takes 0.25 off the health slider, so four
    /// bring it from 1 to 0 and fail the level.
    /// </summary>
    static readonly string[] FourHits = Enumerable.Repeat(new[] { "touch obstacle", "leave obstacle" }, 4).SelectMany(c => c).ToArray();

    /// <summary>
    /// upgradeClicks run on the upgrade page before Start, so they choose the car; two right-arrow
    /// clicks give Car2 in the first test.
    /// </summary>
    static Session AtLevelSelect(Action setup = null, params string[] upgradeClicks)
    {
        Session game = Session.AtMenu(setup);
        game.Run("click Menu_Play_Click", "wait 0.3");
        game.Run(upgradeClicks);
        game.Run("click Upgrade_Start_Click", "wait 0.3");
        return game;
    }

    /// <summary>
    /// Level select opens on the level after the completed ones, so Playing(0) plays level 1 and
    /// Playing(n - 1) plays level n.
    /// </summary>
    static Session Playing(int levelsCompleted, int totalCash = 0)
    {
        Session game = AtLevelSelect(() =>
        {
            PlayerPrefs.SetInt("LevelsCompleted", levelsCompleted);
            PlayerPrefs.SetInt("TotalCash", totalCash);
        });
        game.Run(Play);
        return game;
    }

    // Parks, then waits until the level-complete page has animated in.
    static string Park(Session game, params string[] first)
    {
        game.Run(first);
        game.Run(Markers);
        // Going through 0 makes 3 a change even when the slider already stands there, and
        // Slider.value runs onValueChanged only on a change. The complete page follows gear 3 by 3
        // s, and the rest of the 4.6 s lets it animate in.
        return game.Run("set gearSlider 0", "set gearSlider 3", "wait 4.6");
    }

    /// <summary>
    /// Read on each use, not cached, so after a scene load it gives whatever UI_Manager._instance
    /// then holds.
    /// </summary>
    static UI_Manager UI
    {
        get { return UI_Manager._instance; }
    }

    /// <summary>
    /// Indices as these tests use them: 0 pause, 1 level complete, 4 revive offer, 5 level fail.
    /// </summary>
    static GameObject Popup(int index)
    {
        return UI.gamePlay_Popups[index];
    }

    /// <summary>
    /// The appended 0.3 s wait lets the load finish inside the same Run whose output must report
    /// it.
    /// </summary>
    static void Loads(Session game, string scene, params string[] clicks)
    {
        Assert.Contains("scene " + scene + " loaded", game.Run(clicks.Append("wait 0.3").ToArray()));
    }

    static string Label(GameObject o)
    {
        return o.GetComponent<Text>().text;
    }

    [Fact]
    public void LevelStartOpensTheLevelAfterTheCompletedOnesWithTheChosenCarAndTheIntroCamera()
    {
        using Session game = AtLevelSelect(() =>
        {
            // Six completed levels open level 7; together with car 2's lock status, the two
            // upgrade right-arrow clicks select Car2.
            PlayerPrefs.SetInt("LevelsCompleted", 6);
            PlayerPrefs.SetInt("CarLockStatus2", 0);
        }, "click Upgrade_Right_Button_Click", "click Upgrade_Right_Button_Click");
        GameObject car = VehicleManager._instance.currentCar;
        Assert.Equal("PARKING 7", UI.levelsNoText.text);
        Assert.Equal("Level7(Clone)", GameManager._instance.currentLevel.name);
        Assert.Equal("Car2(Clone)", car.name);
        // Spawn positions count from zero, so level 7 uses index 6.
        Assert.Equal(VehicleManager._instance.carSpwanPosition[6], car.transform.position);
        Assert.Equal(car.transform.GetChild(0).position, CharacterManager._instance.Character.transform.position);
        // This element shows when the level on show lies beyond the unlocked ones, as the next
        // test finds, so level 7 keeps it hidden.
        Hidden(UI.LevelsNo_Btns[4]);
        // The intro camera turns during the first second, while the timer label stays empty until
        // Play.
        float angle = UI.gamePlayCamera.transform.eulerAngles.y;
        game.Run("wait 1");
        Assert.NotEqual(angle, UI.gamePlayCamera.transform.eulerAngles.y);
        Assert.Equal("", UI.timerText.text);
    }

    [Fact]
    public void LevelSelectArrowsSwapTheLevelLockTheOnesAheadAndStopAtOneAndTwentyFive()
    {
        using Session game = AtLevelSelect(() => PlayerPrefs.SetInt("LevelsCompleted", 1));
        // One completed level opens level 2; the second left click finds level 1 already reached
        // and stays there.
        game.Run("click Levels_LeftArrowClick", "click Levels_LeftArrowClick");
        Assert.Equal("PARKING 1", UI.levelsNoText.text);
        // Single proves the arrow swap removed the previous level object.
        Assert.Equal("Level1(Clone)", Assert.Single(EngineLoop.Objects(), o => o.GetComponent<ParkMode>()).name);
        Assert.Equal(VehicleManager._instance.carSpwanPosition[0], VehicleManager._instance.currentCar.transform.position);
        game.Run("click Levels_RightArrowClick", "click Levels_RightArrowClick");
        // Level 3 lies past the highest playable level, 2, so it shows the locked element and Play
        // refuses the click.
        Assert.Equal("PARKING 3", UI.levelsNoText.text);
        Shown(UI.LevelsNo_Btns[4]);
        Assert.Contains("not interactable", game.Run("click Levels_PlayButtonClick"));
        game.Run(Enumerable.Repeat("click Levels_RightArrowClick", 13).ToArray());
        // 3 + 13 = 16 is a level that shows the under-construction text; one step back to 15
        // clears it.
        Assert.Contains("underConstructionText: UNDER CONSTRUCTION", game.Run("show"));
        Assert.DoesNotContain("underConstructionText", game.Run("click Levels_LeftArrowClick", "show"));
        game.Run(Enumerable.Repeat("click Levels_RightArrowClick", 11).ToArray());
        // 15 + 11 would be 26, but the arrows stop at 25.
        Assert.Equal("PARKING 25", UI.levelsNoText.text);
    }

    [Fact]
    public void PlayPutsTheCharacterInTheCarRunsTheTimerAndSwitchesControlsCamerasAndGears()
    {
        using Session game = AtLevelSelect();
        CharaterEnteringAnimationsManager entering = CharacterManager._instance.CharacterEnteringCar.GetComponent<CharaterEnteringAnimationsManager>();
        game.Run("click Levels_PlayButtonClick");
        // The cameras switch on the click itself, before the entering wait.
        Assert.False(UI.gamePlayCamera.activeSelf);
        Assert.True(UI.gamePlayRCCCamera.GetComponent<Camera>().enabled);
        game.Run("wait 2.5");
        Assert.True(entering.openDoorSound.isPlaying && entering.closeDoorSound.isPlaying);
        Assert.True(VehicleManager._instance.currentCar.GetComponent<RCC_CarControllerV3>().engineRunning);
        Assert.All(UI.gamePlay_Btns, Shown);
        Assert.True(GameManager._instance.parkImages[0].activeSelf);
        Shown(GameManager._instance.gearSlider);
        // The timer starts at 01:30, 90 s, and loses one second per waited second.
        Assert.Contains("timerText: 01:30", game.Run("show"));
        Assert.Contains("timerText: 01:29", game.Run("wait 1", "show"));

        RCC_Settings settings = RCC_Camera._instance.RCCSettingsInstance;
        // The arrows click flips the label to STEERING at once, but the steering-wheel setting
        // changes only when the pause page closes.
        game.Run("click PauseButtonClick", "click ArrowsClick");
        Assert.Equal("STEERING", PausePage_UI._instance.controlsText.text);
        Assert.False(settings.useSteeringWheelForSteering);
        game.Run("click CloseBtnClick");
        Assert.True(settings.useSteeringWheelForSteering);

        // Each click steps WHEEL, FPS, TPS in turn; the car mirrors show only in FPS.
        foreach (RCC_Camera.CameraMode mode in new[] { RCC_Camera.CameraMode.WHEEL, RCC_Camera.CameraMode.FPS, RCC_Camera.CameraMode.TPS })
        {
            game.Run("click CameraChangeButtonClick");
            Assert.Equal(mode, RCC_Camera._instance.cameraMode);
            Assert.Equal(mode == RCC_Camera.CameraMode.FPS, UI.carMirrors.activeSelf);
        }

        // Gear 2 shows reverse, 1 neutral or parking, 0 accelerate, each hiding the other buttons.
        game.Run("set gearSlider 2");
        Shown(UI.reverseBtn);
        Hidden(UI.accelerateBtn);
        game.Run("set gearSlider 1");
        Shown(UI.neutral_parking_btn);
        Hidden(UI.reverseBtn);
        game.Run("set gearSlider 0");
        Shown(UI.accelerateBtn);
        Hidden(UI.neutral_parking_btn);
    }

    [Fact]
    public void ParkingOnAllFourMarkersTurnsTheSlotGreenAndParkCompletesTheLevelWithItsReward()
    {
        using Session game = Playing(0, 100);
        Material[] materials = GameManager._instance.parkMaterials;
        Renderer slot = GameObject.FindGameObjectWithTag("ParkSlot").GetComponent<Renderer>();
        Image parkImage = GameManager._instance.parkImages[0].transform.GetChild(0).GetComponent<Image>();
        // Parking gear away from the markers shows its button but does not complete the level.
        game.Run("set gearSlider 3", "wait 4");
        Shown(UI.neutral_parking_btn);
        Hidden(Popup(1));

        // With three markers the slot stays in material 1; the fourth turns it to material 0, the
        // park image green and the small arrow on.
        game.Run("set gearSlider 0", "touch Park_F1", "touch Park_F2", "touch Park_B1");
        Assert.Same(materials[1], slot.material);
        game.Run("touch Park_B2");
        Assert.Same(materials[0], slot.material);
        Assert.Equal(new Color(0f, 1f, 0f), parkImage.color);
        Assert.True(UI.parkingSmallArrow.activeSelf);
        // Leaving one marker undoes all of it, and the image returns to Color.yellow.
        game.Run("leave Park_B2");
        Assert.Same(materials[1], slot.material);
        Assert.Equal(new Color(1f, 0.92f, 0.016f), parkImage.color);
        Assert.False(UI.parkingSmallArrow.activeSelf);

        string output = game.Run("touch Park_B2", "wait 16", "set gearSlider 3");
        // Shifting to gear 3 while parked brings the gameplay camera back at once.
        Assert.True(UI.gamePlayCamera.activeSelf);
        // The complete page appears exactly 3 s after the shift, between the 2.9 s and 3.0 s
        // checks.
        game.Run("wait 2.9");
        Hidden(Popup(1));
        output += game.Run("wait 0.1");
        Shown(Popup(1));
        Assert.Equal("00:21", Label(UI.LC_UI[16]));
        int cash = int.Parse(Label(UI.LC_UI[17]));
        // This 21 s finish pays 800 to 999, while the coin test's finish after a minute pays 600
        // to 799. The reward is added to the 100 saved and sent as the score.
        Assert.InRange(cash, 800, 999);
        Assert.Equal(100 + cash, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal("" + (100 + cash), Label(UI.LC_UI[19]));
        Assert.Contains("Play Games: score " + cash + " sent", output);
    }

    [Theory]
    [InlineData(0, 1, 0)]
    [InlineData(2, GamePlayScene.ReverseLevel, 2)]
    [InlineData(9, 10, 6)]
    [InlineData(13, 14, -1)]
    [InlineData(2, 1, -1)]
    public void CompletingTheHighestUnlockedLevelRaisesProgressAndUnlocksItsAchievement(int levelsCompleted, int level, int achievement)
    {
        using Session game = AtLevelSelect(() => PlayerPrefs.SetInt("LevelsCompleted", levelsCompleted));
        // Level select opens at levelsCompleted + 1, so this many left clicks reach the level:
        // none for (9, 10, 6), two for (2, 1, -1).
        game.Run(Enumerable.Repeat("click Levels_LeftArrowClick", levelsCompleted + 1 - level).ToArray());
        Park(game, Play);
        Shown(Popup(1));
        // Replaying a lower level, as in the last row, keeps progress and unlocks nothing, so the
        // expected achievement is -1.
        int progress = Math.Max(level, levelsCompleted);
        Assert.Equal(progress, PlayerPrefs.GetInt("LevelsCompleted"));
        // AllLevelsUnlocked becomes true only when progress reaches currentLevelsPresentInGame -
        // 1.
        Assert.Equal(progress == StaticVariableClass.currentLevelsPresentInGame - 1 ? "true" : "false", PlayerPrefs.GetString("AllLevelsUnlocked"));
        Assert.Equal(achievement < 0 ? new int[0] : new[] { achievement }, PlayGameServicesHandler.Instance.unlockedAchievements);
    }

    [Fact]
    public void DoubleLevelMovesTheSlotAfterTheFirstParkAndCompletesOnlyOnTheSecond()
    {
        using Session game = Playing(GamePlayScene.DoubleLevel - 1);
        ParkMode mode = ParkMode._instance;
        // DoubleLevel - 1 completed levels open the double level itself, which shows the second
        // park image and hides the empty slot until the first park.
        Assert.True(GameManager._instance.parkImages[1].activeSelf);
        Assert.False(mode.emptyParkingSlot.activeSelf);
        // The first park does not complete the level. The slot moves to parking2ndPos in material
        // 1, and the empty slot shows in its old place.
        Park(game);
        Hidden(Popup(1));
        Assert.Equal(mode.parking2ndPos, mode.parkingSlot.transform.position);
        Assert.Same(GameManager._instance.parkMaterials[1], mode.parkingSlot.GetComponent<Renderer>().material);
        Assert.True(mode.emptyParkingSlot.activeSelf);
        Assert.False(mode.parkingSlottoRemoveFor2ndParking.activeSelf);
        // The markers moved away with the slot: the car has left them until it drives there.
        game.Run("set gearSlider 0", "set gearSlider 3", "wait 4.6");
        Hidden(Popup(1));
        Park(game);
        Shown(Popup(1));
        Assert.Equal(new[] { 4 }, PlayGameServicesHandler.Instance.unlockedAchievements);
    }

    [Fact]
    public void CoinRaisesTheCountPlaysItsSoundRisesAwayAndAddsTenToTheReward()
    {
        using Session game = Playing(0);
        GameObject coin = GameObject.FindGameObjectWithTag("Coin");
        // The copy stands 3 units along x, so touching one coin does not touch the other.
        GameObject second = UnityEngine.Object.Instantiate(coin, coin.transform.position + new Vector3(3, 0, 0), Quaternion.identity);
        float height = coin.transform.position.y;
        game.Run("touch coin");
        Assert.Equal("1", UI.coinsTextGameplay.text);
        Assert.True(UI.coinPickSound.isPlaying);
        game.Run("wait 0.1");
        Assert.InRange(coin.transform.position.y, height + 0.5f, height + 1.9f);
        // A second coin picked up while the first rises: each goes once its own rise ends.
        game.Run("touch coin(Clone)", "wait 0.1");
        // The first coin is gone 0.2 s after its touch, while the second, touched 0.1 s ago,
        // remains.
        Assert.True(coin == null);
        Assert.False(second == null);
        game.Run("wait 0.2");
        Assert.True(second == null);
        // Parked after a minute: the next time band.
        string output = game.Run("wait 65") + Park(game);
        // Each coin adds 10 to the shown reward, so 20 is taken off to get the time-band reward;
        // the score sent leaves the coins out.
        int cash = int.Parse(Label(UI.LC_UI[17])) - 20;
        Assert.InRange(cash, 600, 799);
        Assert.Contains("Play Games: score " + cash + " sent", output);
        Assert.Equal("2", Label(UI.LC_UI[18]));
    }

    [Fact]
    public void ObstacleHitsTakeHealthOnlyTheFirstFailureOffersAReviveAndClosingItFails()
    {
        using Session game = Playing(0, 250);
        // The health bar is the slider on gamePlay_Btns[2].
        Slider health = UI.gamePlay_Btns[2].GetComponent<Slider>();
        foreach (float left in new[] { 0.75f, 0.5f, 0.25f, 0f })
        {
            game.Run("touch obstacle", "leave obstacle");
            Assert.Equal(left, health.value);
        }
        Shown(Popup(4));
        // Reviving restores full health, closes the offer and shows the driving buttons again.
        game.Run("click PreLevelFailResumeClick");
        Assert.Equal(1f, health.value);
        Hidden(Popup(4));
        Assert.All(UI.gamePlay_Btns, Shown);
        // A second failure in the same start goes straight to the fail page, with no offer.
        game.Run(FourHits);
        Hidden(Popup(4));
        Shown(Popup(5));
        // Retry reloads GamePlay, and the new start offers a revive again.
        Loads(game, "GamePlay", "click LevelFail_Retry_Click");
        game.Run(Play);
        game.Run(FourHits);
        game.Run("click PreLevelFailCloseClick");
        Hidden(Popup(4));
        Shown(Popup(5));
        // Refusing the revive pays nothing: the fail page shows the 250 saved.
        Assert.Equal("250", Label(UI.LF_UI[8]));
        Loads(game, "Home", "click LevelFail_Home_Click");
    }

    [Fact]
    public void TimeOutOffersAReviveOfFifteenSecondsThenTheFailPageAndItsButtons()
    {
        using Session game = Playing(0);
        // 92 s runs past the 90 s timer, which offers a revive instead of failing outright.
        game.Run("wait 92");
        Shown(Popup(4));
        Hidden(Popup(5));
        game.Run("click PreLevelFailResumeClick");
        // A time revive sets the timer to 15 s; waiting 16 s runs it out, and this second timeout
        // goes to the fail page.
        Assert.Contains("timerText: 00:15", game.Run("show"));
        game.Run("wait 16");
        Hidden(Popup(4));
        Shown(Popup(5));
        game.Run("click LevelFail_FreeCash_Click");
        // TotalCash started at 0, so it now equals exactly one video reward.
        Assert.Equal(AdsManager.Instance.videoRewardCash, PlayerPrefs.GetInt("TotalCash"));
        string output = game.Run("click LevelFail_MoreGames_Click", "click LevelFail_UnlockAll_Click");
        Assert.Contains("open URL " + AdsManager.Instance.moreGamesUrl, output);
        Assert.Contains("unlock_all_levels failed", output);
    }

    [Fact]
    public void PauseFreezesTheTimerAndItsButtonsResumeRetryOrGoHome()
    {
        using Session game = Playing(0);
        game.Run("click PauseButtonClick");
        Shown(Popup(0));
        // Pause sets timeScale to 0, and the scripted waits follow scaled time, so the timer
        // stands still.
        Assert.Equal(0f, Time.timeScale);
        string timer = UI.timerText.text;
        game.Run("wait 3");
        Assert.Equal(timer, UI.timerText.text);
        game.Run("click CloseBtnClick", "wait 2");
        Assert.Equal(1f, Time.timeScale);
        Assert.NotEqual(timer, UI.timerText.text);
        // Markers touched before the retry do not count in the new start.
        game.Run(Markers.Take(3).ToArray());
        // Retry from the pause page restores timeScale to 1 for the new start.
        Loads(game, "GamePlay", "click PauseButtonClick", "click Pause_Retry_Click");
        Assert.Equal(1f, Time.timeScale);
        game.Run(Play);
        game.Run(Markers[3]);
        // Only the fourth marker was touched since the reload, so the slot stays in material 1.
        Assert.Same(GameManager._instance.parkMaterials[1], GameObject.FindGameObjectWithTag("ParkSlot").GetComponent<Renderer>().material);
        Loads(game, "Home", "click PauseButtonClick", "click Pause_Home_Click");
    }

    [Fact]
    public void LevelCompletePageDoublesTheRewardPaysFreeCashRefusesUnpaidAndLeadsOn()
    {
        using Session game = Playing(0, 100);
        Park(game);
        // The double button pays the reward a second time: 100 plus twice the label.
        int total = 100 + 2 * int.Parse(Label(UI.LC_UI[17]));
        game.Run("click LevelComplete_DoubleReward_Click");
        Assert.Equal(total, PlayerPrefs.GetInt("TotalCash"));
        // It pays once; afterwards the button is not interactable.
        Assert.Contains("not interactable", game.Run("click LevelComplete_DoubleReward_Click"));
        game.Run("click LevelComplete_FreeCash_Click");
        Assert.Equal(total + AdsManager.Instance.videoRewardCash, PlayerPrefs.GetInt("TotalCash"));
        // A PlayerPrefs snapshot: share, more games and the unpaid unlock must leave it unchanged.
        string prefs = game.Run("prefs");
        string output = game.Run("click LevelComplete_Share_Click", "click LevelComplete_MoreGames_Click", "click LevelComplete_UnlockAllCars_Click");
        Assert.Contains("Facebook: share dialog", output);
        Assert.Contains("open URL " + AdsManager.Instance.moreGamesUrl, output);
        Assert.Contains("unlock_all_cars failed", output);
        Assert.Equal(prefs, game.Run("prefs"));
        Loads(game, "GamePlay", "click LevelComplete_Next_Click");
        Assert.Equal("PARKING 2", UI.levelsNoText.text);
        Park(game, Play);
        Loads(game, "GamePlay", "click LevelComplete_Retry_Click");
        Park(game, Play);
        Loads(game, "Home", "click LevelComplete_Home_Click");
    }

    [Fact]
    public void ChangeVehicleLoadsTheUpgradeScene()
    {
        using Session game = AtLevelSelect();
        Loads(game, "Upgrade", "click changeVehicle_Button_Click");
    }

    [Fact]
    public void ParkingArrowBobsAndSpinsUntilStoppedAndTheUiArrowSlidesWhileShown()
    {
        using Session game = Playing(0);
        Transform arrow = ParkingArrowAnimation._instance.transform;
        float height = arrow.position.y, angle = arrow.eulerAngles.y;
        game.Run("wait 0.5");
        Assert.NotEqual(height, arrow.position.y);
        Assert.NotEqual(angle, arrow.eulerAngles.y);
        // StopTween freezes the arrow, so the next 0.5 s moves nothing.
        ParkingArrowAnimation._instance.StopTween();
        Vector3 stopped = arrow.position;
        game.Run("wait 0.5");
        Assert.Equal(stopped, arrow.position);

        Transform smallArrow = UI.parkingSmallArrow.transform;
        float x = smallArrow.localPosition.x;
        // Parking shows the small arrow, which slides 15 to 25 to the right by 0.3 s and is back
        // within 10 of its start by 0.65 s.
        game.Run(Markers);
        game.Run("wait 0.3");
        Assert.InRange(smallArrow.localPosition.x, x + 15, x + 25);
        game.Run("wait 0.35");
        Assert.InRange(smallArrow.localPosition.x, x, x + 10);
    }
}

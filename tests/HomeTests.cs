using UnityEngine;
using Xunit;

public class HomeTests
{
    [Fact]
    public void FirstLaunchTutorialEndsOnTheMenuAndIsNotReplayed()
    {
        using Session game = Session.Start();
        Assert.False(MenuManager._instance.MenuUIButtons[0].activeSelf);
        game.Run("click TutorialStartClick", "wait 2.5");
        Assert.Equal("ACCELERATE", MenuManager._instance.helpText.text);
        Assert.True(MenuManager._instance.animCharacter.GetComponent<TutoEnterAnim>().closeDoorSound.isPlaying);
        game.Run("click HelpTextBgClick", "click HelpTextBgClick", "click HelpTextBgClick", "click HelpTextBgClick",
            "click HelpTextBgClick", "click HelpTextBgClick", "click HelpTextBgClick");
        Assert.Equal("CHANGE \n GEAR", MenuManager._instance.helpText.text);
        game.Run("click HelpTextBgClick", "click DriveClick");
        Assert.True(MenuManager._instance.rcc_Canvas.enabled);
        Assert.True(MenuManager._instance.Car.GetComponent<RCC_CarControllerV3>().engineRunning);
        game.Run("touch Park_F1", "touch Park_F2", "touch Park_B1", "touch Park_B2", "set TutorialUI[8] 3", "wait 5");
        Assert.Equal("true", PlayerPrefs.GetString("TutorialCompleted"));
        Assert.Equal(1, DailyBonusManager._instance.day);
        using Session next = game.Restart();
        Assert.True(MenuManager._instance.MenuUIButtons[0].activeSelf);
        Assert.False(MenuManager._instance.TutorialUI[0].activeSelf);
    }
}

/*
 * Runs the home scene's menu and a first-run driving tutorial. Awake restores the global audio
 * pause from the "Sounds" preference, and Start reads "TutorialCompleted" to choose between
 * staging the tutorial and showing the normal menu with cash. The tutorial moves forward through
 * button callbacks: TutorialStartClick, ShowTutoAnim, repeated HelpTextBgClick steps counted in
 * count, DriveClick, then GearChanged, which once the car is parked sweeps the camera to the title
 * and, through an iTween completion callback, reaches ShowTitle. ShowTitle saves the completed
 * flag. Menu pages are shown and hidden by scaling their transforms to one or zero, not by
 * activating them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    public GameObject rcc_Camera;
    public GameObject myCamera;
    public Canvas rcc_Canvas;
    public GameObject[] carControls;
    public GameObject parkingArrow, greenParkingArrow, helpTextBG, tutorialTextBg;
    public Text helpText, helpBGText;
    public GameObject[] TutorialUI;
    public GameObject Car, character, animCharacter, playAreaCar, titleBoard;
    public GameObject title, StartDrivePopup;
    public GameObject menuBG, gamePlayBG;
    /// <summary>
    /// Assigned only at the end of Start, so it stays null until Start has run; UpdateAllCashText
    /// relies on that.
    /// </summary>
    public static MenuManager _instance;
    /// <summary>
    /// Number of help-text clicks so far in the tutorial; each value selects one tutorial step in
    /// HelpTextBgClick.
    /// </summary>
    int count = 0;

    [Header("Menu UI")]
    public GameObject[] MenuUIButtons;
    public Text totalCash, storeTotalCash, shopTotalCash, settingsTotalCash;
    public Text signInOutText;
    public GameObject loadingPage;
    public GameObject shopPage;
    public GameObject storePage;
    public GameObject menuPage, settingsPage, feedbackPage, rateUsPage;
    public Text[] storeCosts;
    public Text SoundOnOffText;

    #region PLAY GAMES
    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable stops the static event from calling a
    /// disabled or destroyed menu.
    /// </summary>
    void OnEnable() { PlayGameServicesHandler.PlayGamesSignInEvent += CheckSignIn; }

    void OnDisable() { PlayGameServicesHandler.PlayGamesSignInEvent -= CheckSignIn; }

    /// <summary>
    /// The label shows the action now available: "SIGN OUT" while signed in, "SIGN IN" otherwise.
    /// </summary>
    void CheckSignIn(bool signedIn)
    {
        if (signedIn)
        {
            signInOutText.text = "SIGN OUT";
        }
        else
        {
            signInOutText.text = "SIGN IN";
        }
    }
    #endregion

    /// <summary>
    /// On first run "Sounds" defaults to "true". Any stored value other than "true" pauses all
    /// audio through AudioListener.pause.
    /// </summary>
    void Awake()
    {
        if (!PlayerPrefs.HasKey("Sounds"))
        {
            PlayerPrefs.SetString("Sounds", "true");
        }

        if (PlayerPrefs.GetString("Sounds") == "true")
        {
            AudioListener.pause = false;
        }
        else
        {
            AudioListener.pause = true;
        }
    }
    // Use this for initialization
    void Start()
    {
        // A missing key is seeded as "false", so a fresh install always enters the tutorial
        // branch.
        if (!PlayerPrefs.HasKey("TutorialCompleted"))
        {
            PlayerPrefs.SetString("TutorialCompleted", "false");
        }

        // The tutorial branch swaps the menu camera for the RCC camera, shows the tutorial car and
        // character instead of the play-area car, hides every menu button and switches to the
        // gameplay background.
        if (PlayerPrefs.GetString("TutorialCompleted") == "false")
        {
            ShowEnterningAnim();
            TutorialUI[0].SetActive(true);
            TutorialUI[9].SetActive(true);
            rcc_Camera.SetActive(true);
            myCamera.SetActive(false);
            playAreaCar.SetActive(false);
            Car.SetActive(true);
            greenParkingArrow.SetActive(true);
            character.SetActive(true);
            for (int i = 0; i < MenuUIButtons.Length; i++)
            {
                MenuUIButtons[i].SetActive(false);
            }
            menuBG.SetActive(false); gamePlayBG.SetActive(true);
        }
        else
        {
            // While the daily bonus popup is on, menu buttons stay hidden so they cannot be
            // pressed behind it.
            if (DailyBonusManager._instance.dailyBonusON)
            {
                for (int i = 0; i < MenuUIButtons.Length; i++)
                {
                    MenuUIButtons[i].SetActive(false);
                }
            }
            totalCash.text = "" + StaticVariableClass.GetTotalCash();
        }

        // CheckRatedGame dereferences AdsManager.Instance, so it is only called when an AdsManager
        // exists.
        if (AdsManager.Instance)
        {
            AdsManager.Instance.SetStatus(ReachedPage.Menu, 0);
            CheckRatedGame();
        }
        _instance = this;
    }

    /// <summary>
    /// Hides the start UI, fades TutorialUI[9] to alpha 0 over 2 seconds, and replaces the static
    /// character with the animated one in the same pose.
    /// </summary>
    public void TutorialStartClick()
    {
        TutorialUI[0].SetActive(false);
        AlphaScript.AlphFade(TutorialUI[9], 0.0f, 2.0f, 0, iTween.EaseType.linear, true);
        character.SetActive(false);
        // Position and euler rotation are copied component by component, so the animated character
        // starts exactly where the static one stood.
        animCharacter.transform.position = new Vector3(character.transform.position.x, character.transform.position.y, character.transform.position.z);
        animCharacter.transform.localEulerAngles = new Vector3(character.transform.localEulerAngles.x, character.transform.localEulerAngles.y, character.transform.localEulerAngles.z);
        animCharacter.SetActive(true);
    }

    /// <summary>
    /// Shows the first tutorial step. It fades helpTextBG to 0.75 alpha and places the "ACCELERATE"
    /// label 150 units above TutorialUI[1].
    /// </summary>
    public void ShowTutoAnim()
    {
        helpTextBG.SetActive(true); tutorialTextBg.SetActive(true);
        AlphaScript.AlphFade(helpTextBG, 0.75f, 2.0f, 0, iTween.EaseType.linear, true);
        helpText.text = "ACCELERATE";
        helpBGText.text = "Use Accelerate Button to Move the Car.";
        TutorialUI[1].SetActive(true);
        helpText.transform.localPosition = new Vector3(TutorialUI[1].transform.localPosition.x, TutorialUI[1].transform.localPosition.y + 150, TutorialUI[1].transform.localPosition.z);
    }

    /// <summary>
    /// Each click increments count. Counts 1 to 7 show TutorialUI[2] to TutorialUI[8] in turn, and
    /// earlier ones stay active, so the highlights build up. Each step moves the label next to its
    /// element; for example, at count 4 the "TIME" label sits 60 units below TutorialUI[5]. Count 8
    /// closes the text and shows the drive popup. Counts above 8 match no branch, so later clicks
    /// change nothing.
    /// </summary>
    public void HelpTextBgClick()
    {
        count++;
        if (count == 1)
        {
            helpText.text = "BRAKE";
            helpBGText.text = "Use Brake Button to Stop the Car.";
            TutorialUI[2].SetActive(true);
            helpText.transform.localPosition = new Vector3(TutorialUI[2].transform.localPosition.x, TutorialUI[2].transform.localPosition.y + 100, TutorialUI[2].transform.localPosition.z);
        }

        if (count == 2)
        {
            helpText.text = "STEER";
            helpBGText.text = "Use Steering to Rotate the Car.";
            TutorialUI[3].SetActive(true);
            helpText.transform.localPosition = new Vector3(TutorialUI[3].transform.localPosition.x, TutorialUI[3].transform.localPosition.y + 150, TutorialUI[3].transform.localPosition.z);
        }

        if (count == 3)
        {
            helpText.text = "CAR HEALTH";

            helpBGText.text = "The car should be Parked within the Given Time without getting hit by any Obstacles or any Damage. \nIf Damages the Car Health will Decrease.";
            TutorialUI[4].SetActive(true);
            helpText.transform.localPosition = new Vector3(TutorialUI[4].transform.localPosition.x + 20, TutorialUI[4].transform.localPosition.y - 50, TutorialUI[4].transform.localPosition.z);
        }

        if (count == 4)
        {
            helpText.text = "TIME";
            helpBGText.text = "Park the Car in Given Time.";
            TutorialUI[5].SetActive(true);
            helpText.transform.localPosition = new Vector3(TutorialUI[5].transform.localPosition.x, TutorialUI[5].transform.localPosition.y - 60, TutorialUI[5].transform.localPosition.z);
        }

        if (count == 5)
        {
            helpText.text = "PARKING SLOTS";
            helpBGText.text = "The Yellow cubes displayed, indicate how many Parking Slots are there in each Level. \nAfter Correct Parking Yellow Cubes will Change to Green indicate the task has been completed.";
            TutorialUI[6].SetActive(true);
            helpText.transform.localPosition = new Vector3(TutorialUI[6].transform.localPosition.x, TutorialUI[6].transform.localPosition.y - 80, TutorialUI[6].transform.localPosition.z);
        }

        if (count == 6)
        {
            helpText.text = "CHANGE VIEW";
            helpBGText.text = "Use this Button to Change the Camera View.";
            TutorialUI[7].SetActive(true);
            helpText.transform.localPosition = new Vector3(TutorialUI[7].transform.localPosition.x, TutorialUI[7].transform.localPosition.y - 90, TutorialUI[7].transform.localPosition.z);
        }

        if (count == 7)
        {
            helpText.text = "CHANGE \n GEAR";
            helpBGText.text = "It Indicate. \nR - Reverse, P - Parking, O - Drive, N - Neutral.";
            TutorialUI[8].SetActive(true);
            // The gear slider label is moved 130 units to the left rather than above or below.
            helpText.transform.localPosition = new Vector3(TutorialUI[8].transform.localPosition.x - 130, TutorialUI[8].transform.localPosition.y, TutorialUI[8].transform.localPosition.z);
        }
        if (count == 8)
        {
            tutorialTextBg.SetActive(false);
            StartDrivePopup.SetActive(true);
            helpText.gameObject.SetActive(false);
            // This also deactivates the gear slider TutorialUI[8]; OnTutoCanvas turns it back on
            // when driving starts.
            for (int i = 0; i < TutorialUI.Length; i++)
            {
                TutorialUI[i].SetActive(false);
            }
            animCharacter.SetActive(false);
        }
    }

    /// <summary>
    /// Fades the help background out, enables the RCC canvas and gear slider, and starts the
    /// tutorial car's engine.
    /// </summary>
    public void DriveClick()
    {
        AlphaScript.AlphFade(helpTextBG, 0, 2.0f, 0, iTween.EaseType.linear, true);
        OnTutoCanvas();
        Car.GetComponent<RCC_CarControllerV3>().StartEngine();
        StartDrivePopup.SetActive(false);
    }

    /// <summary>
    /// Puts the character at the car's first child transform, turned -90 degrees about y from the
    /// car's heading.
    /// </summary>
    public void ShowEnterningAnim()
    {
        character.transform.position = new Vector3(Car.transform.GetChild(0).transform.position.x, Car.transform.GetChild(0).transform.position.y, Car.transform.GetChild(0).transform.position.z);
        character.transform.localEulerAngles = new Vector3(Car.transform.localEulerAngles.x, Car.transform.localEulerAngles.y - 90, Car.transform.localEulerAngles.z);
    }

    public void OnTutoCanvas()
    {
        rcc_Canvas.enabled = true;
        TutorialUI[8].SetActive(true);
    }

    /// <summary>
    /// Reads the gear slider TutorialUI[8] and compares its value with whole numbers using ==, so
    /// only 0, 1, 2 and 3 have any effect. Values 0, 1 and 2 each show exactly one of
    /// carControls[0..2]. Value 3 shows carControls[1], as 1 does, and also ends the tutorial
    /// drive, but only if the car is already parked.
    /// </summary>
    public void GearChanged()
    {
        if (TutorialUI[8].GetComponent<Slider>().value == 0)
        {
            carControls[0].SetActive(true);
            carControls[1].SetActive(false);
            carControls[2].SetActive(false);
        }
        else if (TutorialUI[8].GetComponent<Slider>().value == 1)
        {
            carControls[0].SetActive(false);
            carControls[1].SetActive(true);
            carControls[2].SetActive(false);
        }
        else if (TutorialUI[8].GetComponent<Slider>().value == 2)
        {
            carControls[0].SetActive(false);
            carControls[1].SetActive(false);
            carControls[2].SetActive(true);
        }
        else if (TutorialUI[8].GetComponent<Slider>().value == 3)
        {
            carControls[0].SetActive(false);
            carControls[1].SetActive(true);
            carControls[2].SetActive(false);

            if (TutoParkingCheck.tutoLevelCarParked)
            {
                rcc_Canvas.enabled = false;
                greenParkingArrow.SetActive(false);
                TutorialUI[8].SetActive(false);

                // The menu camera first copies the RCC camera's position so the switch does not
                // jump. Then over 3 seconds it tweens to (18, 4, -6) and to rotation (10, -90, 0).
                // When the move finishes, iTween calls ShowTitle on this GameObject.
                myCamera.transform.position = new Vector3(rcc_Camera.transform.position.x, rcc_Camera.transform.position.y, rcc_Camera.transform.position.z);
                rcc_Camera.SetActive(false);
                myCamera.SetActive(true);
                myCamera.transform.LookAt(titleBoard.transform);

                iTween.MoveTo(myCamera, iTween.Hash("x", 18, "y", 4, "z", -6, "time", 3, "easetype", iTween.EaseType.linear, "oncomplete", "ShowTitle", "oncompletetarget", gameObject));
                iTween.RotateTo(myCamera, iTween.Hash("x", 10, "y", -90, "z", 0, "time", 3, "easetype", iTween.EaseType.linear));
            }
        }
    }

    /// <summary>
    /// Fades the title in and saves TutorialCompleted as "true" so later Starts skip the tutorial.
    /// It then restores the menu background and opens the daily bonus when its day is 0.
    /// </summary>
    public void ShowTitle()
    {
        AlphaScript.AlphFade(title, 1, 2.0f, 0f, iTween.EaseType.linear, true);
        helpTextBG.SetActive(false);
        PlayerPrefs.SetString("TutorialCompleted", "true");
        menuBG.SetActive(true); gamePlayBG.SetActive(false);

        if (DailyBonusManager._instance.day == 0)
        {
            DailyBonusManager._instance.OpenDailyBonus();
        }
    }

    #region Menu Buttons Methods
    /// <summary>
    /// The target scene name is stored in the shared static before the loading page is activated.
    /// </summary>
    public void Menu_Play_Click()
    {
        StaticVariableClass.SceneNameToLoad = "Upgrade";
        loadingPage.SetActive(true);
    }

    public void Menu_MoreGames_Click()
    {
        AdsManager.Instance.ShowMoreGames();
    }

    /// <summary>
    /// Hides the menu and shows settings, setting the sound label from the stored preference and
    /// refreshing the cash shown.
    /// </summary>
    public void Menu_Settings_Click()
    {
        menuPage.transform.localScale = Vector3.zero;
        settingsPage.transform.localScale = Vector3.one;
        if (PlayerPrefs.GetString("Sounds") == "true")
        {
            SoundOnOffText.text = "SOUND ON";
        }
        else
        {
            SoundOnOffText.text = "SOUND OFF";
        }
        settingsTotalCash.text = "" + StaticVariableClass.GetTotalCash();
    }

    /// <summary>
    /// Each price label is read from PlayerPrefs under the matching product id, defaulting to
    /// "BUY". productIds needs at least as many entries as storeCosts.
    /// </summary>
    public void Menu_Store_Click()
    {
        for (int i = 0; i < storeCosts.Length; i++)
        {
            storeCosts[i].text = PlayerPrefs.GetString(AdsManager.Instance.productIds[i].id, "BUY");
        }
        storeTotalCash.text = "" + StaticVariableClass.GetTotalCash();
        storePage.transform.localScale = Vector3.one;
    }

    public void Menu_Rate_Click()
    {
        menuPage.transform.localScale = Vector3.zero;
        feedbackPage.transform.localScale = Vector3.one;
    }

    public void Menu_GSIGN_Click()
    {
        PlayGameServicesHandler.Instance.PlayGamesButtonClick();
    }

    public void Menu_Leaderboards_Click()
    {
        PlayGameServicesHandler.Instance.ShowLeaderBoard(null);
    }

    public void Menu_Achivements_Click()
    {
        PlayGameServicesHandler.Instance.ShowAcheivements();
    }

    public void Menu_Shop_Click()
    {
        shopTotalCash.text = "" + StaticVariableClass.GetTotalCash();
        shopPage.transform.localScale = Vector3.one;
    }
    #endregion

    #region Store Page Buttons Methods

    /// <summary>
    /// The button's product number is passed straight through to Purchaser.
    /// </summary>
    public void StoreBuyClick(int productNum)
    {
        Purchaser.Instance.BuyProductID(productNum);
    }

    public void Store_MoreGames_Click()
    {
        AdsManager.Instance.ShowMoreGames();
    }

    /// <summary>
    /// Only the store is hidden; Menu_Store_Click never hid menuPage, so it is still showing.
    /// </summary>
    public void Store_Back_Click()
    {
        storePage.transform.localScale = Vector3.zero;
    }

    public void Store_Shop_Click()
    {
        shopTotalCash.text = "" + StaticVariableClass.GetTotalCash();
        shopPage.transform.localScale = Vector3.one;
    }
    #endregion

    #region Settings Page Buttons Methods
    /// <summary>
    /// Brings the menu back and checks the rating again so button 4 stays hidden once the game is
    /// rated.
    /// </summary>
    public void Settings_Back_Click()
    {
        settingsPage.transform.localScale = Vector3.zero;
        menuPage.transform.localScale = Vector3.one;
        CheckRatedGame();
    }

    public void Settings_PromoCode_Click()
    {
        AdsManager.Instance.ShowPromoPopup();
    }

    /// <summary>
    /// Flips the "Sounds" preference, the global audio pause and the label together, so all three
    /// always agree.
    /// </summary>
    public void Settings_SoundOnOff_Click()
    {
        if (PlayerPrefs.GetString("Sounds") == "true")
        {
            PlayerPrefs.SetString("Sounds", "false");
            AudioListener.pause = true;
            SoundOnOffText.text = "SOUND OFF";

        }
        else
        {
            PlayerPrefs.SetString("Sounds", "true");
            AudioListener.pause = false;
            SoundOnOffText.text = "SOUND ON";
        }
    }

    public void Settings_MoreGames_Click()
    {
        AdsManager.Instance.ShowMoreGames();
    }

    public void Settings_Shop_Click()
    {
        shopTotalCash.text = "" + StaticVariableClass.GetTotalCash();
        shopPage.transform.localScale = Vector3.one;
    }
    #endregion

    #region Feedback and Rate Us Page Buttons Methods
    /// <summary>
    /// A yes answer leads on to the rate-us page.
    /// </summary>
    public void Feedback_Yes_Click()
    {
        feedbackPage.transform.localScale = Vector3.zero;
        rateUsPage.transform.localScale = Vector3.one;
    }

    public void Feedback_Close_Click()
    {
        feedbackPage.transform.localScale = Vector3.zero;
        menuPage.transform.localScale = Vector3.one;
        CheckRatedGame();
    }

    /// <summary>
    /// After rating, both popups close, the menu returns, and MenuUIButtons[4] is hidden;
    /// CheckRatedGame hides this same button once the game is rated.
    /// </summary>
    public void RateUS_Yes_Click()
    {

        AdsManager.Instance.RateGame();
        rateUsPage.transform.localScale = Vector3.zero;
        feedbackPage.transform.localScale = Vector3.zero;
        menuPage.transform.localScale = Vector3.one;
        MenuUIButtons[4].transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// Closing rate-us returns to the feedback page, not to the menu.
    /// </summary>
    public void RateUS_Close_Click()
    {
        feedbackPage.transform.localScale = Vector3.one;
        rateUsPage.transform.localScale = Vector3.zero;
    }
    #endregion

    /// <summary>
    /// Does nothing until Start has set _instance. Afterwards it refreshes all four cash labels
    /// from GetTotalCash.
    /// </summary>
    public void UpdateAllCashText()
    {
        if (_instance)
        {
            shopTotalCash.text = "" + StaticVariableClass.GetTotalCash();
            totalCash.text = "" + StaticVariableClass.GetTotalCash();
            storeTotalCash.text = "" + StaticVariableClass.GetTotalCash();
            settingsTotalCash.text = "" + StaticVariableClass.GetTotalCash();
        }
    }

    /// <summary>
    /// Once AdsManager reports the game as rated, MenuUIButtons[4] is scaled to zero.
    /// </summary>
    public void CheckRatedGame()
    {
        if (AdsManager.Instance.IsRated)
        {
            MenuUIButtons[4].transform.localScale = Vector3.zero;
        }
    }
}

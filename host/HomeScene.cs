// The Unity player's part: the Home scene (main menu, its pages, the daily bonus and the first-launch
// tutorial with its car, parking slot and title board), as its scene file would hold it.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace PlayerHost
{
    /// <summary>
    /// Builds the Home scene in code: a MenuManager and a DailyBonusManager, then the world objects
    /// for the first-launch tutorial. These are two cameras, the tutorial car with its parking
    /// check, the characters, a parking slot with four markers and a title board. Build fills the
    /// world and car-control fields first, then BuildTutorial and BuildMenu create the canvases.
    /// Their buttons call lambdas on the same menu and bonus instances. Scenes.PlayerCar is pointed
    /// at the tutorial car, so the host's touch commands drive that car in this scene. Observers
    /// keyed TITLE and FLAG sit on both the title board and the menu page.
    /// </summary>
    public static class HomeScene
    {
        public static void Build()
        {
            MenuManager menu = Kit.Obj("MenuManager").AddComponent<MenuManager>();
            DailyBonusManager bonus = Kit.Obj("DailyBonusManager").AddComponent<DailyBonusManager>();

            // The world: cameras, the tutorial car, the characters, the parking slot and the title board.
            menu.menuBG = Kit.Obj("menuBG");
            menu.gamePlayBG = Kit.Obj("gamePlayBG", null, false);
            menu.rcc_Camera = Kit.Obj("rcc_Camera", null, false);
            menu.rcc_Camera.AddComponent<Camera>();
            // The RCC camera sits at (0, 3, -8), lower and closer than myCamera at (0, 6, -14).
            menu.rcc_Camera.transform.position = new Vector3(0, 3, -8);
            menu.myCamera = Kit.Obj("myCamera");
            menu.myCamera.AddComponent<Camera>();
            menu.myCamera.transform.position = new Vector3(0, 6, -14);
            menu.Car = Kit.Obj("Car", null, false);
            // The tutorial car is turned 120 degrees about y.
            menu.Car.transform.localEulerAngles = new Vector3(0, 120, 0);
            menu.Car.AddComponent<Collider>();
            menu.Car.AddComponent<RCC_CarControllerV3>();
            // The parking check is held in a local so the slot built below can hand it the
            // parkView and the materials.
            TutoParkingCheck parking = menu.Car.AddComponent<TutoParkingCheck>();
            // The driver spot and door are placed exactly as on GamePlayScene's car prefabs.
            Kit.Obj("driverSpot", menu.Car).transform.localPosition = new Vector3(-1.2f, 0, 0);
            Kit.Obj("door", menu.Car).transform.localPosition = new Vector3(-0.9f, 0.5f, 0.3f);
            // Unlike GamePlayScene, this captures one fixed object, so the lambda always returns
            // the tutorial car.
            Scenes.PlayerCar = () => menu.Car;
            menu.character = Kit.Obj("character", null, false);
            menu.animCharacter = Kit.Obj("animCharacter", null, false);
            TutoEnterAnim enter = menu.animCharacter.AddComponent<TutoEnterAnim>();
            enter.openDoorSound = Kit.Sound("openDoorSound", menu.animCharacter);
            enter.closeDoorSound = Kit.Sound("closeDoorSound", menu.animCharacter);
            // The tutorial's enter animation gets the clip name StartTutorial.
            Kit.EnterCarClip(menu.animCharacter, "StartTutorial");
            menu.playAreaCar = Kit.Obj("playAreaCar");
            menu.playAreaCar.AddComponent<RotateObj>();

            GameObject slot = Kit.Obj("tutorialParking");
            // The slot stands 12 units ahead on z.
            slot.transform.position = new Vector3(0, 0, 12);
            parking.parkView = Kit.Obj("parkView", slot);
            // Index 0 is green and index 1 is yellow, and the slot view starts yellow.
            parking.parkMaterials = new[] { new Material("parkGreen"), new Material("parkYellow") };
            parking.parkView.AddComponent<Renderer>().material = parking.parkMaterials[1];
            // Here the markers are children of the slot root itself, whereas GamePlayScene puts
            // them under the parkingSlot child.
            foreach (string marker in new[] { "Park_F1", "Park_F2", "Park_B1", "Park_B2" })
            {
                Kit.Obj(marker, slot).AddComponent<Collider>();
            }
            menu.parkingArrow = Kit.Obj("parkingArrow", slot, false);
            menu.greenParkingArrow = Kit.Obj("greenParkingArrow", slot, false);

            menu.titleBoard = Kit.Obj("titleBoard");
            menu.titleBoard.transform.position = new Vector3(30, 4, -6);
            // The board uses world-space TextMesh. Player's show command prints TextMesh text
            // without the alpha check it applies to UI Text.
            TextObserver boardText = Kit.Obj("titleBoardText", menu.titleBoard).AddComponent<TextObserver>();
            boardText.key = "TITLE";
            boardText.textHolder = boardText.gameObject.AddComponent<TextMesh>();
            // The board sign draws through a SpriteRenderer, while the menu flag below uses a UI
            // Image. Both are keyed FLAG.
            SpriteeObserver boardSign = Kit.Obj("titleBoardSign", menu.titleBoard).AddComponent<SpriteeObserver>();
            boardSign.key = "FLAG";
            boardSign.targetImg = boardSign.gameObject.AddComponent<SpriteRenderer>();
            boardSign.sourceSprites = new[] { new Sprite("sign_english"), new Sprite("sign_spanish") };

            // The car's controls, shown once the tutorial drive starts.
            GameObject rccCanvas = Kit.Obj("rcc_Canvas");
            menu.rcc_Canvas = rccCanvas.AddComponent<Canvas>();
            // With the Canvas component disabled, Player reports every control under it as "its
            // canvas rcc_Canvas is off" until something turns it back on.
            menu.rcc_Canvas.enabled = false;
            menu.carControls = Kit.Objs("carControls", 3, rccCanvas);
            // Of the three control groups, only carControls[0] stays active.
            menu.carControls[1].SetActive(false);
            menu.carControls[2].SetActive(false);

            // The tutorial canvas is created before the menu canvas.
            BuildTutorial(menu);
            BuildMenu(menu, bonus);
        }

        static void BuildTutorial(MenuManager menu)
        {
            GameObject canvas = Kit.Obj("TutorialCanvas");
            canvas.AddComponent<Canvas>();
            // Entry 0 hosts the start button, entries 1 to 7 are images in a row, entry 8 is the
            // gear slider and entry 9 is the welcome panel.
            menu.TutorialUI = Kit.Objs("TutorialUI", 10, canvas, false);
            Kit.Button("TutorialStartClick", menu.TutorialUI[0], () => menu.TutorialStartClick());
            for (int i = 1; i < 8; i++)
            {
                menu.TutorialUI[i].AddComponent<Image>();
                // x = -400 + 100 * i, so i = 1 sits at -300 and i = 7 at 300, all at y = -250.
                menu.TutorialUI[i].transform.localPosition = new Vector3(-400 + 100 * i, -250, 0);
            }
            // The slider takes whole values from 0 to 3. Any change calls GearChanged, and the new
            // value is not passed on.
            Slider gear = menu.TutorialUI[8].AddComponent<Slider>();
            gear.maxValue = 3;
            gear.wholeNumbers = true;
            gear.onValueChanged.AddListener(value => menu.GearChanged());
            menu.TutorialUI[8].transform.localPosition = new Vector3(500, -150, 0);
            menu.TutorialUI[9].AddComponent<Image>();
            Kit.Label("welcomeText", menu.TutorialUI[9], "WELCOME! LEARN TO PARK");

            menu.helpTextBG = Kit.Faded("helpTextBG", canvas, false).gameObject;
            Kit.Button("HelpTextBgClick", menu.helpTextBG, () => menu.HelpTextBgClick());
            // The help text label is a sibling of helpTextBG, not its child, so hiding the
            // background leaves the label in place.
            menu.helpText = Kit.Label("helpText", canvas);
            menu.tutorialTextBg = Kit.Obj("tutorialTextBg", canvas, false);
            menu.helpBGText = Kit.Label("helpBGText", menu.tutorialTextBg);
            menu.StartDrivePopup = Kit.Obj("StartDrivePopup", canvas, false);
            Kit.Label("startDriveText", menu.StartDrivePopup, "PARK THE CAR IN THE YELLOW SLOT");
            Kit.Button("DriveClick", menu.StartDrivePopup, () => menu.DriveClick());
            menu.title = Kit.Faded("title", canvas).gameObject;
            // The title label starts fully transparent, so the show command skips it until its
            // alpha rises above 0.01.
            Kit.Label("titleText", menu.title, "WELL PARKED!").color = new Color(1, 1, 1, 0);
        }

        static void BuildMenu(MenuManager menu, DailyBonusManager bonus)
        {
            GameObject canvas = Kit.Obj("MenuCanvas");
            canvas.AddComponent<Canvas>();

            // The menu page is the only page created with true; every other page here is created
            // with false.
            GameObject page = menu.menuPage = Kit.Page("menuPage", canvas, true);
            menu.totalCash = Kit.Label("totalCash", page);
            // Seven button holders are made. Holder 6 carries three buttons: sign in, leaderboards
            // and achievements.
            menu.MenuUIButtons = Kit.Objs("MenuUIButtons", 7, page);
            GameObject play = Kit.Button("Menu_Play_Click", menu.MenuUIButtons[0], () => menu.Menu_Play_Click());
            play.AddComponent<PunchTweenAnimation>().value = 0.1f;
            UITextObserver playLabel = Kit.Label("playLabel", play).gameObject.AddComponent<UITextObserver>();
            playLabel.key = "PLAY";
            // The observer writes into the Text that Kit.Label put on the same object.
            playLabel.textHolder = playLabel.GetComponent<Text>();
            Kit.Button("Menu_Settings_Click", menu.MenuUIButtons[1], () => menu.Menu_Settings_Click());
            Kit.Button("Menu_Store_Click", menu.MenuUIButtons[2], () => menu.Menu_Store_Click());
            Kit.Button("Menu_Shop_Click", menu.MenuUIButtons[3], () => menu.Menu_Shop_Click());
            Kit.Button("Menu_Rate_Click", menu.MenuUIButtons[4], () => menu.Menu_Rate_Click());
            Kit.Button("Menu_MoreGames_Click", menu.MenuUIButtons[5], () => menu.Menu_MoreGames_Click());
            GameObject signIn = Kit.Button("Menu_GSIGN_Click", menu.MenuUIButtons[6], () => menu.Menu_GSIGN_Click());
            menu.signInOutText = Kit.Label("signInOutText", signIn, "SIGN IN");
            Kit.Button("Menu_Leaderboards_Click", menu.MenuUIButtons[6], () => menu.Menu_Leaderboards_Click());
            Kit.Button("Menu_Achivements_Click", menu.MenuUIButtons[6], () => menu.Menu_Achivements_Click());
            Kit.Obj("shine", page).AddComponent<ShineEffect>();

            // The language choice and the observers that follow it.
            UITextObserver gameName = Kit.Label("gameNameText", page).gameObject.AddComponent<UITextObserver>();
            gameName.key = "TITLE";
            gameName.textHolder = gameName.GetComponent<Text>();
            ImageObserver flag = Kit.Obj("languageFlag", page).AddComponent<ImageObserver>();
            flag.key = "FLAG";
            flag.targetImg = flag.gameObject.AddComponent<Image>();
            flag.sourceSprites = new[] { new Sprite("flag_english"), new Sprite("flag_spanish") };
            GameObject languages = Kit.Obj("dropDownListMultiLanguage", page);
            Dropdown dropdown = languages.AddComponent<Dropdown>();
            // The options follow the order of LanguageHandler.Instance.languages. Player creates
            // that handler before Home loads, and the list must not be empty, because options[0]
            // supplies the first caption.
            dropdown.options = LanguageHandler.Instance.languages.Select(language => new Dropdown.OptionData(language.name)).ToList();
            dropdown.captionText = Kit.Label("captionText", languages, dropdown.options[0].text);
            SelectLanguageHandler select = languages.AddComponent<SelectLanguageHandler>();
            select.dropDownListMultiLanguage = dropdown;
            // Any change calls SelectLanguage, which reaches the dropdown through the field set
            // just above.
            dropdown.onValueChanged.AddListener(value => select.SelectLanguage());

            menu.settingsPage = Kit.Page("settingsPage", canvas, false);
            menu.settingsTotalCash = Kit.Label("settingsTotalCash", menu.settingsPage);
            GameObject sound = Kit.Button("Settings_SoundOnOff_Click", menu.settingsPage, () => menu.Settings_SoundOnOff_Click());
            menu.SoundOnOffText = Kit.Label("SoundOnOffText", sound);
            Kit.Button("Settings_Back_Click", menu.settingsPage, () => menu.Settings_Back_Click());
            Kit.Button("Settings_PromoCode_Click", menu.settingsPage, () => menu.Settings_PromoCode_Click());
            Kit.Button("Settings_MoreGames_Click", menu.settingsPage, () => menu.Settings_MoreGames_Click());
            Kit.Button("Settings_Shop_Click", menu.settingsPage, () => menu.Settings_Shop_Click());

            menu.storePage = Kit.Page("storePage", canvas, false);
            menu.storeTotalCash = Kit.Label("storeTotalCash", menu.storePage);
            // There are four store products, and each buy button gets a cost label as its child.
            menu.storeCosts = new Text[4];
            for (int i = 0; i < menu.storeCosts.Length; i++)
            {
                // The index is copied per pass because a C# for loop shares one variable. Without
                // the copy, every lambda would see 4 when clicked.
                int product = i;
                GameObject buy = Kit.Button("StoreBuyClick " + i, menu.storePage, () => menu.StoreBuyClick(product));
                menu.storeCosts[i] = Kit.Label("storeCosts[" + i + "]", buy);
            }
            Kit.Button("Store_MoreGames_Click", menu.storePage, () => menu.Store_MoreGames_Click());
            Kit.Button("Store_Shop_Click", menu.storePage, () => menu.Store_Shop_Click());
            Kit.Button("Store_Back_Click", menu.storePage, () => menu.Store_Back_Click());

            // Kit.Shop returns the shop page and hands back its cash label through the out
            // argument.
            menu.shopPage = Kit.Shop(canvas, out menu.shopTotalCash).gameObject;

            menu.feedbackPage = Kit.Page("feedbackPage", canvas, false);
            Kit.Label("feedbackText", menu.feedbackPage, "DO YOU LIKE THE GAME?");
            Kit.Button("Feedback_Yes_Click", menu.feedbackPage, () => menu.Feedback_Yes_Click());
            Kit.Button("Feedback_Close_Click", menu.feedbackPage, () => menu.Feedback_Close_Click());
            menu.rateUsPage = Kit.Page("rateUsPage", canvas, false);
            Kit.Label("rateUsText", menu.rateUsPage, "PLEASE RATE US");
            Kit.Button("RateUS_Yes_Click", menu.rateUsPage, () => menu.RateUS_Yes_Click());
            Kit.Button("RateUS_Close_Click", menu.rateUsPage, () => menu.RateUS_Close_Click());

            bonus.dailyBonusPopup = Kit.Page("dailyBonusPopup", canvas, false);
            Kit.Label("dailyBonusText", bonus.dailyBonusPopup, "DAILY BONUS");
            // The number of claim buttons is taken from the length of DailyBonusManager's own
            // array. day is copied per pass for the same capture reason as the store loop.
            for (int i = 0; i < bonus.claimButtons.Length; i++)
            {
                int day = i;
                bonus.claimButtons[i] = Kit.Button("DailyBonus_Claim_Click " + i, bonus.dailyBonusPopup, () => bonus.DailyBonus_Claim_Click(day), false);
            }

            menu.loadingPage = Kit.Loading("loadingPage", canvas);
        }
    }
}

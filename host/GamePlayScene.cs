// The Unity player's part: the GamePlay scene (level select, the parking levels, the driving UI and
// the pause, revive, level complete and level fail pages), as its scene file would hold it, with
// the 25 level prefabs and the 11 car prefabs.
using UnityEngine;
using UnityEngine.UI;

namespace PlayerHost
{
    /// <summary>
    /// Builds the GamePlay scene in code. It first creates the manager components, then fills their
    /// fields with cameras, per-level arrays, level and car prefabs, the driving-controls canvas,
    /// the gameplay canvas, six popups and the sounds. Every button and slider callback is a lambda
    /// bound to the UI_Manager or PausePage_UI instance made at the start, so those managers must
    /// exist before any widget. Level and Car each build one prefab. LevelComplete and LevelFail
    /// return the widget arrays that UI_Manager indexes by position. Scenes.PlayerCar is pointed at
    /// the vehicle manager's current car so the host can find the car being driven.
    /// </summary>
    public static class GamePlayScene
    {
        /// <summary>
        /// These are 1-based level numbers, because Level compares them with its number argument.
        /// Level 3 therefore gets reverse parking and level 5 gets double parking, and no level
        /// gets both, since the two values differ.
        /// </summary>
        public const int ReverseLevel = 3, DoubleLevel = 5;

        public static void Build()
        {
            // Created in the order that the scripts' Awake and Start calls need.
            CharacterManager characters = Kit.Obj("CharacterManager").AddComponent<CharacterManager>();
            PausePage_UI pause = Kit.Obj("PausePage_UI").AddComponent<PausePage_UI>();
            UI_Manager ui = Kit.Obj("UI_Manager").AddComponent<UI_Manager>();
            GameManager game = Kit.Obj("GameManager").AddComponent<GameManager>();
            VehicleManager vehicles = Kit.Obj("VehicleManager").AddComponent<VehicleManager>();
            // The lambda reads vehicles.currentCar each time it is called. It therefore follows
            // whichever car is current later, not the value at build time.
            Scenes.PlayerCar = () => vehicles.currentCar;

            characters.Character = Kit.Obj("Character");
            characters.CharacterEnteringCar = Kit.Obj("CharacterEnteringCar", null, false);
            CharaterEnteringAnimationsManager enter = characters.CharacterEnteringCar.AddComponent<CharaterEnteringAnimationsManager>();
            enter.openDoorSound = Kit.Sound("openDoorSound", characters.CharacterEnteringCar);
            enter.closeDoorSound = Kit.Sound("closeDoorSound", characters.CharacterEnteringCar);
            // The enter-car animation gets the clip name StartEngine, where HomeScene gives its
            // tutorial animation StartTutorial.
            Kit.EnterCarClip(characters.CharacterEnteringCar, "StartEngine");

            // One camera object is stored in both UI_Manager fields, so either field reaches the
            // same Camera.
            ui.gamePlayCamera = ui.myGamePlayCameraObj = Kit.Obj("gamePlayCamera");
            ui.gamePlayCamera.AddComponent<Camera>();
            ui.gamePlayRCCCamera = Kit.Obj("gamePlayRCCCamera");
            ui.gamePlayRCCCamera.AddComponent<Camera>();
            // GameManager keeps the RCC_Camera component, while UI_Manager keeps the GameObject
            // that carries it.
            game.rcc_Camera = ui.gamePlayRCCCamera.AddComponent<RCC_Camera>();
            ui.carMirrors = Kit.Obj("carMirrors");
            game.hoardingGamePlaySet = Kit.Obj("hoardingGamePlaySet");
            // Index 0 is parkGreen and index 1 is parkYellow, and every level slot is built with
            // index 1.
            game.parkMaterials = new[] { new Material("parkGreen"), new Material("parkYellow") };

            // All four per-level arrays have length TotalLevelsInGame and are indexed by level
            // number minus one.
            game.myTimer = new float[StaticVariableClass.TotalLevelsInGame];
            game.AllLevels = new GameObject[StaticVariableClass.TotalLevelsInGame];
            vehicles.carSpwanPosition = new Vector3[StaticVariableClass.TotalLevelsInGame];
            vehicles.carSpwanRotation = new Quaternion[StaticVariableClass.TotalLevelsInGame];
            for (int i = 0; i < StaticVariableClass.TotalLevelsInGame; i++)
            {
                // Integer division raises the limit by 30 every five levels. Indexes 0 to 4 give
                // 90, indexes 5 to 9 give 120, and index 24 gives 90 + 30 * 4 = 210.
                game.myTimer[i] = 90 + 30 * (i / 5);
                // Level receives i + 1, so AllLevels[2] is Level3, the reverse-parking level.
                game.AllLevels[i] = Level(i + 1, game.parkMaterials[1]);
                // Spawn points step 4 units along x and turn 10 degrees per level, so index 3
                // spawns at (12, 0, -20) turned 30 degrees about y.
                vehicles.carSpwanPosition[i] = new Vector3(4 * i, 0, -20);
                vehicles.carSpwanRotation[i] = Quaternion.Euler(0, 10 * i, 0);
            }
            // One prefab is built per car, named Car0 upward, and the array slot matches the
            // name's number.
            vehicles.AllVehicles = new GameObject[StaticVariableClass.TotalCarsInGame];
            for (int i = 0; i < vehicles.AllVehicles.Length; i++)
            {
                vehicles.AllVehicles[i] = Car(i);
            }

            // The car's controls and gear, shown while driving.
            GameObject rccCanvas = Kit.Obj("rcc_Canvas");
            game.rcc_Canvas = rccCanvas.AddComponent<Canvas>();
            // UI_Manager keeps the slider component and GameManager keeps its object. A change of
            // value calls GearSliderValueChanged.
            ui.gearSlider = Kit.Slider("gearSlider", rccCanvas, 3, () => ui.GearSliderValueChanged());
            game.gearSlider = ui.gearSlider.gameObject;
            ui.accelerateBtn = Kit.Obj("accelerateBtn", rccCanvas);
            ui.neutral_parking_btn = Kit.Obj("neutral_parking_btn", rccCanvas);
            ui.reverseBtn = Kit.Obj("reverseBtn", rccCanvas);
            // Both controlsUI objects sit under rcc_Canvas, so they are hidden whenever that
            // canvas is.
            pause.controlsUI = Kit.Objs("controlsUI", 2, rccCanvas);

            GameObject canvas = Kit.Obj("GamePlayCanvas");
            canvas.AddComponent<Canvas>();
            // The positions are fixed: 0 is pause, 1 is camera change, 2 is a slider, 3 holds the
            // timer label and 4 holds the coins label.
            ui.gamePlay_Btns = new[]
            {
                Kit.Button("PauseButtonClick", canvas, () => ui.PauseButtonClick()),
                Kit.Button("CameraChangeButtonClick", canvas, () => ui.CameraChangeButtonClick()),
                Kit.Slider("gamePlay_Btns[2]", canvas, 1).gameObject,
                Kit.Obj("gamePlay_Btns[3]", canvas),
                Kit.Obj("gamePlay_Btns[4]", canvas)
            };
            // The timer label is a child of gamePlay_Btns[3], so deactivating that entry also
            // hides the timer.
            ui.timerText = Kit.Label("timerText", ui.gamePlay_Btns[3]);
            ui.coinsTextGameplay = Kit.Label("coinsTextGameplay", ui.gamePlay_Btns[4], "0");
            ui.parkingSmallArrow = Kit.Obj("parkingSmallArrow", canvas);
            ui.parkingSmallArrow.AddComponent<ParkingUIArrowAnimaion>();
            // Each of the two park images gets a child Image tinted with the RGB of Unity's
            // Color.yellow.
            game.parkImages = Kit.Objs("parkImages", 2, canvas);
            foreach (GameObject parkImage in game.parkImages)
            {
                Kit.Obj("parkImage", parkImage).AddComponent<Image>().color = new Color(1f, 0.92f, 0.016f);
            }

            // The positions are fixed: 0 and 1 are the arrows, 2 holds the level number label, 3
            // is play, 4 holds the LOCKED label and 5 changes the vehicle.
            ui.LevelsNo_Btns = new[]
            {
                Kit.Button("Levels_LeftArrowClick", canvas, () => ui.Levels_LeftArrowClick()),
                Kit.Button("Levels_RightArrowClick", canvas, () => ui.Levels_RightArrowClick()),
                Kit.Obj("LevelsNo_Btns[2]", canvas),
                Kit.Button("Levels_PlayButtonClick", canvas, () => ui.Levels_PlayButtonClick()),
                Kit.Obj("LevelsNo_Btns[4]", canvas),
                Kit.Button("changeVehicle_Button_Click", canvas, () => ui.changeVehicle_Button_Click())
            };
            ui.levelsNoText = Kit.Label("levelsNoText", ui.LevelsNo_Btns[2]);
            Kit.Label("lockText", ui.LevelsNo_Btns[4], "LOCKED");
            ui.underConstructionText = Kit.Label("underConstructionText", canvas, "UNDER CONSTRUCTION");

            // The six popups are, in order: pause, level complete, choose a level, loading, revive
            // and level fail.
            ui.gamePlay_Popups = new GameObject[6];
            // PausePage_UI and the popup array share one page object, so showing popup 0 shows the
            // pause page.
            ui.gamePlay_Popups[0] = pause.PausePage = Kit.Obj("gamePlay_Popups[0]", canvas);
            GameObject arrows = Kit.Button("ArrowsClick", pause.PausePage, () => pause.ArrowsClick());
            // controlsText is a child of the arrows button and starts as STEERING.
            pause.controlsText = Kit.Label("controlsText", arrows, "STEERING");
            Kit.Button("CloseBtnClick", pause.PausePage, () => pause.CloseBtnClick());
            Kit.Button("Pause_Retry_Click", pause.PausePage, () => pause.Pause_Retry_Click());
            Kit.Button("Pause_Home_Click", pause.PausePage, () => pause.Pause_Home_Click());

            ui.gamePlay_Popups[1] = Kit.Obj("gamePlay_Popups[1]", canvas);
            // The level complete widgets are built under popup 1, and UI_Manager addresses them by
            // index through LC_UI.
            ui.LC_UI = LevelComplete(ui, ui.gamePlay_Popups[1]);
            ui.gamePlay_Popups[2] = Kit.Obj("gamePlay_Popups[2]", canvas);
            Kit.Label("introText", ui.gamePlay_Popups[2], "CHOOSE A LEVEL");
            ui.gamePlay_Popups[3] = Kit.Loading("gamePlay_Popups[3]", canvas);
            ui.gamePlay_Popups[4] = Kit.Obj("gamePlay_Popups[4]", canvas);
            Kit.Label("reviveText", ui.gamePlay_Popups[4], "WATCH A VIDEO TO CONTINUE?");
            Kit.Button("PreLevelFailResumeClick", ui.gamePlay_Popups[4], () => ui.PreLevelFailResumeClick());
            Kit.Button("PreLevelFailCloseClick", ui.gamePlay_Popups[4], () => ui.PreLevelFailCloseClick());
            ui.gamePlay_Popups[5] = Kit.Obj("gamePlay_Popups[5]", canvas);
            // The level fail widgets are built under popup 5, and UI_Manager addresses them by
            // index through LF_UI.
            ui.LF_UI = LevelFail(ui, ui.gamePlay_Popups[5]);

            // All five gameplay sounds share one parent object.
            GameObject sounds = Kit.Obj("sounds");
            ui.levelCompleteSound = Kit.Sound("levelCompleteSound", sounds);
            ui.levelFailSound = Kit.Sound("levelFailSound", sounds);
            ui.reviveSound = Kit.Sound("reviveSound", sounds);
            ui.gamePlaySound = Kit.Sound("gamePlaySound", sounds);
            ui.coinPickSound = Kit.Sound("coinPickSound", sounds);
        }

        /// <summary>A level prefab: its slot, the four markers, an obstacle, a coin and the parking arrow.</summary>
        static GameObject Level(int number, Material notParked)
        {
            GameObject level = Kit.Obj("Level" + number);
            ParkMode mode = level.AddComponent<ParkMode>();
            // The two flags come from comparisons with different constants, so at most one is true
            // for any level.
            mode.isReverseParking = number == ReverseLevel;
            mode.isDoubleParking = number == DoubleLevel;
            mode.parkingSlot = Kit.Obj("parkingSlot", level);
            // The slot carries the ParkSlot tag, and Player's touch command finds it by its name,
            // parkingSlot.
            mode.parkingSlot.tag = "ParkSlot";
            mode.parkingSlot.transform.localPosition = new Vector3(0, 0, 10);
            // The slot starts with the material passed in; Build passes parkMaterials[1], the
            // yellow one.
            mode.parkingSlot.AddComponent<Renderer>().material = notParked;
            // The four marker colliders are children of the slot, so moving the slot moves them
            // with it.
            foreach (string marker in new[] { "Park_F1", "Park_F2", "Park_B1", "Park_B2" })
            {
                Kit.Obj(marker, mode.parkingSlot).AddComponent<Collider>();
            }
            GameObject obstacle = Kit.Obj("obstacle", level);
            // The obstacle is tagged Enemy and the coin is tagged Coin. Both carry colliders so
            // the car's contacts can reach them.
            obstacle.tag = "Enemy";
            obstacle.AddComponent<Collider>();
            GameObject coin = Kit.Obj("coin", level);
            coin.tag = "Coin";
            coin.AddComponent<Collider>();
            coin.transform.localPosition = new Vector3(0, 1, 0);
            GameObject arrow = Kit.Obj("parkingArrow", level);
            arrow.transform.localPosition = new Vector3(0, 5, 10);
            arrow.AddComponent<ParkingArrowAnimation>();
            // Only the double-parking level sets the second position, the spare slot and the slot
            // to remove. On every other level these fields keep their defaults.
            if (mode.isDoubleParking)
            {
                // The second spot is 6 units to the right of the first, at the same z of 10.
                mode.parking2ndPos = new Vector3(6, 0, 10);
                mode.parking2ndRotaion = Quaternion.identity;
                mode.emptyParkingSlot = Kit.Obj("emptyParkingSlot", level);
                mode.parkingSlottoRemoveFor2ndParking = Kit.Obj("parkingSlottoRemoveFor2ndParking", level);
            }
            // Converted into a prefab only after every child and component has been attached.
            EngineLoop.MakePrefab(level);
            return level;
        }

        /// <summary>A car prefab: child 0 where the driver stands, child 1 the door, child 2 the front sensor.</summary>
        static GameObject Car(int index)
        {
            // The car's root collider, plus the front sensor's own collider, are what Player's
            // touch command brings into contact with a trigger.
            GameObject car = Kit.Obj("Car" + index);
            car.AddComponent<Collider>();
            car.AddComponent<RCC_CarControllerV3>();
            car.AddComponent<checkParking>();
            // The children are created in order, so driverSpot is child 0, door is child 1 and
            // frontSensor is child 2.
            Kit.Obj("driverSpot", car).transform.localPosition = new Vector3(-1.2f, 0, 0);
            Kit.Obj("door", car).transform.localPosition = new Vector3(-0.9f, 0.5f, 0.3f);
            GameObject front = Kit.Obj("frontSensor", car);
            front.transform.localPosition = new Vector3(0, 0, 2);
            front.AddComponent<Collider>();
            // The front sensor has its own collider and checkReverseParking. Its contacts are
            // therefore separate from those of the car body, which carries checkParking.
            front.AddComponent<checkReverseParking>();
            EngineLoop.MakePrefab(car);
            return car;
        }

        /// <summary>
        /// Fills a 20-entry array by position. Entry 0 is the title, 1 to 3 are extra objects, 4 to
        /// 8 and 13 to 15 are buttons, 9 to 12 are captions, and 16 to 19 are the value labels,
        /// each placed under its caption.
        /// </summary>
        static GameObject[] LevelComplete(UI_Manager ui, GameObject page)
        {
            GameObject[] lc = new GameObject[20];
            lc[0] = Kit.Label("LC_UI[0]", page, "LEVEL COMPLETE").gameObject;
            for (int i = 1; i < 4; i++)
            {
                lc[i] = Kit.Obj("LC_UI[" + i + "]", page, false);
            }
            lc[4] = Kit.Button("LevelComplete_Home_Click", page, () => ui.LevelComplete_Home_Click());
            lc[5] = Kit.Button("LevelComplete_Retry_Click", page, () => ui.LevelComplete_Retry_Click());
            lc[6] = Kit.Button("LevelComplete_Next_Click", page, () => ui.LevelComplete_Next_Click());
            lc[7] = Kit.Button("LevelComplete_FreeCash_Click", page, () => ui.LevelComplete_FreeCash_Click());
            lc[8] = Kit.Button("LevelComplete_DoubleReward_Click", page, () => ui.LevelComplete_DoubleReward_Click());
            string[] captions = { "TIME", "CASH", "COINS", "TOTAL CASH" };
            // Caption i goes to 9 + i and its value to 16 + i. For i = 0 that is lc[9] TIME with
            // lc[16] under it, and for i = 3 it is lc[12] TOTAL CASH with lc[19].
            for (int i = 0; i < captions.Length; i++)
            {
                lc[9 + i] = Kit.Label("LC_UI[" + (9 + i) + "]", page, captions[i]).gameObject;
                lc[16 + i] = Kit.Label("LC_UI[" + (16 + i) + "]", lc[9 + i]).gameObject;
            }
            // These go in 13 to 15, the gap the caption loop leaves between 12 and 16. Every slot
            // is filled before return.
            lc[13] = Kit.Button("LevelComplete_Share_Click", page, () => ui.LevelComplete_Share_Click());
            lc[14] = Kit.Button("LevelComplete_MoreGames_Click", page, () => ui.LevelComplete_MoreGames_Click());
            lc[15] = Kit.Button("LevelComplete_UnlockAllCars_Click", page, () => ui.LevelComplete_UnlockAllCars_Click());
            return lc;
        }

        /// <summary>
        /// Returns nine entries in a fixed order: the title, TRY AGAIN, five buttons, the TOTAL
        /// CASH caption, and an empty label for the cash amount at index 8.
        /// </summary>
        static GameObject[] LevelFail(UI_Manager ui, GameObject page)
        {
            return new[]
            {
                Kit.Label("LF_UI[0]", page, "LEVEL FAILED").gameObject,
                Kit.Label("LF_UI[1]", page, "TRY AGAIN").gameObject,
                Kit.Button("LevelFail_Retry_Click", page, () => ui.LevelFail_Retry_Click()),
                Kit.Button("LevelFail_Home_Click", page, () => ui.LevelFail_Home_Click()),
                Kit.Button("LevelFail_FreeCash_Click", page, () => ui.LevelFail_FreeCash_Click()),
                Kit.Button("LevelFail_MoreGames_Click", page, () => ui.LevelFail_MoreGames_Click()),
                Kit.Button("LevelFail_UnlockAll_Click", page, () => ui.LevelFail_UnlockAll_Click()),
                Kit.Label("LF_UI[7]", page, "TOTAL CASH").gameObject,
                Kit.Label("LF_UI[8]", page).gameObject
            };
        }
    }
}

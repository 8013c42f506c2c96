/*
 * Runs the on-screen side of a parking level: it shows and hides buttons and popups by setting
 * their scale to one or zero, swaps between an orbiting intro camera and the driving camera,
 * counts down the level timer in Update, and settles level complete or level fail. Start hides
 * every popup except index 3 and the camera intro. The level arrows rebuild the chosen level, and
 * the play button hands over to StartClick. A gear slider at its last stop checks parking and
 * leads through ShowCarParkingAnim, ShowLevelCompletePage and ShowLCAnimation to the cash reward.
 * A timeout offers one revive before the fail page, and progress is kept in PlayerPrefs keys.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Security.Cryptography;
using System;

public class UI_Manager : MonoBehaviour
{
	#region Public Declarations	
	/// <summary>
	/// Shown and hidden as one group. Index 2 holds the gear Slider, which is reset to 0 in Start
	/// and set to 1 on resume.
	/// </summary>
	public GameObject[] gamePlay_Btns;
	/// <summary>
	/// Level-select controls. For a locked level, CheckLevelsLock makes index 3's Button
	/// non-interactable and shows index 4.
	/// </summary>
	public GameObject[] LevelsNo_Btns;
	/// <summary>
	/// Indices used here: 0 pause, 1 level complete, 2 camera intro, 4 revive offer, 5 level fail.
	/// Index 3 is scaled up in Start and is also activated after SceneNameToLoad is set.
	/// </summary>
	public GameObject[] gamePlay_Popups;
	public GameObject gamePlayCamera, gamePlayRCCCamera;

	Camera myGamePlayCamera, myGamePlayRCCCamera;
	/// <summary>
	/// The intro camera object that CameraAnimation orbits; it is active only while the driving
	/// camera is disabled.
	/// </summary>
	public GameObject myGamePlayCameraObj;
	public Slider gearSlider;
	Slider mySlider;
	public Text levelsNoText;
	public GameObject accelerateBtn, reverseBtn, neutral_parking_btn;
	[HideInInspector]
	public int CamChangeClickCount = 0;
	[HideInInspector]
	public int camDistance;
	[HideInInspector]
	public int CamHeight;

	public GameObject carMirrors;
	public GameObject parkingSmallArrow;
	/// <summary>
	/// The countdown is held as whole minutes plus fractional seconds. currentLevelTime keeps the
	/// level's full length so ShowLCAnimation can work out the time taken.
	/// </summary>
	float minutes,seconds,currentLevelTime;

	#endregion

	#region GamePlay Declarations
	/// <summary>
	/// parkStarted gates the timer in Update. timeCompleted makes the timeout branch run once until
	/// ResumeGame clears it.
	/// </summary>
	public bool parkStarted, timeCompleted;
	/// <summary>
	/// Limits the revive offer to one per scene; the second timeout goes straight to the fail page.
	/// </summary>
	public bool showedReviveAlready;
	public Text timerText;
	public Text coinsTextGameplay;
	public Text underConstructionText;
	#endregion

	#region Audio Source

	[Header("Audio Source")]
	public AudioSource levelCompleteSound;
	public AudioSource levelFailSound, reviveSound, gamePlaySound, coinPickSound;

	#endregion

	public static UI_Manager _instance;

	public GameObject[] LC_UI;
	/// <summary>
	/// Base reward from the time bracket, kept so DoubleRewardSuccess can pay the same amount
	/// again.
	/// </summary>
	int lcCash;
	public GameObject[] LF_UI;

	void Awake ()
	{
		// Other scripts reach this component through _instance, so it is set in Awake, before any
		// Start runs.
		_instance = this;
	}

	void Start()
	{
		levelCompleteSound.Stop ();
		levelFailSound.Stop ();
		reviveSound.Stop ();
		gamePlaySound.Play ();

		// The Camera and Slider references are cached first, because ShowCameraIntroAnimation
		// below already uses myGamePlayRCCCamera.
		mySlider = gearSlider.GetComponent<Slider> ();
		myGamePlayCamera = gamePlayCamera.GetComponent<Camera> ();
		myGamePlayRCCCamera = gamePlayRCCCamera.GetComponent<Camera> ();

		accelerateBtn.transform.localScale = Vector3.one;
		reverseBtn.transform.localScale = Vector3.zero;
		neutral_parking_btn.transform.localScale = Vector3.zero;

		//All Popup OFF
		for (int i = 0; i < gamePlay_Popups.Length; i++) {

			gamePlay_Popups [i].transform.localScale = Vector3.zero;
		}
		// Popup 3 is re-shown after the loop has hidden all of them, so it starts visible.
		gamePlay_Popups [3].transform.localScale = Vector3.one;

		//GamePlay Buttons Off
		GamePlayButtonsOff ();

		// camera intro on
		gamePlay_Popups [2].transform.localScale = Vector3.one;

		// car parking cameraAnimation
		ShowCameraIntroAnimation ();

		CameraAnimation ();

		if (carMirrors.activeInHierarchy)
			carMirrors.SetActive (false);

		gamePlay_Btns [2].GetComponent<Slider> ().value = 0f;
		parkingSmallArrow.SetActive (false);
		showedReviveAlready = false;

		underConstructionText.gameObject.transform.localScale = Vector3.zero;

		// Gives the key a default of "false" only on first run, so a stored "true" is never
		// overwritten.
		if (!PlayerPrefs.HasKey ("AllLevelsUnlocked"))
			PlayerPrefs.SetString ("AllLevelsUnlocked", "false");
		
	}

	#region Gameplay UI
	void Update()
	{
		if (parkStarted)
			GamePlayTimer ();
	}

	/// <summary>
	/// Setting timeScale to 0 makes Time.deltaTime zero, so GamePlayTimer stops counting while
	/// paused.
	/// </summary>
	public void PauseButtonClick()
	{
		gamePlay_Popups [0].transform.localScale = Vector3.one;

		GameManager._instance.RCC_Canvas_DontShow ();
		GamePlayButtonsOff ();

		// parkImages Off
		for (int i = 0; i < GameManager._instance.parkImages.Length; i++) {
			GameManager._instance.parkImages [i].SetActive (false);
		}
		Time.timeScale = 0;
	}

	/// <summary>
	/// Example: at count 2 a click wraps to 0 and picks TPS. Mirrors are shown only for count 2,
	/// the FPS view.
	/// </summary>
	public void CameraChangeButtonClick()
	{
		if (CamChangeClickCount == 2) {
			CamChangeClickCount = 0;
		} else {
			CamChangeClickCount++;
		}

		//Change Camera
		if (CamChangeClickCount == 0) {
			RCC_Camera._instance.ChangeCamera (RCC_Camera.CameraMode.TPS);
			carMirrors.SetActive (false);

		} else if (CamChangeClickCount == 1){
			RCC_Camera._instance.ChangeCamera (RCC_Camera.CameraMode.WHEEL);
			carMirrors.SetActive (false);

		}else if (CamChangeClickCount == 2){
			RCC_Camera._instance.ChangeCamera (RCC_Camera.CameraMode.FPS);
			carMirrors.SetActive (true);
		}
	}
		
	/// <summary>
	/// Slider values map to buttons: 0 accelerate, 1 and 3 the neutral/parking button, 2 reverse.
	/// Only value 3 runs the parking check, and any value outside 0 to 3 changes nothing.
	/// </summary>
	public void GearSliderValueChanged()
	{
		//To show buttons according to slider position
		if (mySlider.value == 0) {
			accelerateBtn.transform.localScale = Vector3.one;
			reverseBtn.transform.localScale = Vector3.zero;
			neutral_parking_btn.transform.localScale = Vector3.zero;

		} else if (mySlider.value == 1) {
			accelerateBtn.transform.localScale = Vector3.zero;
			reverseBtn.transform.localScale = Vector3.zero;
			neutral_parking_btn.transform.localScale = Vector3.one;

		} else if(mySlider.value == 2){
			accelerateBtn.transform.localScale = Vector3.zero;
			reverseBtn.transform.localScale = Vector3.one;
			neutral_parking_btn.transform.localScale = Vector3.zero;

		}else if(mySlider.value == 3){			
			accelerateBtn.transform.localScale = Vector3.zero;
			reverseBtn.transform.localScale = Vector3.zero;
			neutral_parking_btn.transform.localScale = Vector3.one;

			checkParking.CarParked ();

			// ParkMode._instance is checked because this branch reads its slot data.
			if (StaticVariableClass.carParked && ParkMode._instance) {
				// First park of a double-park level: the slot moves to its second pose, the four
				// hit flags and carParked are cleared, and park1Completed is set, so the next
				// successful park takes the completion branch.
				if (ParkMode._instance.isDoubleParking && !StaticVariableClass.park1Completed) {
					ParkMode._instance.parkingSlot.transform.position = ParkMode._instance.parking2ndPos;
					ParkMode._instance.parkingSlot.transform.localRotation = ParkMode._instance.parking2ndRotaion;
					checkParking.parkingSlotImage.GetComponent<Renderer> ().material = GameManager._instance.parkMaterials [1];
					ParkMode._instance.emptyParkingSlot.SetActive (true);
					ParkMode._instance.parkingSlottoRemoveFor2ndParking.SetActive (false);

					checkParking.Hit_F1 = false;
					checkParking.Hit_F2 = false;
					checkParking.Hit_B1 = false;
					checkParking.Hit_B2 = false;

					StaticVariableClass.carParked = false;
					StaticVariableClass.park1Completed = true;

				} else {
					//for normal mode
					parkStarted = false;
					// parkStarted was just cleared, which freezes minutes and seconds;
					// ShowLCAnimation later reads them as the time left.
					ShowCarParkingAnim ();
					if(GameManager._instance.hoardingGamePlaySet.activeInHierarchy)
						GameManager._instance.hoardingGamePlaySet.SetActive (false);
					levelCompleteSound.Play ();
				}
			}
		}
	}

	public void ShowCameraIntroAnimation()
	{
		myGamePlayCameraObj.SetActive (true);
		myGamePlayRCCCamera.enabled = false;
	}

	#region Levels UI
	/// <summary>
	/// The driving camera starts where the intro camera stood. The entering character is placed at
	/// the walking character's position, turned 90 degrees around y, and the walking one is hidden.
	/// </summary>
	public void StartClick()
	{
		myGamePlayCameraObj.SetActive (false);
		myGamePlayRCCCamera.enabled = true;
		gamePlayRCCCamera.transform.position = new Vector3 (
			gamePlayCamera.transform.position.x, 
			gamePlayCamera.transform.position.y, 
			gamePlayCamera.transform.position.z);

		gamePlay_Popups [2].transform.localScale = Vector3.zero;

		if(CharacterManager._instance) {
			CharacterManager._instance.CharacterEnteringCar.SetActive (true);
			CharacterManager._instance.CharacterEnteringCar.transform.position = new Vector3 (
				CharacterManager._instance.Character.transform.position.x, 
				CharacterManager._instance.Character.transform.position.y, 
				CharacterManager._instance.Character.transform.position.z);
			CharacterManager._instance.CharacterEnteringCar.transform.localEulerAngles = 
				new Vector3 (
					CharacterManager._instance.Character.transform.localEulerAngles.x, 
					CharacterManager._instance.Character.transform.localEulerAngles.y + 90, 
					CharacterManager._instance.Character.transform.localEulerAngles.z);
			
			CharacterManager._instance.Character.SetActive (false);
		}
		// Needs an object tagged "ParkSlot" in the scene; if none is found the next line throws.
		checkParking.parkingSlotImage = GameObject.FindGameObjectWithTag ("ParkSlot");
		checkParking.parkingSlotImage.GetComponent<Renderer> ().material = GameManager._instance.parkMaterials [1];
	}

	public void GamePlayUION()
	{
		//Gameplay Menu On
		for (int i = 0; i < gamePlay_Btns.Length; i++) {

			gamePlay_Btns [i].transform.localScale = Vector3.one;
		}

		parkStarted = true;
		// CurrentLevel is 1-based. Example: myTimer 135 gives minutes 2, seconds 15 and
		// currentLevelTime 135.
		minutes = Mathf.FloorToInt (GameManager._instance.myTimer [StaticVariableClass.CurrentLevel - 1] / 60);
		seconds = Mathf.RoundToInt (GameManager._instance.myTimer [StaticVariableClass.CurrentLevel - 1] % 60);
		currentLevelTime = GameManager._instance.myTimer [StaticVariableClass.CurrentLevel - 1];

		//car controller
		GameManager._instance.CheckSteeringMode();
	}

	public void ShowCarParkingAnim()
	{
		myGamePlayRCCCamera.enabled = false;

		myGamePlayCameraObj.SetActive (true);

		GameManager._instance.RCC_Canvas_DontShow ();

		GamePlayButtonsOff ();
		CameraAnimation ();

		//parkImages Off
		for (int i = 0; i < GameManager._instance.parkImages.Length; i++) {
			GameManager._instance.parkImages [i].SetActive (false);

		}
		// Invoke finds the method by name, so renaming ShowLevelCompletePage breaks this 3-second
		// delay silently.
		Invoke ("ShowLevelCompletePage", 3);
	}

	public void GamePlayButtonsOff()
	{
		//GamePlay Buttons Off
		for (int i = 0; i < gamePlay_Btns.Length; i++) {

			gamePlay_Btns [i].transform.localScale = Vector3.zero;
		}
	}

	public void ShowLevelCompletePage()
	{
		gamePlay_Popups [1].transform.localScale = Vector3.one;

		// Progress only advances when the highest unlocked level is cleared, so replays leave
		// LevelsCompleted unchanged. Example: with 20 levels the count stops at 19 and
		// "AllLevelsUnlocked" becomes "true".
		if (StaticVariableClass.CurrentLevel == PlayerPrefs.GetInt ("HighestLevelUnlocked")) {
			// LevelsCompleted stops growing at one below the level count, the value at which the
			// last level is unlocked, so reaching that cap means all levels are unlocked.
			if (PlayerPrefs.GetInt ("LevelsCompleted") < (StaticVariableClass.currentLevelsPresentInGame - 1))
				PlayerPrefs.SetInt ("LevelsCompleted", PlayerPrefs.GetInt ("LevelsCompleted") + 1);

			if (PlayerPrefs.GetInt ("LevelsCompleted") >= (StaticVariableClass.currentLevelsPresentInGame - 1))
				PlayerPrefs.SetString ("AllLevelsUnlocked", "true");
			
		}

		ShowLCAnimation ();
	}

	/// <summary>
	/// Stops gameplay audio and hides controls and park images behind the revive popup, then marks
	/// the offer as used.
	/// </summary>
	public void ShowPreLevelFailPage()
	{
		gamePlaySound.Stop ();
		reviveSound.Play ();

		gamePlay_Popups [4].transform.localScale = Vector3.one;

		GamePlayButtonsOff ();
		GameManager._instance.RCC_Canvas_DontShow ();

		//parkImages Off
		for (int i = 0; i < GameManager._instance.parkImages.Length; i++) {
			GameManager._instance.parkImages [i].SetActive (false);
		}

		showedReviveAlready = true;
	}  

	public void PreLevelFailResumeClick()
	{
            // The ad outcome is handled by AdsManager; ResumeGame is the method here that closes
            // this popup and restarts the timer.
            AdsManager.Instance.ShowRewardedVideo(RewardType.WatchToResume);
    }

	public void PreLevelFailCloseClick()
	{
		reviveSound.Stop ();

		gamePlay_Popups [4].transform.localScale = Vector3.zero;
		ShowLevelFailPage ();
	}

	public void ShowLevelFailPage()
	{
		gamePlay_Popups [5].transform.localScale = Vector3.one;
		ShowLFAnimation ();
	}

	/// <summary>
	/// Places the intro camera 5 units above the current car and turns it to -720 degrees of y over
	/// 25 seconds, looping linearly. It does nothing when VehicleManager._instance is missing.
	/// </summary>
	public void CameraAnimation()
	{
		if(VehicleManager._instance) {

			myGamePlayCameraObj.transform.position = new Vector3 (VehicleManager._instance.currentCar.transform.position.x, VehicleManager._instance.currentCar.transform.position.y + 5, VehicleManager._instance.currentCar.transform.position.z);
			iTween.RotateTo (myGamePlayCameraObj, iTween.Hash ("y", -720, "time", 25, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
		}
	}
	#endregion
	#region Levels UI
	public void Levels_LeftArrowClick()
	{
		// Acts only when the label still matches CurrentLevel and the level is above 1. After the
		// change, the level is rebuilt, the lock is rechecked, and the car and camera are moved.
		// Levels 16 and up show the under-construction text.
		if (levelsNoText.text == "PARKING " + StaticVariableClass.CurrentLevel && StaticVariableClass.CurrentLevel > 1) {

			StaticVariableClass.CurrentLevel -= 1;
			levelsNoText.text = "PARKING " + StaticVariableClass.CurrentLevel;

			//show current level
			OnCurrentLevel();
			CheckLevelsLock ();

			VehicleManager._instance.CarPosBasedOnLevel ();
			CameraAnimation ();

			if (StaticVariableClass.CurrentLevel >= 16)
				underConstructionText.gameObject.transform.localScale = Vector3.one;
			else
				underConstructionText.gameObject.transform.localScale = Vector3.zero;
		}
	}

	public void Levels_RightArrowClick()
	{
		// Same steps as the left arrow, bounded above by TotalLevelsInGame.
		if (levelsNoText.text == "PARKING " + StaticVariableClass.CurrentLevel && StaticVariableClass.CurrentLevel < StaticVariableClass.TotalLevelsInGame) {
			
			StaticVariableClass.CurrentLevel += 1;
			levelsNoText.text = "PARKING " + StaticVariableClass.CurrentLevel;

			//show current level
			OnCurrentLevel();
			CheckLevelsLock ();

			VehicleManager._instance.CarPosBasedOnLevel ();
			CameraAnimation ();

			if (StaticVariableClass.CurrentLevel >= 16)
				underConstructionText.gameObject.transform.localScale = Vector3.one;
			else
				underConstructionText.gameObject.transform.localScale = Vector3.zero;
		}
	}
		
	public void Levels_PlayButtonClick()
	{
		// Start button OFF
		for (int i = 0; i < LevelsNo_Btns.Length; i++) {
			LevelsNo_Btns [i].transform.localScale = Vector3.zero;
		}
		StartClick ();
	}

	/// <summary>
	/// Destroys the previous level instance so only one exists. The prefab at index CurrentLevel -
	/// 1 is placed at its own position with no rotation.
	/// </summary>
	public void OnCurrentLevel()
	{
		if (GameManager._instance.currentLevel) {
			Destroy (GameManager._instance.currentLevel);
		}
		//generating current level
		GameManager._instance.currentLevel = Instantiate (GameManager._instance.AllLevels[StaticVariableClass.CurrentLevel - 1], 
			GameManager._instance.AllLevels[StaticVariableClass.CurrentLevel - 1].transform.position, Quaternion.identity);
	}

	public void CheckLevelsLock()
	{
		// Example: with LevelsCompleted at 2, levels 1 to 3 are playable, and level 4 (4 - 1 = 3 >
		// 2) is locked.
		if (StaticVariableClass.CurrentLevel - 1 > PlayerPrefs.GetInt ("LevelsCompleted")) {
			LevelsNo_Btns [3].GetComponent<Button> ().interactable = false;
			LevelsNo_Btns [4].transform.localScale = Vector3.one;

		} else {
			LevelsNo_Btns [3].GetComponent<Button> ().interactable = true;
			LevelsNo_Btns [4].transform.localScale = Vector3.zero;
		}
	}
	#endregion
	#endregion

	#region Car Options
	public void changeVehicle_Button_Click()
	{
		// Scene changes here work by naming the target in SceneNameToLoad and then activating
		// popup 3.
		StaticVariableClass.SceneNameToLoad = "Upgrade";
		gamePlay_Popups [3].SetActive (true);
	}
	#endregion

	#region GamePlay
	public void ResumeGame()
	{
		gamePlay_Popups [4].transform.localScale = Vector3.zero;
		reviveSound.Stop ();
		gamePlaySound.Play ();

		// Puts the gear slider at 1 and clears the hit count, so parking is judged afresh after
		// the revive.
		gamePlay_Btns [2].GetComponent<Slider> ().value = 1f;
		checkParking.hitCount = 0;

		// GamePlayUION reloads the level's full time; the block below replaces it with a short
		// revive time only after a timeout.
		GamePlayUION ();

		if (timeCompleted) {
			timeCompleted = false;
			parkStarted = true;
			// A revive gives 15 seconds, split into minutes and seconds as GamePlayUION splits a
			// level's time.
			minutes = Mathf.FloorToInt (15f / 60);
			seconds = Mathf.RoundToInt (15f % 60);
		}

		// Runs OnParkImages once per entry in parkImages.
		for (int i = 0; i < GameManager._instance.parkImages.Length; i++) {
			ParkMode._instance.OnParkImages ();
		}
	}

	public void GamePlayTimer()
	{
		// The text is drawn before the decrement, so the shown value lags one frame.
		timerText.text = minutes.ToString ("00") + ":" + seconds.ToString ("00");

		// Borrows a minute when seconds reach zero. Example: at 1:00 the values become 0 minutes
		// and 60 seconds, then count down to 0:00.
		if (seconds <= 0 && minutes > 0)
		{
			minutes -= 1;
			seconds = 60;
		}
		if (seconds >= 0)
		{
			seconds -= Time.deltaTime;
		}
		// Fires once per timeout. The first goes to the revive offer, a later one to the fail
		// page, and both stop the timer.
		if (minutes <= 0 && seconds <= 0 && !timeCompleted)
		{
			timeCompleted = true;

			if (!showedReviveAlready) {
				ShowPreLevelFailPage ();

			} else {
				ShowLevelFailPage ();
			}
			parkStarted = false;
		}
	}
	#endregion

	#region LevelComplete
	public void ShowLCAnimation()
	{
		gamePlaySound.Stop ();

		// Example: a 135-second level finished with 1:05 left gives 135 - 65 = 70 seconds, shown
		// as 01:10.
		float timeTaken = currentLevelTime - (minutes * 60 + seconds);
		LC_UI [16].GetComponent<Text> ().text = Mathf.FloorToInt (timeTaken / 60).ToString ("00") + ":" + Mathf.RoundToInt (timeTaken % 60).ToString ("00");

		// Brackets are keyed on whole minutes taken. Example: 70 seconds gives 1, so the reward
		// falls in the 600 to 800 bracket with 800 excluded. At 4 minutes or more no branch
		// matches and lcCash keeps its previous value, which starts at 0.
		if (Mathf.FloorToInt (timeTaken / 60) <= 0) {
			lcCash = UnityEngine.Random.Range (800, 1000);
		}else if (Mathf.FloorToInt (timeTaken / 60) <= 1) {
			lcCash = UnityEngine.Random.Range (600, 800);
		}else if (Mathf.FloorToInt (timeTaken / 60) <= 2) {
			lcCash = UnityEngine.Random.Range (400, 600);
		}else if (Mathf.FloorToInt (timeTaken / 60) <= 3) {
			lcCash = UnityEngine.Random.Range (200, 400);
		}

		// Each collected coin adds 10. Example: lcCash 700 plus 5 coins shows and pays 750.
		LC_UI [17].GetComponent<Text> ().text = "" + (lcCash + (StaticVariableClass.CurrentLevelCoinsCollected * 10));

		StaticVariableClass.AddCash (lcCash + (StaticVariableClass.CurrentLevelCoinsCollected * 10), false);

		LC_UI [18].GetComponent<Text> ().text = "" + StaticVariableClass.CurrentLevelCoinsCollected;

		LC_UI [19].GetComponent<Text> ().text = "" + StaticVariableClass.GetTotalCash ();

		// Timeline: the panel slides in, then the stars appear, and the panel moves up at 0.8 s.
		// Items 4 to 8 pop in from 0.8 to 1.2 s, items 9 to 12 rise from 1.3 to 1.45 s, and items
		// 13 to 15 slide in at 1.5 s.
		iTween.MoveFrom (LC_UI [0], iTween.Hash ("x", -1280, "time", 0.3f, "easetype", iTween.EaseType.linear));

		StartCoroutine (AnimateStars ());

		iTween.MoveTo (LC_UI [0], iTween.Hash ("y", 240, "time", 0.3f, "delay", 0.8f, "easetype", iTween.EaseType.linear, "islocal", true));

		iTween.ScaleFrom (LC_UI [4], iTween.Hash ("x", 0, "y", 0, "z", 0, "time", 0.2f, "delay", 0.8f, "easetype", iTween.EaseType.linear));
		iTween.ScaleFrom (LC_UI [5], iTween.Hash ("x", 0, "y", 0, "z", 0, "time", 0.2f, "delay", 0.9f, "easetype", iTween.EaseType.linear));
		iTween.ScaleFrom (LC_UI [6], iTween.Hash ("x", 0, "y", 0, "z", 0, "time", 0.2f, "delay", 1f, "easetype", iTween.EaseType.linear));
		iTween.ScaleFrom (LC_UI [7], iTween.Hash ("x", 0, "y", 0, "z", 0, "time", 0.2f, "delay", 1.1f, "easetype", iTween.EaseType.linear));
		iTween.ScaleFrom (LC_UI [8], iTween.Hash ("x", 0, "y", 0, "z", 0, "time", 0.2f, "delay", 1.2f, "easetype", iTween.EaseType.linear));

		iTween.MoveFrom (LC_UI [9], iTween.Hash ("y", -50, "time", 0.2f, "delay", 1.3f, "easetype", iTween.EaseType.easeOutBack));
		iTween.MoveFrom (LC_UI [10], iTween.Hash ("y", -50, "time", 0.2f, "delay", 1.35f, "easetype", iTween.EaseType.easeOutBack));
		iTween.MoveFrom (LC_UI [11], iTween.Hash ("y", -50, "time", 0.2f, "delay", 1.4f, "easetype", iTween.EaseType.easeOutBack));
		iTween.MoveFrom (LC_UI [12], iTween.Hash ("y", -50, "time", 0.2f, "delay", 1.45f, "easetype", iTween.EaseType.easeOutBack));

		iTween.MoveFrom (LC_UI [13], iTween.Hash ("x", -1280, "time", 0.2f, "delay", 1.5f, "easetype", iTween.EaseType.linear));
		iTween.MoveFrom (LC_UI [14], iTween.Hash ("x", 1500, "time", 0.2f, "delay", 1.5f, "easetype", iTween.EaseType.linear));
		iTween.MoveFrom (LC_UI [15], iTween.Hash ("x", 1500, "time", 0.2f, "delay", 1.5f, "easetype", iTween.EaseType.linear));

		Invoke ("ShowRateAndShare", (AdsManager.Instance.levelCompleteAdDelay + 0.3f));
		if(AdsManager.Instance)
			AdsManager.Instance.SetStatusWithDelay (ReachedPage.LevelComplete, AdsManager.Instance.levelCompleteAdDelay + 0.8f, StaticVariableClass.CurrentLevel);

		if (PlayGameServicesHandler.Instance) {
			// Only the base lcCash goes to the leaderboard, not the coin bonus.
			PlayGameServicesHandler.Instance.PushScoreToLeaderBoard (lcCash, null);
			CheckAchievementUnlockInLC ();
		}
	}

	/// <summary>
	/// Turns on stars LC_UI 1 to 3 a quarter second apart, each shrinking from 15 times its size.
	/// </summary>
	IEnumerator AnimateStars()
	{
		for (int i = 1; i < 4; i++) {

			yield return new WaitForSeconds (0.25f);
			LC_UI [i].SetActive (true);
		
			iTween.ScaleFrom (LC_UI [i], iTween.Hash ("scale", Vector3.one * 15f, "time", 0.1f, "easetype", iTween.EaseType.linear));
		}
	}

	public void ShowRateAndShare()
	{
		AdsManager.Instance.ShowRateDialog (StaticVariableClass.CurrentLevel);
		AdsManager.Instance.ShowShareDialog (StaticVariableClass.CurrentLevel);
	}

	/// <summary>
	/// Runs after ShowLevelCompletePage has updated LevelsCompleted, so a completion that makes the
	/// count 1, 3, 5, 10 or 15 triggers the matching call. A replay that leaves the count at one of
	/// these values makes the same call again.
	/// </summary>
	public void CheckAchievementUnlockInLC()
	{
		if (PlayerPrefs.GetInt ("LevelsCompleted") == 1)
			PlayGameServicesHandler.Instance.UnlockAchievement (0);
		else if (PlayerPrefs.GetInt ("LevelsCompleted") == 3)
			PlayGameServicesHandler.Instance.UnlockAchievement (2);
		else if (PlayerPrefs.GetInt ("LevelsCompleted") == 5)
			PlayGameServicesHandler.Instance.UnlockAchievement (4);
		else if (PlayerPrefs.GetInt ("LevelsCompleted") == 10)
			PlayGameServicesHandler.Instance.UnlockAchievement (6);
		else if (PlayerPrefs.GetInt ("LevelsCompleted") == 15)
			PlayGameServicesHandler.Instance.UnlockAchievement (8);
	}

	public void LevelComplete_Home_Click()
	{
		levelCompleteSound.Play ();
		StaticVariableClass.SceneNameToLoad = "Home";
		gamePlay_Popups [3].SetActive (true);
	}

	public void LevelComplete_Next_Click()
	{
		StaticVariableClass.SceneNameToLoad = "GamePlay";
		gamePlay_Popups [3].SetActive (true);
	}

	public void LevelComplete_UnlockAllCars_Click()
	{
		Purchaser.Instance.BuyProductID (1);
	}

	public void LevelComplete_Retry_Click()
	{
		// Sets LCRetryClick as well as the scene name, so the reloaded scene can tell a retry from
		// a next-level load.
		StaticVariableClass.LCRetryClick = true;
		StaticVariableClass.SceneNameToLoad = "GamePlay";
		gamePlay_Popups [3].SetActive (true);
	}

	public void LevelComplete_Share_Click()
	{
		FacebookHandler.Instance.Share ();
	}

	public void LevelComplete_MoreGames_Click()
	{
		AdsManager.Instance.ShowMoreGames ();
	}

	public void LevelComplete_FreeCash_Click()
	{
		AdsManager.Instance.ShowRewardedVideo (RewardType.Coins);
	}

	public void LevelComplete_DoubleReward_Click()
	{
		AdsManager.Instance.ShowRewardedVideo (RewardType.DoubleReward);
	}

	#endregion

	#region LevelFail

	public void ShowLFAnimation()
	{
		gamePlaySound.Stop ();
		levelFailSound.Play ();
		
		iTween.ScaleFrom (LF_UI [0], iTween.Hash ("x", 0, "y", 0, "z", 0, "time", 0.2f, "easetype", iTween.EaseType.linear));
		iTween.ScaleFrom (LF_UI [1], iTween.Hash ("x", 0, "y", 0, "z", 0, "time", 0.2f, "delay", 0.2f, "easetype", iTween.EaseType.linear));
		
		iTween.MoveFrom (LF_UI [2], iTween.Hash ("y", -50, "time", 0.2f, "delay", 0.3f, "easetype", iTween.EaseType.linear));
		iTween.MoveFrom (LF_UI [3], iTween.Hash ("y", -50, "time", 0.2f, "delay", 0.4f, "easetype", iTween.EaseType.linear));
		iTween.MoveFrom (LF_UI [4], iTween.Hash ("y", -50, "time", 0.2f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
		
		iTween.MoveFrom (LF_UI [5], iTween.Hash ("x", -1280, "time", 0.2f, "delay", 0.6f, "easetype", iTween.EaseType.linear));
		iTween.MoveFrom (LF_UI [6], iTween.Hash ("x", 1500, "time", 0.2f, "delay", 0.6f, "easetype", iTween.EaseType.linear));
		iTween.MoveFrom (LF_UI [7], iTween.Hash ("x", 1500, "time", 0.2f, "delay", 0.6f, "easetype", iTween.EaseType.linear));

		LF_UI [8].GetComponent<Text> ().text = "" + StaticVariableClass.GetTotalCash ();
		if(AdsManager.Instance)
			AdsManager.Instance.SetStatusWithDelay (ReachedPage.LevelFail, AdsManager.Instance.levelFailAdDelay, StaticVariableClass.CurrentLevel);
	}

	public void LevelFail_FreeCash_Click()
	{
		AdsManager.Instance.ShowRewardedVideo (RewardType.Coins);
	}

	public void LevelFail_MoreGames_Click()
	{
		AdsManager.Instance.ShowMoreGames ();
	}

	public void LevelFail_Retry_Click()
	{
		StaticVariableClass.SceneNameToLoad = "GamePlay";
		gamePlay_Popups [3].SetActive (true);
	}

	public void LevelFail_UnlockAll_Click()
	{
		Purchaser.Instance.BuyProductID (2);
	}

	public void LevelFail_Home_Click()
	{
		levelFailSound.Stop ();
		StaticVariableClass.SceneNameToLoad = "Home";
		gamePlay_Popups [3].SetActive (true);
	}

	#endregion

	/// <summary>
	/// Pays the base lcCash again, without the coin bonus. Example: 700 base with 5 coins pays 750,
	/// then 700 more. Disabling LC_UI[8] stops a second claim from this page.
	/// </summary>
	public void DoubleRewardSuccess()
	{
		StaticVariableClass.AddCash (lcCash, true);
		LC_UI [8].GetComponent<Button> ().interactable = false;
		LC_UI [19].GetComponent<Text> ().text = "" + StaticVariableClass.GetTotalCash ();
	}
}

/*
 * Sets up a parking level. Awake applies the saved sound setting, spawns the level prefab that
 * matches the saved completed-level count, and hides the park images. Start clears static parking
 * flags left over from earlier play, labels the level and reports it to the ads manager. The RCC
 * driving canvas and gear slider stay hidden until ShowGamePlayUI applies the steering mode and
 * reveals them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class GameManager : MonoBehaviour
{

	public RCC_Camera rcc_Camera;
	public Canvas rcc_Canvas;
	public GameObject gearSlider;

	[Header("ALL LEVELS TIMER IN SECONDS")]
	public float[] myTimer;


	public GameObject[] AllLevels;

	[HideInInspector]
	public GameObject  currentLevel;
    public GameObject hoardingGamePlaySet;

	[Header("Park Images")]
	public GameObject[] parkImages;

	public static GameManager _instance;

	public Material[] parkMaterials;
	void Awake()
	{
		// Any value other than "true" pauses all audio.
		if(PlayerPrefs.GetString("Sounds") == "true")
		{
			AudioListener.pause = false;
		}
		else
		{
			AudioListener.pause = true;
		}

		_instance = this;

		if (!PlayerPrefs.HasKey("LevelsCompleted"))
		{
			PlayerPrefs.SetInt("LevelsCompleted", 0);
			StaticVariableClass.CurrentLevel = 1;
			currentLevel = Instantiate(AllLevels[0], AllLevels[0].transform.position,Quaternion.identity);
			PlayerPrefs.SetInt("HighestLevelUnlocked", 1);
			
		}
		else
		{
			for(int i = 0; i < AllLevels.Length; i++)
			{
				// The prefab index equals the completed count. For example, 2 completed spawns
				// AllLevels[2] and makes level 3 current. A count at or above AllLevels.Length
				// spawns nothing.
				if (PlayerPrefs.GetInt("LevelsCompleted") == i)
				{
					Destroy(currentLevel);
					PlayerPrefs.SetInt("HighestLevelUnlocked",PlayerPrefs.GetInt("LevelsCompleted")+1);
					currentLevel = Instantiate(AllLevels[i], AllLevels[i].transform.position, Quaternion.identity);
					StaticVariableClass.CurrentLevel = PlayerPrefs.GetInt("HighestLevelUnlocked");
				}
			}
		}

		for (int i = 0; i < parkImages.Length; i++)
		{
			parkImages[i].SetActive(false);
		}

		StaticVariableClass.CurrentLevelCoinsCollected = 0;
	}

	void Start()
	{
		RCC_Canvas_DontShow();

		if (StaticVariableClass.carParked)
		{
			// Static fields persist across scene loads, so without these resets the new level
			// would start with the previous flags still set.
			StaticVariableClass.carParked = false;
		}

		if (StaticVariableClass.park1Completed)
		{
			StaticVariableClass.park1Completed = false;
		}

		if (checkParking.Hit_F1)
		{
			checkParking.Hit_F1 = false;
		}
		if (checkParking.Hit_F2)
		{
			checkParking.Hit_F2 = false;
		}
		if (checkParking.Hit_B1)
		{
			checkParking.Hit_B1 = false;
		}
		if (checkParking.Hit_B2)
		{
			checkParking.Hit_B2 = false;
		}

		UI_Manager._instance.levelsNoText.text = "PARKING " + StaticVariableClass.CurrentLevel;
		UI_Manager._instance.CheckLevelsLock();

        if(!hoardingGamePlaySet.activeInHierarchy)
        {
            hoardingGamePlaySet.SetActive(true);
        }

        PausePage_UI._instance.ArrowsClick();

        if (AdsManager.Instance) { 
            AdsManager.Instance.SetStatus(ReachedPage.InGame,StaticVariableClass.CurrentLevel);  
        }
	}





	public void CheckSteeringMode()
	{
		if (StaticVariableClass.usingSteering)
		{
			rcc_Camera.RCCSettingsInstance.useSteeringWheelForSteering = true;
		}
		else
		{
			rcc_Camera.RCCSettingsInstance.useSteeringWheelForSteering = false;
		}
		RCC_Canvas_Show();
	}

	public void RCC_Canvas_DontShow()
	{
		// Because of the enabled check, the gear slider is rescaled only when the canvas actually
		// changes state.
		if (rcc_Canvas.enabled)
		{
			rcc_Canvas.enabled = false;
			gearSlider.transform.localScale = Vector3.zero;
		}
	}



	public void RCC_Canvas_Show()
	{
		if (!rcc_Canvas.enabled)
		{
			rcc_Canvas.enabled = true;
			gearSlider.transform.localScale = Vector3.one;
		}
	}

	public void ShowGamePlayUI()
	{
		CheckSteeringMode();
	}


}

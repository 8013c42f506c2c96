/*
 * Holds game-wide state as static fields plus PlayerPrefs key names, and wraps the saved cash
 * balance and car and level unlocks. Cash is read from and written straight back to PlayerPrefs
 * under the TotalCash key, so the helpers share no cached value.
 */
using UnityEngine;

public class StaticVariableClass : MonoBehaviour {

	public const string TotalLevels = "TotalLevels";
	public const string LevelsCompleted = "LevelsCompleted";
	public const string HighestLevelUnlocked = "HighestLevelUnlocked";
	public const string TutorialCompleted = "TutorialCompleted";
	public const string SoundsPlaying = "Sounds";
	public const string AllCarsUnlocked = "AllCarsUnlocked";
	public const string AllLevelsUnlocked = "AllLevelsUnlocked";
	public const string SocialMediaButtonStatus = "SocialMediaButtonStatus";
	public const string CurrentTime = "CurrentTime";
	public const string CurrentDay = "CurrentDay";
	public const string TotalCash = "TotalCash";
	/// <summary>
	/// Used as a prefix: car i's key is this name followed by i, for example CarLockStatus3.
	/// </summary>
	public const string CarLockStatus = "CarLockStatus";
	public const string CarVideoCount = "CarVideoCount";
	public static int TotalLevelsInGame = 25;          //total levels present in the game
	public static int TotalCarsInGame = 11;            //total cars present in the game
	public static int currentLevelsPresentInGame = 15;      //current levels present in the game
	public static int upgradePageVisitCount = 2;         //free upgrade page visit count

	public static bool usingSteering;
	public static bool carParked;
	public static bool park1Completed;
	public static bool LCRetryClick=false;
	public static int CurrentLevel;
	public static int CurrentLevelCoinsCollected;
	public static int CurrentCarIndex;    //car index currently being used in the game
	public static string SceneNameToLoad;

	public static int GetTotalCash()
	{
		// Returns 0 when no balance has been saved yet.
		return PlayerPrefs.GetInt(StaticVariableClass.TotalCash);
	}

	public static void AddCash(int cash, bool showToast = false)
	{
		// Reads and rewrites the stored total, so a negative amount lowers it; the toast appears
		// only for a positive amount with showToast set.
		PlayerPrefs.SetInt(StaticVariableClass.TotalCash,PlayerPrefs.GetInt(StaticVariableClass.TotalCash)+cash);
		if (showToast && cash > 0)
		{
			AdsManager.Instance.ShowToast("Cash "+cash+" Added Successfully");
		}
	}

	public static void DeductCash(int cash)
	{
		// Deducts only when the balance covers it: with 100 saved, 60 leaves 40, while 150 leaves
		// 100 unchanged and tells the caller nothing.
		if (PlayerPrefs.GetInt(StaticVariableClass.TotalCash)>=cash)
		{
			PlayerPrefs.SetInt(StaticVariableClass.TotalCash,PlayerPrefs.GetInt(StaticVariableClass.TotalCash)-cash);
		}
	}

	public static void UnlockAllCars()
	{
		for (int i = 0; i < StaticVariableClass.TotalCarsInGame; i++)
		{
			// Writes 0 to keys CarLockStatus0 through CarLockStatus10 while TotalCarsInGame is 11.
			PlayerPrefs.SetInt(StaticVariableClass.CarLockStatus + i, 0);
		}
	}

	public static void UnlockAllLevels()
	{
		PlayerPrefs.SetInt(StaticVariableClass.LevelsCompleted, 14);
	}
}

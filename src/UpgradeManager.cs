/*
 * Runs the vehicle selection screen. Only one car object in AllVehicles is active at a time, and
 * the arrow handlers change which one that is. After each switch they refresh
 * StaticVariableClass.CurrentCarIndex, then the lock buttons, the arrows and the stat sliders, in
 * that order. Lock state is stored in PlayerPrefs as CarLockStatus plus the car index, where 0
 * means unlocked and 1 means locked, and each car's remaining rewarded-video count is stored as
 * CarVideoCount plus the index. A car unlocks by paying cash, by watching enough videos, or by
 * sharing while the share button is shown, and each of these paths redraws the buttons through
 * CheckLockStatus once the lock key is cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeManager : MonoBehaviour
{
    [Header("All Vehicles")]
    public GameObject[] AllVehicles;

    /// <summary>
    /// Arrows[0] steps left and Arrows[1] steps right, and CheckButtonsInteractable disables
    /// whichever one would step past an end of the list.
    /// </summary>
    public Button[] Arrows;

    /// <summary>
    /// These four buttons are shown and hidden by setting their scale to one or zero, not by
    /// deactivating them, and CheckLockStatus decides which of them are visible.
    /// </summary>
    public GameObject buy_Button;
    public GameObject start_Button;
    public GameObject share_Button;
    public GameObject video_Button;

    public GameObject loadingPage;
    public Text currentCarCost;
    public Text currentCarVideoCount;

    public Text carName;
    public string[] carNameText;

    public Slider speed;
    public Slider acceleration;
    public Slider handle;
    public Slider brake;
    public Text totalCash;
    public Text shopTotalCash;
    public GameObject shopPage;
    public GameObject freeCashPage;
    public GameObject unlockAllCarsBtn;
    public GameObject UpgradePageAllBtns;
    public GameObject[] freeCashButtons;

    /// <summary>
    /// GetCarCost, GetCarVideoCount and carNameText are indexed by car index, so each needs at
    /// least as many entries as AllVehicles.
    /// </summary>
    [Header("All Vehicles Costs")]
    public int[] GetCarCost;
    [Header("All Vehicles Video Counts")]
    public int[] GetCarVideoCount;

    /// <summary>
    /// This is assigned at the very end of Start, so it stays null until that Start has run.
    /// </summary>
    public static UpgradeManager _instance;
    /// <summary>
    /// Holds the car index captured when share is pressed, so that UnlockCarWithDelay can read it
    /// later.
    /// </summary>
    int sharedCarIndex;

    

    private void Awake()
    {
        
        // Sound is on only when the stored string is exactly "true", so any other value pauses all
        // audio.
        if (PlayerPrefs.GetString("Sounds") == "true")
        {
            AudioListener.pause = false;
        }
        else
        {
            AudioListener.pause = true;
        }
    }
    void Start()
    {
        // Seeds the flag so that later reads find "false" instead of a missing key, and hides the
        // unlock-all button once the flag is "true".
        if (!PlayerPrefs.HasKey("AllCarsUnlocked"))
        {
            PlayerPrefs.SetString("AllCarsUnlocked", "false");
        }
        if(PlayerPrefs.GetString("AllCarsUnlocked") == "true")
        {
            unlockAllCarsBtn.SetActive(false);
        }
        
        // Only the first car is left active and the index is reset to it, so every visit to this
        // screen starts at car 0.
        for (int i = 0; i < AllVehicles.Length; i++)
        {
            AllVehicles[i].SetActive(false);
        }

        AllVehicles[0].SetActive(true);

        StaticVariableClass.CurrentCarIndex = 0;


        ShowCarDetails(0);
        CheckButtonsInteractable();

        if (loadingPage.activeInHierarchy)
        {
            loadingPage.SetActive(false);
        }

        // On first launch car 0 starts unlocked (0) and every other car starts locked (1). Keys
        // that already exist are left alone, so earlier unlocks survive restarts.
        for (int i = 0; i < AllVehicles.Length; i++)
        {
            if (!PlayerPrefs.HasKey("CarLockStatus" + i))
            {
                if(i == 0)
                {
                    PlayerPrefs.SetInt("CarLockStatus" + i, 0);
                }
                else
                {
                    PlayerPrefs.SetInt("CarLockStatus" + i, 1);
                }
            }
        }


        // Each car's video counter starts at its GetCarVideoCount entry and is seeded only once.
        for (int i = 0; i < AllVehicles.Length; i++)
        {
            if (!PlayerPrefs.HasKey("CarVideoCount" + i))
            {
                PlayerPrefs.SetInt("CarVideoCount" + i, GetCarVideoCount[i]);
            }
        }

        // This must run after the seeding above, because PlayerPrefs.GetInt returns 0 for a
        // missing key, and 0 would read as unlocked.
        CheckLockStatus();

        totalCash.text = "" + StaticVariableClass.GetTotalCash();


        // On first run the key is created and the button keeps its scene state. After that, a
        // stored "true" disables the button, so each reward can be claimed only once.
        for (int i = 0; i < freeCashButtons.Length; i++)
        {
            if (!PlayerPrefs.HasKey("SocialMediaButtonStatus" + i))
            {
                PlayerPrefs.SetString("SocialMediaButtonStatus" + i, "false");
            }
            else
            {
                if (PlayerPrefs.GetString("SocialMediaButtonStatus" + i) == "true")
                {
                    freeCashButtons[i].GetComponent<Button>().interactable = false;
                }
                else
                {
                    freeCashButtons[i].GetComponent<Button>().interactable = true;
                }
            }

        }

        _instance = this;
    }

    public void Upgrade_Right_Button_Click()
    {
        // Finds the active car and activates the next one. Without the break, the next pass would
        // find the newly activated car and step again, running to the end of the list; on the last
        // car nothing happens.
        for (int i = 0; i < AllVehicles.Length; i++)
        {
            if (AllVehicles[i].activeInHierarchy)
            {
                if (i < AllVehicles.Length - 1)
                {

                    AllVehicles[i].SetActive(false);
                    AllVehicles[i + 1].SetActive(true);
                    // GetCurrentCarIndex has to come first, because the three calls after it all
                    // read StaticVariableClass.CurrentCarIndex.
                    GetCurrentCarIndex();
                    CheckLockStatus();
                    CheckButtonsInteractable();
                    ShowCarDetails(StaticVariableClass.CurrentCarIndex);
                    break;
                }
            }
        }
    }

    public void Upgrade_Left_Button_Click()
    {
        // Here the newly active car has a lower index than the loop position, so the loop never
        // reaches it again; on car 0 nothing changes.
        for (int i = 0; i < AllVehicles.Length; i++)
        {
            if (AllVehicles[i].activeInHierarchy)
            {
                if (i > 0)
                {
                    AllVehicles[i].SetActive(false);
                    AllVehicles[i - 1].SetActive(true);
                    GetCurrentCarIndex();
                    CheckLockStatus();
                    CheckButtonsInteractable();
                    ShowCarDetails(StaticVariableClass.CurrentCarIndex);
                }
            }
        }
    }

    public void CheckButtonsInteractable()
    {
        if (AllVehicles[0].activeInHierarchy)
        {
            Arrows[0].interactable = false;
        }
        else
        {
            Arrows[0].interactable = true;
        }

        // The last car sits at index Length - 1, and with a single car both arrows end up
        // disabled.
        if (AllVehicles[AllVehicles.Length - 1].activeInHierarchy)
        {
            Arrows[1].interactable = false;
        }
        else
        {
            Arrows[1].interactable = true;
        }
    }

    public void Upgrade_Start_Click()
    {
        // This only records the target scene and shows the loading page; no scene is loaded
        // directly here.
        StaticVariableClass.SceneNameToLoad = "GamePlay";
        loadingPage.SetActive(true);
    }

    public void GetCurrentCarIndex()
    {
        // The scan does not stop at the first match, so if several cars were active the highest
        // index would win.
        for (int i = 0; i < AllVehicles.Length; i++)
        {
            if (AllVehicles[i].activeInHierarchy)
            {
                StaticVariableClass.CurrentCarIndex = i;
            }
        }
    }

    public void Upgrade_Buy_Click()
    {
        // Cash is read straight from PlayerPrefs, and cash equal to the cost is enough to buy.
        if (PlayerPrefs.GetInt("TotalCash") >= GetCarCost[StaticVariableClass.CurrentCarIndex])
        {
            StaticVariableClass.DeductCash(GetCarCost[StaticVariableClass.CurrentCarIndex]);

            // CheckLockStatus below applies the same swap again, because the lock key is 0 by the
            // time it runs.
            buy_Button.transform.localScale = Vector3.zero;
            start_Button.transform.localScale = Vector3.one;

            PlayerPrefs.SetInt("CarLockStatus" + StaticVariableClass.CurrentCarIndex, 0);
            CheckLockStatus();
            totalCash.text = "" + StaticVariableClass.GetTotalCash();

            CheckAllCarsUnlocked();

            // Achievements are checked only here, after a purchase, and not after video or share
            // unlocks.
            CheckAchievementUnlockInUpgrade();
        }
        else
        {
            AdsManager.Instance.ShowToast("Not Enough Cash to Unlock the Car");
        }
    }

    public void Upgrade_VideoBtn_Click()
    {
        AdsManager.Instance.ShowRewardedVideo(RewardType.Unlock);
    }

    public void Upgrade_Share_Click()
    {
        FacebookHandler.Instance.Share();
        // Unlocks after a fixed 0.8 s whether or not the share finished, the car shown at the click.
        sharedCarIndex = StaticVariableClass.CurrentCarIndex;
        Invoke("UnlockCarWithDelay", 0.8f);
    }

    public void UnlockCarWithDelay()
    {
        // CheckLockStatus then redraws the buttons for whichever car is shown now, which may no
        // longer be the shared one.
        PlayerPrefs.SetInt("CarLockStatus" + sharedCarIndex, 0);
        CheckLockStatus();
    }

    public void Upgrade_UnlockAllCars_Click()
    {
        Purchaser.Instance.BuyProductID(1);
    }

    public void CheckLockStatus()
    {
        // Everything is hidden first, and then exactly one set is shown: start for an unlocked
        // car, only share for locked car 1, and buy plus video for any other locked car.
        start_Button.transform.localScale = Vector3.zero;
        buy_Button.transform.localScale = Vector3.zero;
        share_Button.transform.localScale = Vector3.zero;
        video_Button.transform.localScale = Vector3.zero;

        if (PlayerPrefs.GetInt("CarLockStatus" + StaticVariableClass.CurrentCarIndex) == 0)
        {
            start_Button.transform.localScale = Vector3.one;
            buy_Button.transform.localScale = Vector3.zero;
            share_Button.transform.localScale = Vector3.zero;
            video_Button.transform.localScale = Vector3.zero;
        }
        else
        {
            if(StaticVariableClass.CurrentCarIndex == 1)
            {
                share_Button.transform.localScale = Vector3.one;
                start_Button.transform.localScale = Vector3.zero;
                buy_Button.transform.localScale = Vector3.zero;
            }
            else
            {
                buy_Button.transform.localScale = Vector3.one;
                video_Button.transform.localScale = Vector3.one;
                start_Button.transform.localScale = Vector3.zero;
                share_Button.transform.localScale = Vector3.zero;
                // The cost and video labels are refreshed only in this branch, so they keep their
                // old text while hidden.
                currentCarCost.text = GetCarCost[StaticVariableClass.CurrentCarIndex].ToString();

                currentCarVideoCount.text = PlayerPrefs.GetInt("CarVideoCount" + StaticVariableClass.CurrentCarIndex).ToString();
            }
        }
    }

    public void VideoSuccess()
    {
        // Counts down the current car's videos. For example, a count of 2 needs two successes, and
        // the second one reaches 0 and unlocks the car; a count seeded at 0 or below unlocks on
        // the first success.
        PlayerPrefs.SetInt("CarVideoCount" + StaticVariableClass.CurrentCarIndex, PlayerPrefs.GetInt("CarVideoCount" + StaticVariableClass.CurrentCarIndex) - 1);

        currentCarVideoCount.text = PlayerPrefs.GetInt("CarVideoCount" + StaticVariableClass.CurrentCarIndex).ToString();

        if (PlayerPrefs.GetInt("CarVideoCount" + StaticVariableClass.CurrentCarIndex) <= 0)
        {
            PlayerPrefs.SetInt("CarLockStatus" + StaticVariableClass.CurrentCarIndex, 0);
            CheckLockStatus();
        }
        // This runs even when nothing was unlocked, but it acts only once every car is unlocked.
        CheckAllCarsUnlocked();
    }

    public void ShowCarDetails(int currentCarNum)
    {
        carName.text = carNameText[currentCarNum];

        // Car 0 uses fixed offsets and the other cars scale linearly. Car 0 gives speed 0.05,
        // acceleration 0.08, handling 0.1 and brake 0.12, while car 3 gives 0.18, 0.3, 0.39 and
        // 0.45.
        if (currentCarNum == 0)
        {
            speed.value = currentCarNum + 0.05f;
            acceleration.value = currentCarNum + 0.08f;
            handle.value = currentCarNum + 0.1f;
            brake.value = currentCarNum + 0.12f;
        }
        else
        {
            speed.value = currentCarNum * 0.06f;
            acceleration.value = currentCarNum * 0.1f;
            handle.value = currentCarNum * 0.13f;
            brake.value = currentCarNum * 0.15f;
        }
    }

    public void UpgradeShopClick()
    {
        shopTotalCash.text = "" + StaticVariableClass.GetTotalCash();
        // The shop is shown by scale, and its costs are refreshed before its animation plays.
        shopPage.transform.localScale = Vector3.one;
        ShopPage._instance.GetCosts();
        ShopPage._instance.ShopAnim();
    }

    public void Upgrade_Home_Click()
    {
        StaticVariableClass.SceneNameToLoad = "Home";
        loadingPage.SetActive(true);
    }

    public void UpdateAllCashTexts()
    {
        totalCash.text = "" + StaticVariableClass.GetTotalCash();
        shopTotalCash.text = "" + StaticVariableClass.GetTotalCash();
    }

    public void CheckAllCarsUnlocked()
    {
        // Counts the cars whose lock key is 0. Only when that count equals AllVehicles.Length does
        // it store the flag, hide the unlock-all button and send achievement 9.
        int unlockedCount = 0;
        for(int i =0;i < AllVehicles.Length; i++)
        {
            if(PlayerPrefs.GetInt("CarLockStatus" + i) == 0) //0 Means Unlocked
            {
                unlockedCount++;
                
            }
        }

        print(unlockedCount);

        if(unlockedCount == AllVehicles.Length)
        {
            PlayerPrefs.SetString("AllCarsUnlocked", "true");
            unlockAllCarsBtn.SetActive(false);

            // The achievement is skipped when no services handler instance exists.
            if (PlayGameServicesHandler.Instance)
            {
                PlayGameServicesHandler.Instance.UnlockAchievement(9);
            }
        }
    }

    public void Upgrade_FreeCashClick()
    {
        // The free-cash page and the page's buttons swap visibility by scale, and the close
        // handler reverses the swap.
        UpgradePageAllBtns.transform.localScale = Vector3.zero;
        freeCashPage.transform.localScale = Vector3.one;
    }

    public void Upgrade_FreeCash_Close_Click()
    {
        UpgradePageAllBtns.transform.localScale = Vector3.one;
        freeCashPage.transform.localScale = Vector3.zero;
    }

    public void Upgrade_FreeCash_Buttons_Click(int buttonNum)
    {
        // Each case opens one social page, adds 500 cash, refreshes both cash labels, and disables
        // and records its button so that Start keeps it disabled later. Any other number does
        // nothing.
        switch(buttonNum)
        {
            case 0:
                Application.OpenURL("https://www.facebook.com/samplestudio");
                StaticVariableClass.AddCash(500, false);
                UpdateAllCashTexts();
                freeCashButtons[0].GetComponent<Button>().interactable = false;
                PlayerPrefs.SetString("SocialMediaButtonStatus" + 0, "true");
                break;
            case 1:
                Application.OpenURL("https://www.instagram.com/samplestudio/");
                StaticVariableClass.AddCash(500, false);
                UpdateAllCashTexts();
                freeCashButtons[1].GetComponent<Button>().interactable = false;
                PlayerPrefs.SetString("SocialMediaButtonStatus" + 1, "true");
                break;
            case 2:
                Application.OpenURL("https://twitter.com/samplestudio");
                StaticVariableClass.AddCash(500, false);
                UpdateAllCashTexts();
                freeCashButtons[2].GetComponent<Button>().interactable = false;
                PlayerPrefs.SetString("SocialMediaButtonStatus" + 2, "true");
                break;
            case 3:
                Application.OpenURL("https://www.youtube.com/samplestudio");
                StaticVariableClass.AddCash(500, false);
                UpdateAllCashTexts();
                freeCashButtons[3].GetComponent<Button>().interactable = false;
                PlayerPrefs.SetString("SocialMediaButtonStatus" + 3, "true");
                break;
        }
    }

    /// <summary>
    /// This runs on every purchase, so achievement ids for cars unlocked earlier are sent again
    /// each time.
    /// </summary>
    public void CheckAchievementUnlockInUpgrade()
    {
        // Each unlocked car among cars 1 to 4 sends its achievement.
        if (PlayerPrefs.GetInt("CarLockStatus" + 1) == 0)
        {
            PlayGameServicesHandler.Instance.UnlockAchievement(1);
        }
        if (PlayerPrefs.GetInt("CarLockStatus" + 2) == 0)
        {
            PlayGameServicesHandler.Instance.UnlockAchievement(3);
        }
        if (PlayerPrefs.GetInt("CarLockStatus" + 3) == 0)
        {
            PlayGameServicesHandler.Instance.UnlockAchievement(5);
        }
        if (PlayerPrefs.GetInt("CarLockStatus" + 4) == 0)
        {
            PlayGameServicesHandler.Instance.UnlockAchievement(7);
        }
    }
}

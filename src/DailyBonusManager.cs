/*
 * Runs a daily reward popup. On load it compares the saved last-open time with now, and once a
 * full day has passed it shows the popup, hides the menu buttons, advances a saved day counter and
 * saves the current time. Half a second later it reveals the one claim button for that day.
 * Clicking that button pays cash, hides the popup and restores the menu. Its state is kept in
 * PlayerPrefs under CurrentTime and CurrentDay.
 */
using UnityEngine;
using System;

public class DailyBonusManager : MonoBehaviour
{
    public GameObject[] claimButtons = new GameObject[6];
    
    DateTime presentTime;

    DateTime lastTime;

    public int day;

    TimeSpan difference;

    public GameObject dailyBonusPopup;

    public static DailyBonusManager _instance;

    public bool dailyBonusON = false;

    private void Awake()
    {
        _instance = this;
        presentTime = System.DateTime.Now;

        // If no time has been saved yet, nothing opens here, because CurrentTime is written only
        // by OpenDailyBonus.
        if (PlayerPrefs.HasKey("CurrentTime"))
        {
            // The timestamp was stored with DateTime.ToString, so parsing it back depends on the
            // same culture format.
            lastTime = Convert.ToDateTime(PlayerPrefs.GetString("CurrentTime"));

            difference = presentTime.Subtract(lastTime);

            // Days counts whole days. For example, a gap of 1 day 3 hours qualifies, while a gap
            // of 23 hours does not.
            if (difference.Hours >= 24 || difference.Days >= 1)
            {


                OpenDailyBonus();
            }
        }

    }

    public void OpenDailyBonus()
    {
        // The popup is shown and hidden by scaling it between one and zero rather than by
        // activating it.
        dailyBonusPopup.transform.localScale = Vector3.one;
        if (MenuManager._instance)
        {
            for (int i = 0; i < MenuManager._instance.MenuUIButtons.Length; i++)
            {
                MenuManager._instance.MenuUIButtons[i].SetActive(false);
            }
        }
        dailyBonusON = true;

        if (PlayerPrefs.HasKey("CurrentDay"))
        {
            // Each opening adds one to the saved streak, and the first opening starts it at 1.
            day = PlayerPrefs.GetInt("CurrentDay")+1;

            PlayerPrefs.SetInt("CurrentDay", day);
        }
        else
        {
            day = 1;

            PlayerPrefs.SetInt("CurrentDay", day);
        }

        PlayerPrefs.SetString("CurrentTime", System.DateTime.Now.ToString());

        Invoke("ClaimButtonHandler", 0.5f);
    }

    public void ClaimButtonHandler()
    {
        // Days past six are clamped. For example, a stored day of 9 still reveals the sixth
        // button, claimButtons[5].
        if (day >= 6)
        {
            day = 6;
        }
        switch (day)
        {
            case 1:
                claimButtons[0].SetActive(true);

                break;
            case 2:
                claimButtons[1].SetActive(true);

                break;
            case 3:
                claimButtons[2].SetActive(true);

                break;
            case 4:
                claimButtons[3].SetActive(true);

                break;
            case 5:
                claimButtons[4].SetActive(true);

                break;
            case 6:
                claimButtons[5].SetActive(true);

                break;
        }
    }


    public void DailyBonus_Claim_Click(int buttonNum)
    {
        // A buttonNum from 0 to 5 pays 500 times (buttonNum + 1), so 2 pays 1500. Any other number
        // does nothing and leaves the popup open.
        switch (buttonNum)
        {
            case 0:
                StaticVariableClass.AddCash(500,true);
                dailyBonusPopup.transform.localScale = Vector3.zero;
                OnMenuUI();   
                break;
            case 1:
                StaticVariableClass.AddCash(1000, true);
                dailyBonusPopup.transform.localScale = Vector3.zero;
                OnMenuUI();
                break;
            case 2:
                StaticVariableClass.AddCash(1500, true); 
                dailyBonusPopup.transform.localScale = Vector3.zero;
                OnMenuUI();
                break;
            case 3:
                StaticVariableClass.AddCash(2000, true); 
                dailyBonusPopup.transform.localScale = Vector3.zero;
                OnMenuUI();
                break;
            case 4:
                StaticVariableClass.AddCash(2500, true); 
                dailyBonusPopup.transform.localScale = Vector3.zero;
                OnMenuUI();
                break;
            case 5:

                StaticVariableClass.AddCash(3000, true);
            
                dailyBonusPopup.transform.localScale = Vector3.zero;
                OnMenuUI();
                break;
        }
    }

    public void OnMenuUI()
    {
        // If there is no MenuManager in the scene, the menu is left untouched.
        if (MenuManager._instance)
        {
            for (int i = 0; i < MenuManager._instance.MenuUIButtons.Length; i++)
            {
                MenuManager._instance.MenuUIButtons[i].SetActive(true);
            }
			MenuManager._instance.UpdateAllCashText();
        }
    }


}

/*
 * Handles the pause page: switching between steering and arrow controls, resuming, and leaving to
 * retry or go home. Resume restores gameplay UI through GameManager and UI_Manager before setting
 * timeScale back to 1. Retry and home unpause, store the target scene name and show
 * gamePlay_Popups[3].
 */
using UnityEngine;
using UnityEngine.UI;

public class PausePage_UI : MonoBehaviour
{
    public Text controlsText;
    public GameObject PausePage;
    public GameObject[] controlsUI;
    public static PausePage_UI _instance;

    void Start() {
        _instance = this;
    }

    /// <summary>
    /// If the label says "ARROWS", this switches to steering: usingSteering is set and
    /// controlsUI[0] is shown. Any other label switches back to arrows and shows controlsUI[1].
    /// </summary>
    public void ArrowsClick() {
        if (controlsText.text == "ARROWS")
        {
            controlsText.text = "STEERING";
            StaticVariableClass.usingSteering = true;
            controlsUI[0].transform.localScale = Vector3.one;
            controlsUI[1].transform.localScale = Vector3.zero;
        }
        else
        {
            controlsText.text = "ARROWS";
            StaticVariableClass.usingSteering = false;
            controlsUI[0].transform.localScale = Vector3.zero;
            controlsUI[1].transform.localScale = Vector3.one;
        }
    }

    public void CloseBtnClick()
    {
        GameManager._instance.CheckSteeringMode();
        GameManager._instance.RCC_Canvas_Show();
        UI_Manager._instance.GamePlayUION();
        // ParkMode registers itself only in scenes that contain one, so park images are restored
        // only when it exists.
        if (ParkMode._instance)
        {
            ParkMode._instance.OnParkImages();
        }
        PausePage.transform.localScale = Vector3.zero;
        Time.timeScale = 1;
    }

    public void Pause_Retry_Click() {
        if (Time.timeScale == 0) {
            Time.timeScale = 1;
        }
        StaticVariableClass.SceneNameToLoad = "GamePlay";
        UI_Manager._instance.gamePlay_Popups[3].SetActive(true);
    }

    public void Pause_Home_Click() {
        if (Time.timeScale == 0) {
            Time.timeScale = 1;
        }
        StaticVariableClass.SceneNameToLoad = "Home";
        UI_Manager._instance.gamePlay_Popups[3].SetActive(true);
    }
}

/*
 * Runs the car-entry sequence. It swings the current car's door (the car's transform child at
 * index 1) open and shut with iTween, moves the car-entering character down into its seat, plays
 * the door sounds, and after the door closes starts the engine and switches to the gameplay UI.
 * The car and character are taken from the VehicleManager and CharacterManager singletons, so both
 * must be set before any of these methods runs.
 */
using UnityEngine;

public class CharaterEnteringAnimationsManager : MonoBehaviour
{

    public AudioSource openDoorSound, closeDoorSound;


    public void OpenDoor()
    {
        // The door turns to the car's local yaw plus 35 degrees, moving linearly over 0.2 s.
        iTween.RotateTo(VehicleManager._instance.currentCar.transform.GetChild(1).gameObject, iTween.Hash("y", VehicleManager._instance.currentCar.transform.localEulerAngles.y + 35, "time", 0.2, "easetype", iTween.EaseType.linear));

        // Only car index 6 has its character lowered, 0.7 s after the door starts opening.
        if(StaticVariableClass.CurrentCarIndex == 6)
        {
            Invoke("CharacterPosDown", 0.7f);
        }

        openDoorSound.Play();
    }

    public void CloseDoor()
    {
        // Rotating back to the car's own yaw closes the door. The close sound waits for the tween
        // to finish, through oncomplete sent to this GameObject.
        iTween.RotateTo(VehicleManager._instance.currentCar.transform.GetChild(1).gameObject, iTween.Hash("y", VehicleManager._instance.currentCar.transform.localEulerAngles.y, "time", 0.2, "easetype", iTween.EaseType.linear,"oncomplete", "PlayingCloseDoorSound","oncompletetarget",gameObject));
        CharacterManager._instance.CharacterEnteringCar.transform.position = new Vector3(CharacterManager._instance.CharacterEnteringCar.transform.position.x, CharacterManager._instance.CharacterEnteringCar.transform.position.y - 0.5f, CharacterManager._instance.CharacterEnteringCar.transform.position.z);
        // The engine starts 0.3 s after the door begins closing. The string must match
        // StartCarEngine's name exactly.
        Invoke("StartCarEngine", 0.3f);
    }

    public void StartEngine()
    {
        GameManager._instance.ShowGamePlayUI();
        CharacterManager._instance.CharacterEnteringCar.SetActive(false);
        UI_Manager._instance.GamePlayUION();
        ParkMode._instance.OnParkImages();
    }

    public void CharacterPosDown()
    {
        CharacterManager._instance.CharacterEnteringCar.transform.position = new Vector3(CharacterManager._instance.CharacterEnteringCar.transform.position.x+0.2f, CharacterManager._instance.CharacterEnteringCar.transform.position.y - 0.6f, CharacterManager._instance.CharacterEnteringCar.transform.position.z);
    }

    public void StartCarEngine()
    {
        VehicleManager._instance.currentCar.GetComponent<RCC_CarControllerV3>().StartEngine();
    }

    public void PlayingCloseDoorSound()
    {
        closeDoorSound.Play();
    }
}

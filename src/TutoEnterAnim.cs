/*
 * Animates the menu car's door during the tutorial intro. OpenDoor swings the car's second child
 * to 35 degrees past the car's yaw and plays a sound. CloseDoor swings it back, lowers the
 * character by 0.5 and plays the close sound once the tween ends.
 */
using UnityEngine;

public class TutoEnterAnim : MonoBehaviour {

	public AudioSource openDoorSound;
	public AudioSource closeDoorSound;

	public void OpenDoor()
    {
		iTween.RotateTo(MenuManager._instance.Car.transform.GetChild(1).gameObject, iTween.Hash("y", 
		MenuManager._instance.Car.transform.localEulerAngles.y+35f, "time", 0.2, "easetype", iTween.EaseType.linear));
		
		openDoorSound.Play();
	}

	public void CloseDoor()
	{
		iTween.RotateTo(MenuManager._instance.Car.transform.GetChild(1).gameObject, iTween.Hash("y", 
		MenuManager._instance.Car.transform.localEulerAngles.y, "time", 0.2, "easetype", iTween.EaseType.linear,"oncomplete","PlayingCloseDoorSound","oncompletetarget",gameObject));
		MenuManager._instance.animCharacter.transform.position = new Vector3(MenuManager._instance.animCharacter.transform.position.x,MenuManager._instance.animCharacter.transform.position.y-0.5f,
		MenuManager._instance.animCharacter.transform.position.z);
	}

	public void StartTutorial()
	{
		MenuManager._instance.ShowTutoAnim();
	}

	/// <summary>
	/// Invoked by name through the iTween oncomplete callback set in CloseDoor, so renaming it
	/// breaks that link.
	/// </summary>
	public void PlayingCloseDoorSound()
	{
		closeDoorSound.Play();
	}
}

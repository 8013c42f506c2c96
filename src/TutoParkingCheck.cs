/*
 * Tracks whether the tutorial car sits in its bay by flagging each of four marker triggers it
 * touches. When all four are inside, it switches the bay view to material 0, sets the static
 * parked flag and shows the parking arrow. When any one leaves, it reverts to material 1 and hides
 * the arrow.
 */
using UnityEngine;

public class TutoParkingCheck : MonoBehaviour {

    private bool Hit_F1;
    private bool Hit_F2;
    private bool Hit_B1;
    private bool Hit_B2;
	public GameObject parkView;
	public Material[] parkMaterials;

	public static bool tutoLevelCarParked;

	public void OnTriggerEnter (Collider other) {
        if (other.gameObject.name == "Park_F1")
        {
            Hit_F1 = true;
        }
        if (other.gameObject.name == "Park_F2")
        {
            Hit_F2 = true;
        }
        if (other.gameObject.name == "Park_B1")
        {
            Hit_B1 = true;
        }
        if (other.gameObject.name == "Park_B2")
        {
            Hit_B2 = true;
        }

        if (Hit_F1 && Hit_F2 && Hit_B1 && Hit_B2)
		{
			parkView.GetComponent<Renderer>().material = parkMaterials [0];
			tutoLevelCarParked = true;
			MenuManager._instance.parkingArrow.SetActive(true);
		}
	}

	public void OnTriggerExit(Collider other)
	{
		if (other.gameObject.name == "Park_F1")
        {
            Hit_F1 = false;
        }
        if (other.gameObject.name == "Park_F2")
        {
            Hit_F2 = false;
        }
        if (other.gameObject.name == "Park_B1")
        {
            Hit_B1 = false;
        }
        if (other.gameObject.name == "Park_B2")
        {
            Hit_B2 = false;
        }

        // Runs on every exit, including colliders that are not markers, so any exit while a flag
        // is false reapplies the unparked state.
        if (!Hit_F1 || !Hit_F2 || !Hit_B1 || !Hit_B2)
		{
			parkView.GetComponent<Renderer>().material = parkMaterials [1];
			tutoLevelCarParked = false;
			MenuManager._instance.parkingArrow.SetActive(false);
		}
	}
}

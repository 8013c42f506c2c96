/*
 * During reverse parking, copies the slot's front markers seen by this object's own trigger into
 * checkParking's shared flags and rechecks the parked state on every stay call. Leaving a marker
 * clears its flag without redrawing the slot.
 */
using UnityEngine;

public class checkReverseParking : MonoBehaviour
{
    public bool isreverslyParked;

    public static checkReverseParking _instance;
    // Start is called before the first frame update
    void Start()
    {
       
        _instance = this;
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.name == "Park_F1")
        {
            checkParking.Hit_F1 = true;
        }
        if (other.gameObject.name == "Park_F2")
        {
            checkParking.Hit_F2 = true;
        }

        checkParking.CheckParkedCorrectly();
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "Park_F1")
        {
            checkParking.Hit_F1 = false;
        }
        if (other.gameObject.name == "Park_F2")
        {
            checkParking.Hit_F2 = false;
        }
    }

}

/*
 * Per-level parking setup: flags for reverse and double parking, and the second slot's position
 * and rotation. Awake hides the empty slot if one is assigned, and Start registers the component
 * as _instance for other components to use.
 */
using UnityEngine;

public class ParkMode : MonoBehaviour
{
    public bool isReverseParking;
    public bool isDoubleParking;
    [Header("Input All The Following Details if it a Double Parking Level")]
    [Header("Parking Slot")]
    public GameObject parkingSlot;
    [Header("2nd Parking Slot Position")]
    public Vector3 parking2ndPos;
    [Header("2nd Parking Slot Rotation")]
    public Quaternion parking2ndRotaion;
    public GameObject emptyParkingSlot;
    public GameObject parkingSlottoRemoveFor2ndParking;

    public static ParkMode _instance;

    void Awake()
    {
        if (emptyParkingSlot)
        {
            emptyParkingSlot.SetActive(false);
        }
    }

    private void Start()
    {
        _instance = this;
    }

    /// <summary>
    /// Double-parking levels switch on every GameManager park image; all other levels switch on
    /// only the first.
    /// </summary>
    public void OnParkImages()
    {
        if (isDoubleParking)
        {
            for (int i = 0; i < GameManager._instance.parkImages.Length; i++)
            {
                GameManager._instance.parkImages[i].SetActive(true);
            }
        }
        else
        {
            GameManager._instance.parkImages[0].SetActive(true);
        }
    }
}

/*
 * Spawns the car chosen on the selection screen at the current level's spawn position and
 * rotation. It then moves the character to the car's first child and copies the car's rotation
 * onto the character. CarPosBasedOnLevel repeats the same placement on the existing car without
 * spawning a new one.
 */
using UnityEngine;

public class VehicleManager : MonoBehaviour
{
    public GameObject[] AllVehicles;

    public GameObject currentCar;

    [Header("All Levels Player Car Spawn Positions")]
    public Vector3[] carSpwanPosition;
    [Header("All Levels Player Car Spawn Rotations")]
    public Quaternion[] carSpwanRotation;
    
    public static VehicleManager _instance;
    private void Awake()
    {

        // Levels are numbered from 1, so level 1 uses spawn entry 0. CharacterManager._instance
        // must already be set when this Awake runs.
        currentCar = Instantiate(AllVehicles[StaticVariableClass.CurrentCarIndex], carSpwanPosition[StaticVariableClass.CurrentLevel - 1],carSpwanRotation[StaticVariableClass.CurrentLevel-1]);
        CharacterManager._instance.Character.transform.position = new Vector3(currentCar.transform.GetChild(0).transform.position.x, currentCar.transform.GetChild(0).transform.position.y, currentCar.transform.GetChild(0).transform.position.z);
        CharacterManager._instance.Character.transform.localEulerAngles = new Vector3(currentCar.transform.localEulerAngles.x, currentCar.transform.localEulerAngles.y, currentCar.transform.localEulerAngles.z);

        _instance = this;
    }

    public void CarPosBasedOnLevel()
    {
        // Reads the same per-level arrays as Awake, so CurrentLevel must stay within their length.
        currentCar.transform.position = carSpwanPosition[StaticVariableClass.CurrentLevel-1];
        currentCar.transform.rotation = carSpwanRotation
            [StaticVariableClass.CurrentLevel - 1];
        CharacterManager._instance.Character.transform.position = new Vector3(currentCar.transform.GetChild(0).transform.position.x, currentCar.transform.GetChild(0).transform.position.y, currentCar.transform.GetChild(0).transform.position.z);
        CharacterManager._instance.Character.transform.localEulerAngles = new Vector3(currentCar.transform.localEulerAngles.x, currentCar.transform.localEulerAngles.y, currentCar.transform.localEulerAngles.z);
    }
}

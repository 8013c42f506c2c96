/*
 * Starts the scene with the walking character shown and the car-entering character hidden, and
 * exposes this component through static _instance.
 */
using UnityEngine;

public class CharacterManager : MonoBehaviour
{
    public GameObject Character, CharacterEnteringCar;

	public static CharacterManager _instance;
    void Awake()
    {
        if (!Character.activeInHierarchy)
        {
            Character.SetActive(true);
        }

        if (CharacterEnteringCar.activeInHierarchy)
        {
            CharacterEnteringCar.SetActive(false);
        }


        _instance = this;
    }
}

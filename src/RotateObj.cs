/*
 * Spins the object about y continuously, two full turns every 10 seconds.
 */
using UnityEngine;

public class RotateObj : MonoBehaviour {
    void Start()
    {
        RotateObject();
    }
    public void RotateObject() 
    {
        iTween.RotateTo(gameObject, iTween.Hash("y", -720, "time", 10, "looptype", iTween.LoopType.loop, "easetype", iTween.EaseType.linear));
    }
}

/*
 * Bounces the UI arrow 25 units right of its local start and back every 0.35 seconds, forever.
 */
using UnityEngine;

public class ParkingUIArrowAnimaion : MonoBehaviour
{
    void Start()
    {
        iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.localPosition.x + 25, "islocal", true, "time", 0.35, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong)); 
    }
}

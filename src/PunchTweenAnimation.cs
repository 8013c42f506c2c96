/*
 * Pulses the object's scale up by value on each axis and back every 0.3 seconds, in an endless
 * ping-pong.
 */
using UnityEngine;
using UnityEngine.UI;

public class PunchTweenAnimation : MonoBehaviour
{
    public float value;
    void Start()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("X", gameObject.transform.localScale.x + value, "y", gameObject.transform.localScale.y + value, "z", gameObject.transform.localScale.z + value, "time", 0.3, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
    }
}

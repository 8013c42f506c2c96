/*
 * Animates the parking arrow with an endless ping-pong move to y = 10 and a spin of two turns
 * every 10 seconds. StopTween halts every iTween tween on the object.
 */
using UnityEngine;

public class ParkingArrowAnimation : MonoBehaviour
{
    public static ParkingArrowAnimation _instance;
    void Start()
    {
        _instance = this;
        StartTween();
    }

    public void StartTween()
    {
        iTween.MoveTo(gameObject, iTween.Hash("y", 10, "time", 1, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("y", -720, "time", 10, "looptype", iTween.LoopType.loop, "easetype", iTween.EaseType.linear));
    }

    public void StopTween()
    {
        iTween.Stop(gameObject);
    }
}

/*
 * Sweeps the object 600 units right every 2 seconds, restarting from its start each loop.
 */
using UnityEngine;

public class ShineEffect : MonoBehaviour {
    void Start () {
        iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.position.x + 600, "time", 2, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));        
	}

}

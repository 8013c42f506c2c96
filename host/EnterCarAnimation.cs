// The Unity player's part: the character's enter-car animation clip. Each time its object is enabled
// the clip plays from the start on game time and calls its animation events by name.
using UnityEngine;

namespace PlayerHost
{
    public class EnterCarAnimation : MonoBehaviour
    {
        public string[] events;
        public float[] times;
        float clock;
        int next;

        void OnEnable()
        {
            clock = 0;
            next = 0;
        }

        void Update()
        {
            clock += Time.deltaTime;
            while (next < events.Length && clock >= times[next])
            {
                gameObject.SendMessage(events[next++]);
            }
        }
    }
}

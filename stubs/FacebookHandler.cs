// Stand-in for the Facebook share handler. No network is reached: Share prints one line for the
// share dialog the real service would show.
using UnityEngine;

public class FacebookHandler : MonoBehaviour
{
    public static FacebookHandler Instance;

    void Awake()
    {
        Instance = this;
    }

    public void Share()
    {
        print("Facebook: share dialog");
    }
}

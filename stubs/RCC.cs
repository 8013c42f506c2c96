// Stand-in for the Realistic Car Controller plug-in: the car controller's engine switch and the RCC
// camera's mode and steering setting. Car physics and driving are not rebuilt: the host's touch and
// leave commands stand for driving the car onto and off the markers.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool engineRunning;

    public void StartEngine()
    {
        engineRunning = true;
    }
}

public class RCC_Settings
{
    public bool useSteeringWheelForSteering;
}

public class RCC_Camera : MonoBehaviour
{
    public enum CameraMode { TPS, FPS, WHEEL }

    public static RCC_Camera _instance;
    public CameraMode cameraMode = CameraMode.TPS;
    public RCC_Settings RCCSettingsInstance = new RCC_Settings();

    void Awake()
    {
        _instance = this;
    }

    public void ChangeCamera(CameraMode mode)
    {
        cameraMode = mode;
    }
}

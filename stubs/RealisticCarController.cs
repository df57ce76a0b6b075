// Stand-in for Realistic Car Controller, the vehicle physics the buses drive on. There is no physics:
// whoever drives a car sets its speed, and the distance grows with it every frame.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float speed;
    public float mySpeed;
    public float distanceTravelled;

    void Update()
    {
        // km/h over the frame's seconds, in km.
        distanceTravelled += System.Math.Abs(speed) * Time.deltaTime / 3600f;
    }
}

public class RCC_Camera : MonoBehaviour
{
    public RCC_CarControllerV3 playerCar;
}

public class RCC_MobileButtons : MonoBehaviour { }

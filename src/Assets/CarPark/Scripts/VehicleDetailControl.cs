/*
 * Updates the dashboard each frame from the user's car. The needle value moves toward
 * speed·speedScale/maxspeed, clamped to 0..1, by at most maxDelataSpeed per frame (not per
 * second), and shows as 0 to -maxAngle degrees about z. The wheel angle follows the Horizontal
 * axis times maxSteeringWheelAngle at vehicleSteeringWheelMoveSpeed degrees per second.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public enum HeadlightState
{
    None,
}

public enum WarningFlag
{
    None,
}

/// <summary>
/// 仪表盘: 速度指针和方向盘跟随车辆
/// </summary>
public class VehicleDetailControl : MonoBehaviour
{
    [System.Serializable]
    public class NeedleSlot
    {
        public Transform needle;
        public float maxDelataSpeed = 0.2f;
        public float maxAngle = 240;
        public float value;
    }

    public float speedScale = 1;
    public NeedleSlot engineRmpSlot = new NeedleSlot();
    public Transform steeringWheel;
    public float vehicleSteeringWheelMoveSpeed = 30;
    public float maxSteeringWheelAngle = 90;
    public HeadlightState headlightState;
    public WarningFlag warningFlag;

    float steeringAngle;

    public void Init(HeadlightState headlight, WarningFlag warning)
    {
        headlightState = headlight;
        warningFlag = warning;
    }

    void Update()
    {
        RCCCarControllerV2 car = CarParkGameRule.single.userCar;
        if (car == null)
        {
            return;
        }
        // For example, speed 60, maxspeed 120 and scale 1 give a target of 0.5. Starting from 0
        // the value goes 0.2, 0.4, 0.5, and the needle ends at -120 degrees.
        engineRmpSlot.value = Mathf.MoveTowards(engineRmpSlot.value, Mathf.Clamp01(car.speed * speedScale / car.maxspeed), engineRmpSlot.maxDelataSpeed);
        engineRmpSlot.needle.localEulerAngles = new Vector3(0, 0, -engineRmpSlot.value * engineRmpSlot.maxAngle);
        float wanted = CrossPlatformInputManager.GetAxis("Horizontal") * maxSteeringWheelAngle;
        steeringAngle = Mathf.MoveTowards(steeringAngle, wanted, vehicleSteeringWheelMoveSpeed * Time.deltaTime);
        steeringWheel.localEulerAngles = new Vector3(0, 0, -steeringAngle);
    }
}

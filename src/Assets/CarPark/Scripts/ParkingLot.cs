/*
 * Enables or disables the door's collider, and tests whether a transform's position lies inside
 * the park collider's world-space bounding box rather than its exact shape.
 */
using UnityEngine;

/// <summary>
/// 停车场: 门和停车区域
/// </summary>
public class ParkingLot : MonoBehaviour
{
    public CarStationOpenDoor door;
    public Collider parkArea;

    /// <summary>
    /// 开关门的触发器
    /// </summary>
    public void ToggleDoorTrigger(bool on)
    {
        door.GetComponent<Collider>().enabled = on;
    }

    public bool IsParkAreaInParkingLot(Transform target)
    {
        return parkArea.bounds.Contains(target.position);
    }
}

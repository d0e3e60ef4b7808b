/*
 * Init only stores references. In LateUpdate, after the frame's movement, the arrow turns to face
 * its target horizontally, ignoring any difference in height. A target straight above or below
 * gives a zero direction.
 */
using UnityEngine;

/// <summary>
/// 指向下一个目标的箭头
/// </summary>
public class ParkingLotArrow : MonoBehaviour
{
    public Transform target;
    public ParkingLot[] parkingLots;
    public LevelCreator levelCreator;
    public CarParkGameRule gameRule;

    public void Init(ParkingLot[] lots, LevelCreator creator, CarParkGameRule rule)
    {
        parkingLots = lots;
        levelCreator = creator;
        gameRule = rule;
    }

    void LateUpdate()
    {
        if (target != null)
        {
            Vector3 direction = target.position - transform.position;
            direction.y = 0;
            transform.rotation = Quaternion.LookRotation(direction);
        }
    }
}

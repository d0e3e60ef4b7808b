/*
 * Moves a passenger toward a target at walkSpeed. On arrival the passenger either boards, becoming
 * a hidden child of the bus in currentGetInList and posting FreshGoodCount, or, if isGetOn was
 * already set, is destroyed after walking off. Either way it reports to its stop through
 * PeopleDone, and isGetOn decides which count drops.
 */
using UnityEngine;

/// <summary>
/// 乘客: 走到车门上车, 或下车走回站台
/// </summary>
public class DancePeople : MonoBehaviour
{
    public float walkSpeed = 2;
    public bool isGetOn;

    BusParkMission station;
    BusRoadInfo bus;
    Vector3 walkTarget;
    bool isWalking;

    public bool HasGetOn()
    {
        return isGetOn;
    }

    public void GetOn(BusParkMission mission, BusRoadInfo roadInfo)
    {
        station = mission;
        bus = roadInfo;
        walkTarget = bus.transform.position;
        isWalking = true;
    }

    public void GetOff(BusParkMission mission, BusRoadInfo roadInfo)
    {
        station = mission;
        bus = roadInfo;
        transform.parent = null;
        transform.position = bus.transform.position;
        gameObject.SetActive(true);
        // Alighting starts at the bus door and ends 4 along the stop's right axis, where the first
        // waiting passenger stood.
        walkTarget = mission.transform.position + mission.transform.right * 4;
        isWalking = true;
    }

    void Update()
    {
        if (isWalking)
        {
            transform.position = Vector3.MoveTowards(transform.position, walkTarget, walkSpeed * Time.deltaTime);
            // MoveTowards returns the target itself once it is within one step, so exact equality
            // is reached.
            if (transform.position == walkTarget)
            {
                Arrive();
            }
        }
    }

    /// <summary>
    /// 走到目标: 上车, 或下车后离开
    /// </summary>
    public void Arrive()
    {
        if (!isWalking)
        {
            return;
        }
        isWalking = false;
        transform.position = walkTarget;
        if (isGetOn)
        {
            Destroy(gameObject);
            station.PeopleDone(this, false);
            return;
        }
        isGetOn = true;
        transform.parent = bus.transform;
        gameObject.SetActive(false);
        bus.currentGetInList.Add(this);
        NotificationCenter.DefaultCenter.PostNotification(this, "FreshGoodCount");
        station.PeopleDone(this, true);
    }
}

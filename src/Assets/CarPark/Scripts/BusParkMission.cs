/*
 * Models a bus stop. Its trigger tracks whether the user's bus is inside, and the first Update
 * that finds the bus inside at no more than stopSpeed marks the stop parked, posts ParkComplete,
 * and sends waiting passengers on and the bus's drop-off list off. Each passenger reports back
 * through PeopleDone; a side is over when its count hits zero, or after emptyBusDoorDuration if it
 * had nobody. Once both sides are over, the stop destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 车站: 车停在站内时, 等车的乘客上车, 车上该下的乘客下车
/// </summary>
public class BusParkMission : MonoBehaviour
{
    public List<DancePeople> waitingPeople = new List<DancePeople>();
    public float stopSpeed = 0.5f;
    public float peopleSpacing = 1;
    public bool isParked;

    List<DancePeople> movingPeople = new List<DancePeople>();
    bool busInside;
    int getInLeft;
    int getOffLeft;
    bool goInOver;
    bool goOffOver;

    /// <summary>
    /// 在站台放置等车的乘客
    /// </summary>
    public List<DancePeople> CreatePeople(PeoplePrefabLoader loader, int count)
    {
        for (int i = 0; i < count; i++)
        {
            // Passengers line up along the stop's right axis starting 4 out, peopleSpacing apart:
            // with spacing 1 and count 3, they stand at 4, 5 and 6.
            DancePeople people = loader.CreatePeople(transform.position + transform.right * (4 + i * peopleSpacing));
            people.transform.parent = transform;
            waitingPeople.Add(people);
        }
        return waitingPeople;
    }

    void OnTriggerEnter(Collider coll)
    {
        // Together with the &= in OnTriggerExit, this keeps the flag set once any bus collider
        // enters. Other colliders leave the flag unchanged, and any bus collider leaving clears
        // it.
        busInside |= IsUserBus(coll);
    }

    void OnTriggerExit(Collider coll)
    {
        busInside &= !IsUserBus(coll);
    }

    bool IsUserBus(Collider coll)
    {
        return coll.transform.root == CarParkGameRule.single.userCar.transform;
    }

    void Update()
    {
        CarParkGameRule rule = CarParkGameRule.single;
        // isParked makes the arrival run only once per stop; nothing in this class resets it.
        if (isParked || !busInside || rule.userCar.speed > stopSpeed)
        {
            return;
        }
        isParked = true;
        rule.currentParkingMission = this;
        NotificationCenter.DefaultCenter.PostNotification(this, "ParkComplete");

        BusRoadInfo bus = rule.busRoadInfo;
        getInLeft = waitingPeople.Count;
        getOffLeft = bus.getOffList.Count;
        movingPeople.AddRange(waitingPeople);
        movingPeople.AddRange(bus.getOffList);
        foreach (DancePeople people in waitingPeople)
        {
            people.GetOn(this, bus);
        }
        foreach (DancePeople people in bus.getOffList)
        {
            people.GetOff(this, bus);
        }
        // The list is cleared only after the counts and the moving list were taken from it, so the
        // next stop does not send these people off again.
        bus.getOffList.Clear();
        if (getInLeft == 0)
        {
            Invoke("GoInOver", rule.emptyBusDoorDuration);
        }
        if (getOffLeft == 0)
        {
            Invoke("GoOffOver", rule.emptyBusDoorDuration);
        }
    }

    /// <summary>
    /// 一位乘客上车或下车完成
    /// </summary>
    public void PeopleDone(DancePeople people, bool getIn)
    {
        movingPeople.Remove(people);
        if (getIn && --getInLeft == 0)
        {
            GoInOver();
        }
        if (!getIn && --getOffLeft == 0)
        {
            GoOffOver();
        }
    }

    /// <summary>
    /// 跳过: 上下车立即完成
    /// </summary>
    public void SkipGetIn()
    {
        foreach (DancePeople people in movingPeople.ToArray())
        {
            people.Arrive();
        }
        // CancelInvoke drops pending empty-side timers, and the over flags stop a later PeopleDone
        // from posting a second time.
        CancelInvoke();
        GoInOver();
        GoOffOver();
    }

    void GoInOver()
    {
        if (!goInOver)
        {
            goInOver = true;
            NotificationCenter.DefaultCenter.PostNotification(this, "BusPeopleGoInOver");
            CheckOver();
        }
    }

    void GoOffOver()
    {
        if (!goOffOver)
        {
            goOffOver = true;
            NotificationCenter.DefaultCenter.PostNotification(this, "BusPeopleGoOffOver");
            CheckOver();
        }
    }

    /// <summary>
    /// 完成的车站不再计入剩余任务
    /// </summary>
    void CheckOver()
    {
        if (goInOver && goOffOver)
        {
            Destroy(gameObject);
        }
    }
}

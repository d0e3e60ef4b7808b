/*
 * Holds a level's lots, stops and end points. InstantiateLevel finds a CityScene when none is set
 * and leaves only the first stop active. Update posts MissionComplete on every frame in which the
 * active final point lies within finalPointRadius of the user's car and the rule's iswin is still
 * false.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡: 停车场, 车站, 起点和终点
/// </summary>
public class LevelCreator : MonoBehaviour
{
    public ParkingLot[] parkingLots = new ParkingLot[0];
    public ParkingLot startParkingLot;
    public ParkingLot finalParkingLot;
    public CityScene currentLevelMap;
    public List<BusParkMission> motorGetOnAreaList = new List<BusParkMission>();
    public BusParkMission lastStopMission;
    public GameObject startPoint;
    public GameObject finalPoint;
    public float finalPointRadius = 6;

    /// <summary>
    /// 准备关卡: 只显示第一站, 之后的车站由SetMissionShow逐个显示
    /// </summary>
    public void InstantiateLevel()
    {
        if (currentLevelMap == null)
        {
            currentLevelMap = FindObjectOfType<CityScene>();
        }
        for (int i = 0; i < motorGetOnAreaList.Count; i++)
        {
            // With three stops, only index 0 stays active; an empty list changes nothing.
            motorGetOnAreaList[i].gameObject.SetActive(i == 0);
        }
    }

    /// <summary>
    /// 最后的车站在终点停车场里时, 打开终点停车场的门
    /// </summary>
    public void CheckParkingLotLastMissionWithLastParkingLot()
    {
        // Only the last stop's position is tested, against the final lot's park-area bounds.
        if (finalParkingLot != null && lastStopMission != null && finalParkingLot.IsParkAreaInParkingLot(lastStopMission.transform))
        {
            finalParkingLot.ToggleDoorTrigger(true);
        }
    }

    /// <summary>
    /// 到达显示中的终点时通关
    /// </summary>
    void Update()
    {
        CarParkGameRule rule = CarParkGameRule.single;
        if (finalPoint != null && finalPoint.activeSelf && rule != null && !rule.iswin && rule.userCar != null &&
            Vector3.Distance(finalPoint.transform.position, rule.userCar.transform.position) < finalPointRadius)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "MissionComplete");
        }
    }
}

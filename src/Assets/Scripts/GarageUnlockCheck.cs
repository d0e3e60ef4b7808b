/*
 * Shows badges when the current garage car is unlocked and the player's money can afford a locked
 * paint, a locked wheel or an upgrade. Update counts freshLeftTime down and calls FreshState when
 * it reaches zero. FreshState resets the countdown, so the check repeats every freshInterval.
 * Because freshLeftTime starts at zero, the first Update already refreshes.
 */
using GameDataEditor;
using System.Collections.Generic;
using UnityEngine;

public class GarageUnlockCheck : MonoBehaviour
{
    public Garage targetGarage;

    public GameObject paintUnlockAvailable;
    public GameObject tyreUnlockAvailable;
    public GameObject upgradeAvailable;

    public float freshInterval=0.2f;
    public float freshLeftTime;

    public GDEUserDataData userData;
    public GDECarData preCarData;
    public int preCoinCount=-1;
    /// <summary>
    /// 刷新状态
    /// </summary>
    public void FreshState()
    {
        // Re-arming the timer here is what keeps the periodic refresh running.
        freshLeftTime = freshInterval;
        //初始一下数据
        userData = Main.Sington().GetUserData();
        preCarData = targetGarage.GetNowCar();
        preCoinCount = userData.money;
        //根据数据检查当前状态
        paintUnlockAvailable.SetActive(((this.CheckItemUnlock(preCarData.paint_list, preCoinCount))&&preCarData.isunlcok));
        tyreUnlockAvailable.SetActive(((this.CheckItemUnlock(preCarData.wheel_list, preCoinCount))&&preCarData.isunlcok));
        // Each badge also requires the car itself to be unlocked.
        upgradeAvailable.SetActive(((this.CheckUpgrade(preCarData, preCoinCount)) && preCarData.isunlcok));

    }
    /// <summary>
    /// 检查目标车辆是否可升级
    /// </summary>
    public bool CheckUpgrade(GDECarData targetCar,int coinCount)
    {
        bool tf = false;
        // Level 5 counts as the cap. Example: level 3 with upgradeMoney 500 and 500 coins gives
        // true.
        if(targetCar.currentLevel!=5 && coinCount>=targetCar.upgradeMoney)
        {
            tf = true; 
        }
        return tf;
    }
    /// <summary>
    /// 检查目标物品是否有可解锁的
    /// </summary>
    private bool CheckItemUnlock(List<GDEItemData> itemList,int coinCount)
    {
        bool tf = false;
        // True if any locked item's price is at or below the coins. An empty list gives false.
        for(int i=0;i<itemList.Count;i++)
        {
            if(!itemList[i].isunlcok)
            {
                if (coinCount >= itemList[i].money)
                {
                    tf = true;
                }
            }
        }
        return tf;
    }
	void Start ()
    {
        
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(freshLeftTime>=0)
        {
            freshLeftTime -= Time.deltaTime;
            if(freshLeftTime<=0)
            {
                FreshState();
            }
        }
	}
}

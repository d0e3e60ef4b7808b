/*
 * Looks up the car data keyed by the user data's nowcar name and returns the out value without
 * checking whether TryGetCustom succeeded.
 */
using GameDataEditor;
using UnityEngine;

/// <summary>
/// 车库
/// </summary>
public class Garage : MonoBehaviour
{
    /// <summary>
    /// 用户当前车辆的数据
    /// </summary>
    public GDECarData GetNowCar()
    {
        GDECarData car;
        GDEDataManager.DataDictionary.TryGetCustom(Main.Sington().GetUserData().nowcar, out car);
        return car;
    }
}

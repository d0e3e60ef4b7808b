using UnityEngine;

/// <summary>
/// 城市地图: 跨场景保留, 持有乘客预制体加载器
/// </summary>
public class CityScene : MonoBehaviour
{
    public PeoplePrefabLoader peoplePrefabLoader;

    /// <summary>
    /// 没有城市地图时加载一次
    /// </summary>
    public static void CheckCityScene()
    {
        if (FindObjectOfType<CityScene>() == null)
        {
            Instantiate(Resources.Load("CityMap"));
        }
    }
}

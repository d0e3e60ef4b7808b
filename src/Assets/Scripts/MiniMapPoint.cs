using UnityEngine;

/// <summary>
/// 小地图上的点: enabled时显示
/// </summary>
public class MiniMapPoint : MonoBehaviour
{
}

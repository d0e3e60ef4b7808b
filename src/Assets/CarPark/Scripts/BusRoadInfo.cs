using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 车上的乘客: 本站上车的, 下一站下车的; 位置即车门
/// </summary>
public class BusRoadInfo : MonoBehaviour
{
    public List<DancePeople> getOffList = new List<DancePeople>();
    public List<DancePeople> currentGetInList = new List<DancePeople>();
}

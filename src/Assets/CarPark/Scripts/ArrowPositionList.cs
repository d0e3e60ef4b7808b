/*
 * Parents the arrow under the child named for the camera view and zeroes its local position there;
 * an unknown name leaves the arrow where it is.
 */
using UnityEngine;

/// <summary>
/// 各视角下箭头的位置: 以视角名命名的子节点
/// </summary>
public class ArrowPositionList : MonoBehaviour
{
    public void CheckArrowPosiitonList(ParkingLotArrow arrow, string cameraName)
    {
        Transform place = transform.FindChild(cameraName);
        if (place != null)
        {
            arrow.transform.parent = place;
            arrow.transform.localPosition = Vector3.zero;
        }
    }
}

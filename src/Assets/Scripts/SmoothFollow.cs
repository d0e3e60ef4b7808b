/*
 * Follows the target from the selected view's offset, turned by the target's rotation; LateUpdate
 * eases toward that point and UpdateCamera(true) snaps to it. First-person views copy the target's
 * rotation, others look at the target. Nothing moves until the target is set and
 * ChangeCameraByName has matched a view; an unknown name keeps the previous view.
 */
using UnityEngine;

/// <summary>
/// 跟随相机: 按视角名跟随目标
/// </summary>
public class SmoothFollow : MonoBehaviour
{
    [System.Serializable]
    public class CameraView
    {
        public string name;
        public Vector3 offset;
        public bool isFirstPerson;
    }

    public Transform target;
    public string cameraName;
    public bool isFirstPerson;
    public float damping = 3;
    public CameraView[] cameraViews;

    CameraView view;

    public void ChangeCameraByName(string name)
    {
        foreach (CameraView item in cameraViews)
        {
            if (item.name == name)
            {
                view = item;
                cameraName = name;
                isFirstPerson = item.isFirstPerson;
            }
        }
    }

    public void UpdateCamera(bool immediately)
    {
        if (target == null || view == null)
        {
            return;
        }
        Vector3 wanted = target.position + target.rotation * view.offset;
        // With damping 3 and a deltaTime of 1/30, each frame covers a tenth of the remaining gap.
        transform.position = immediately ? wanted : Vector3.Lerp(transform.position, wanted, damping * Time.deltaTime);
        transform.rotation = isFirstPerson ? target.rotation : Quaternion.LookRotation(target.position - transform.position);
    }

    void LateUpdate()
    {
        UpdateCamera(false);
    }
}

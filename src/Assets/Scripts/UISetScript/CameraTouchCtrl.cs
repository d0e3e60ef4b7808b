/*
 * Orbits the camera. Update adds touch axes TX and TY to a target angle. While unlocked, it adds
 * an 8°/s auto spin, clamps pitch to 2–89 and eases the current angle toward the target. A
 * "ResetCamera" notification restores the starting angle with a 0.5 s DOTween rotation.
 */
using UnityEngine;
using CnControls;
using DG.Tweening;
public class CameraTouchCtrl : MonoBehaviour
{
    public float speed = 0.5f;
    public Vector3 angle=Vector3.zero;
    Vector3 nowAngle;

    Vector3 oldAngle;

    public bool isunlock = true;
    float scale;
    // Use this for initialization
    void Start ()
    {
        oldAngle = angle;
        NotificationCenter.DefaultCenter.AddObserver(this, "ResetCamera");
        // Scales the speed relative to a 1280-pixel width: with speed 0.5 on a 1920-wide screen it
        // becomes about 0.333.
        speed = 1280f / Screen.width * speed;

    }
    void ResetCamera(NotificationCenter.Notification note)
    {
        nowAngle.y -= (int)(nowAngle.y / 360f) * 360;
        angle = oldAngle;
        nowAngle = angle;
        transform.DORotate(angle, 0.5f, RotateMode.Fast);
    }
        // Update is called once per frame
        void Update ()
    {
        angle.y += CnInputManager.GetAxis("TX") * speed * Time.deltaTime;
        angle.x -= CnInputManager.GetAxis("TY") * speed * Time.deltaTime;

        // While locked, input still builds up in angle and takes effect once unlocked.
        if (!isunlock)
        {
            return;
        }
        angle.y += 8.0f * Time.deltaTime;
        if(angle.x>89)
        {
            angle.x = 89;
        }
        if (angle.x < 2)
        {
            angle.x = 2;
        }
        // With factor 5·deltaTime, the camera closes about 8% of the gap per frame at 60 fps.
        nowAngle = Vector3.Lerp(nowAngle, angle,5.0f*Time.deltaTime);
        transform.eulerAngles =nowAngle;

    }
}

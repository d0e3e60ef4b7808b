/*
 * Posts RideCar when a HeroPlayer enters while nobody is riding, and UnRideCar when GetOff is
 * called during a ride; both notifications carry this trigger under the key RideCar. After GetOff,
 * waitExit blocks boarding until a HeroPlayer has left the trigger, so getting off inside it does
 * not remount at once.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 上车触发: 玩家走进时上车, GetOff时下车
/// </summary>
public class RideTriger : MonoBehaviour
{
    public GameObject car;
    public bool isRiding;

    bool waitExit;

    void OnTriggerEnter(Collider coll)
    {
        if (!isRiding && !waitExit && coll.GetComponent<HeroPlayer>() != null)
        {
            isRiding = true;
            Post("RideCar");
        }
    }

    void OnTriggerExit(Collider coll)
    {
        if (coll.GetComponent<HeroPlayer>() != null)
        {
            waitExit = false;
        }
    }

    public void GetOff()
    {
        if (isRiding)
        {
            isRiding = false;
            waitExit = true;
            Post("UnRideCar");
        }
    }

    void Post(string name)
    {
        Hashtable data = new Hashtable();
        data["RideCar"] = this;
        NotificationCenter.DefaultCenter.PostNotification(this, name, data);
    }
}

/*
 * Shifts parkArea up by Yoffect and then shows or hides the bus stop, using the assigned object
 * or, failing that, the child named "BusStop".
 */
using UnityEngine;
public class ShowBusStop : MonoBehaviour
{
    public bool isShow = false;

    public GameObject busstop=null;
    public Transform parkArea;

    public float Yoffect;

    public void SetShow(bool bol)
    {
        // The shift happens on every call, whether showing or hiding, so repeated calls add up.
        parkArea.Translate(0.0f, Yoffect, 0.0f);
        if (!busstop)
        {
            transform.FindChild("BusStop").gameObject.SetActive(bol);
        }
        else
        {
            busstop.SetActive(bol);
        }
    }


}

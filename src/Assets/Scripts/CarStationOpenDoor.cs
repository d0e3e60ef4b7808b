/*
 * Shows an open animation when a collider on the configured layer enters this trigger. When it
 * exits, CloseDoor runs after closetime through a DOTween delayed call.
 */
using UnityEngine;
using DG.Tweening;

public class CarStationOpenDoor : MonoBehaviour
{

    public UITween openanim;
    public float closetime = 0.0f;

    public bool isOpen = false;

    public LayerMask triggerLayer = -1;

	// Use this for initialization
	void Start () 
    {
      
	}
	
    void OnTriggerEnter(Collider coll)
    {
        // The check is an exact match against a single-layer mask, so triggerLayer must contain
        // exactly that one layer. The default of -1 never matches.
        if (triggerLayer.value == LayerMask.GetMask(LayerMask.LayerToName(coll.gameObject.layer)) && !isOpen)
        {
            isOpen = true;
            openanim.Show();
        }
    }

    void OnTriggerExit(Collider coll)
    {
        if (triggerLayer.value == LayerMask.GetMask(LayerMask.LayerToName(coll.gameObject.layer)) && isOpen)
        {
            isOpen = false;
            DOVirtual.DelayedCall(closetime, () => { CloseDoor(); });
        }
    }

    public void CloseDoor()
    {
        // If something re-entered during the delay, isOpen is true again and the door stays open.
        if(!isOpen)
        {
            openanim.Hide();
        }
    }
	// Update is called once per frame
	void Update () 
    {
	
	}
}

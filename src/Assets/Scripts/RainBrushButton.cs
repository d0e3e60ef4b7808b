/*
 * Swaps the button sprite between active and inactive on each click. Every click also calls
 * StartWipers on the user bus's CarOtherfunction. This flips both this button's isStart and the
 * wipers' own isStart.
 */
using UnityEngine;
using UnityEngine.UI;

public class RainBrushButton : MonoBehaviour
{
    public bool isStart=false;

    public Sprite ActivateSprite;
    public Sprite NoActivateSprite;
    public Image image;
	// Use this for initialization
	void Start () 
    {
       // Falls back to the Image on the same object when none is assigned.
       if(image ==null)
        {
            image = GetComponent<Image>();
        }
	}
    public void OnClickButton()
    {
        if(!isStart)
        {
            isStart = true;
            image.sprite = ActivateSprite;
            CarParkGameRule.single.userCarbus.GetComponent<CarOtherfunction>().StartWipers();
        }
        else
        {
            isStart = false;
            image.sprite = NoActivateSprite;
            CarParkGameRule.single.userCarbus.GetComponent<CarOtherfunction>().StartWipers();
        }
    }
}

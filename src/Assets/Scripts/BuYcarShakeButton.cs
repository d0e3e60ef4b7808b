/*
 * Enables and then plays the UITween group named "Shake".
 */
using UnityEngine;

public class BuYcarShakeButton : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	
	}
	
    public void Shake()
    {
        UITween.SetTweenShow("Shake");
        UITween.ShowTween("Shake");
    }
}

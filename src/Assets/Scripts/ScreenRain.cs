/*
 * Holds inspector-set data for raindrops on the screen: drop sprites, two lists of RectTransforms,
 * x and y bounds, a frequency and a rain object.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreenRain : MonoBehaviour
{
    public Sprite[] Raindrops = null;

    public List<RectTransform> allrains = new List<RectTransform>();
    public List<RectTransform> userains = new List<RectTransform>();

    public float Max_x;
    public float Min_x;

    public float Max_y;
    public float Min_y;

    public float frequence;

    public GameObject rain;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        	
	}
}

using UnityEngine;

public class AutoRotation : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // speed is degrees per frame about local z, and isBack reverses the direction.
        if(isBack)
        {
            transform.Rotate(0, 0, -speed);
        }
        else
        {
            transform.Rotate(0, 0, speed);
        }
       
	}

    public bool isBack = false;
    public float speed = 5.0f;
}

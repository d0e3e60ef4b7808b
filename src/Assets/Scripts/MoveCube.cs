/*
 * Moves the object along its local z axis at speed units per second each physics step.
 */
using UnityEngine;

public class MoveCube : MonoBehaviour
{
    public float speed = 0.1f;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	void FixedUpdate ()
    {
        transform.Translate(0, 0, speed * Time.deltaTime);
	}
}

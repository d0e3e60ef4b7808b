// Stand-in for Realistic Car Controller V2: drives the car from the Vertical/Horizontal axes and the brake ("Jump").
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl = true, controlByOther;
    /// <summary>km/h.</summary>
    public float maxspeed = 60, speed, forwardSpeed;
    public float motorInput, steerInput;
    public float acceleration = 5, brakeForce = 10, drag = 1, steerSpeed = 40;

    public Rigidbody Rigidbody { get { return GetComponent<Rigidbody>(); } }

    /// <summary>
    /// Sets the Rigidbody velocity directly each step, whereas Realistic Car Controller drives the
    /// car through wheel colliders and torque.
    /// </summary>
    void FixedUpdate()
    {
        motorInput = canControl ? CrossPlatformInputManager.GetAxis("Vertical") : 0;
        steerInput = canControl ? CrossPlatformInputManager.GetAxis("Horizontal") : 0;
        float v = Vector3.Dot(Rigidbody.velocity, transform.forward);
        if (!canControl || CrossPlatformInputManager.GetButton("Jump")) v = Mathf.MoveTowards(v, 0, brakeForce * Time.deltaTime);
        else if (motorInput == 0) v = Mathf.MoveTowards(v, 0, drag * Time.deltaTime);
        else v = Mathf.Clamp(v + motorInput * acceleration * Time.deltaTime, -maxspeed / 3.6f, maxspeed / 3.6f);
        transform.Rotate(0, steerInput * steerSpeed * Time.deltaTime * Mathf.Clamp(v, -1, 1), 0);
        Rigidbody.velocity = transform.forward * v;
        forwardSpeed = v * 3.6f;
        speed = Mathf.Abs(forwardSpeed);
    }
}

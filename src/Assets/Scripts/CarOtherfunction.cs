/*
 * Swings wipers back and forth. StartWipers toggles isStart, and Update accumulates currangle by
 * Speed each frame. Once the angle passes ±Right_rotateAngle, Update flips isRight and resets the
 * angle, which reverses the rotation applied by PartRotation or RotationWiper. Turning the wipers
 * off sets isprepareclose, which keeps Update running until a stroke ends with isRight false.
 */
using UnityEngine;

public class CarOtherfunction : MonoBehaviour {



	// Use this for initialization
	void Start () 
    {
        // Speed is only the per-frame counter step taken from the chosen axis, and its sign
        // selects the branch in Update. The wipers themselves always rotate by dir_x, dir_y and
        // dir_z.
        switch (dri)
        {
            case RotationDriection.x:
            Speed = dir_x;
                break;
            case RotationDriection.y:
                Speed = dir_y;
                break;
            case RotationDriection.z:
                Speed = dir_z;
                break;

        }

	}
	

    public void StartWipers()
    {
        if(isStart)
        {
          // Switching off mid-cycle defers the stop until the return stroke finishes.
          isprepareclose = true;
        }
        else if(isprepareclose)
        {
            // Switching back on while a stop is pending cancels that stop.
            isprepareclose = false;
        }
        isStart = !isStart;
    }

    #region SetWipersExec
    float Speed = 2.0f;
    public bool isStart;

    public bool isPart = false;

    public float Right_rotateAngle = 90;
    float currangle = 0;
    public float dir_x = 2;
    public float dir_y = 0;
    public float dir_z = 0;
    public RotationDriection dri;

    public bool isRight = false;

    public Transform[] wipers = new Transform[2];
    bool isprepareclose=false;

    #endregion
    // Update is called once per frame
    void Update () 
    {
        if (isStart || isprepareclose)
        {
            #region update wipers
            if (Speed > 0)
            {
                currangle += Speed;
                // Example: with Speed 2 and Right_rotateAngle 90, currangle reaches 92 on the 46th
                // frame, which flips the direction.
                if (currangle > Right_rotateAngle)
                {
                    isRight = !isRight;
                    currangle = 0;
                    // Forward and return strokes last the same number of frames. Stopping only
                    // when isRight becomes false (its starting value) therefore leaves zero net
                    // rotation.
                    if (isprepareclose && isRight == false)
                    {
                        isprepareclose = false;
                    }
                }
            }
            else
            {
                currangle -= Mathf.Abs(Speed);
                if (currangle < -Right_rotateAngle)
                {
                    isRight = !isRight;
                    currangle = 0;
                    if (isprepareclose && isRight == false)
                    {
                        isprepareclose = false;
                    }
                }
            }

            if (isPart)
            {
                PartRotation();
            }
            else
            {
                RotationWiper();
            }
            #endregion
        }
	}


    /// <summary>
    /// Needs at least two wipers. On each stroke, wipers[0] and wipers[1] turn in opposite senses
    /// about x and z.
    /// </summary>
    public void PartRotation()
    {
        if (!isRight)
        {
            wipers[1].Rotate(-dir_x, dir_y, -dir_z);
        }
        else
        {
            wipers[1].Rotate(dir_x, dir_y, dir_z);
        }
        if (!isRight)
        {
            wipers[0].Rotate(dir_x, dir_y, dir_z);
        }
        else
        {
            wipers[0].Rotate(-dir_x, -dir_y, -dir_z);
        }
    }

    /// <summary>
    /// Every wiper turns the same way, reversing together when isRight flips.
    /// </summary>
    public void RotationWiper()
    {
        for(int i=0;i<wipers.Length;++i)
        {
            if (!isRight)
            {
                wipers[i].Rotate(dir_x, dir_y, dir_z);
            }
            else
            {
                wipers[i].Rotate(-dir_x, -dir_y, -dir_z);
            }
        }
    }


}

/*
 * Moves a CharacterController-driven character and drives its Animator. Update handles jumping,
 * which needs isGround from the last physics step, and the Q punch, which tweens the character
 * toward the object named "Hero 1". FixedUpdate turns with the horizontal axis and builds
 * horizontal velocity along the facing direction. It adds gravity and the ground's own
 * displacement from GroundDeal, then calls Move. Punched and AutoMove override input with a fixed
 * speed for a limited time. moveDirection.y carries vertical velocity between steps, while the
 * horizontal part is rebuilt every step.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using DarkTonic.MasterAudio;
using DG.Tweening;
using CnControls;

public class HeroPlayer : MonoBehaviour {
    public Animator animator;
    CharacterController controller;

    public Rigidbody rigibody;

    public float speed = 6.0F;
    public float backSpeed=1.0f;
    public float gravity = 20.0F;
    private Vector3 moveDirection = Vector3.zero;

    public Transform body;

    public enum PlayerState
    {
        stand,
        walk,
    }

    public PlayerState state=PlayerState.stand;
    public float forwardVelocity;

    bool autoMove = false;
    float automoveSpeed = 5.0f;
    void Start () 
    {
        animator = GetComponent<Animator>();
        controller = GetComponent<CharacterController>();

    }

    public bool ishiter = true;

	// Update is called once per frame
	void Update () {
        // isGround holds the result of the previous GroundDeal.
        if ( CrossPlatformInputManager.GetButtonDown("Jump")&&isGround)
        {
            // Sets upward velocity to 5. FixedUpdate keeps y and removes gravity·deltaTime from it
            // each step.
            moveDirection.y = 5.0f;
            animator.SetTrigger("Jump");
            Debug.Log("Jump");
        }

        if(Input.GetKeyDown(KeyCode.Q) && ishiter)
        {
            animator.SetTrigger("Punch");
            transform.DOLookAt(GameObject.Find("Hero 1").transform.position, 0.5f).SetUpdate(UpdateType.Fixed);
            // The end point lies 0.8 units from "Hero 1" on this character's side: target +
            // normalized(self − target)·0.8.
            transform.DOMove(GameObject.Find("Hero 1").transform.position + (this.transform.position - GameObject.Find("Hero 1").transform.position).normalized * 0.8f, 0.5f).SetUpdate(UpdateType.Fixed);
        }
    }
    bool isGround = false;

    void FixedUpdate()
    {
        float vertical = CrossPlatformInputManager.GetAxis("Vertical");
        var angle = CrossPlatformInputManager.GetAxis("Horizontal");
        // Steering is inverted while backing, so the turn direction follows the path of travel.
        if (vertical < 0)
        {
            angle = -angle;
        }
        // Only vertical velocity survives into the new step.
        moveDirection = new Vector3(0, moveDirection.y, 0);
        
        if(vertical >0)
        {
           
            nowSpeed = vertical * speed;
        }
        else
        {
           
            // Reverse input yields a negative speed: a vertical input of -1 with backSpeed 1 gives
            // -1.
            nowSpeed = vertical * backSpeed;
        }
        // A full axis turns 100 degrees per second. Inside FixedUpdate, deltaTime returns the
        // fixed step.
        transform.Rotate(0, angle * 100* Time.deltaTime,0);
        if (!autoMove)
        {
            moveDirection += transform.forward * nowSpeed;
        }
        else
        {
            moveDirection += transform.forward * automoveSpeed;
        }
        // Caps downward speed on the ground so gravity does not pile up while standing. After
        // gravity is applied, y becomes -1 − 20·0.02 = -1.4 at the default 0.02 s step.
        if (isGround&&moveDirection.y<=-1)
        {
            moveDirection.y = -1;
        }

        GroundDeal();
        moveDirection.y -= gravity * Time.deltaTime;
        // groundSpeed is already a per-step displacement, so it is not scaled by deltaTime.
        controller.Move(moveDirection * Time.deltaTime + groundSpeed);

        animator.SetFloat("Speed", nowSpeed);
        animator.SetFloat("HSpeed", moveDirection.y);
        
    }

    float nowSpeed;
    public Transform groundTransform;
    public Vector3 groundSpeed= Vector3.zero;
    Vector3 oldGroundPositionSave = Vector3.zero;

    /// <summary>
    /// On the landing step, a 0.3-unit downward ray records the ground object and its position. On
    /// each grounded step after that, groundSpeed is the distance that object moved since the
    /// previous step, so the character rides moving platforms. Leaving the ground zeroes it.
    /// </summary>
    void GroundDeal()
    {
        if (controller.isGrounded)
        {
            if(isGround==false)
            {
                Debug.Log("DetectGournd");
                animator.SetBool("IsGround", controller.isGrounded);
                RaycastHit hit;
                if (Physics.Raycast(transform.position, -transform.up, out hit, 0.3f))
                {
                    groundTransform = hit.collider.transform;
                    oldGroundPositionSave = groundTransform.position;
                }
            }
            if(groundTransform)
            {
                groundSpeed = groundTransform.position - oldGroundPositionSave;
                oldGroundPositionSave = groundTransform.position;
            }

        }
        else
        {
            if(isGround)
            {
                animator.SetBool("IsGround", controller.isGrounded);
            }
            groundSpeed = Vector3.zero;
        }
        // Stored for edge detection on the next step and for the jump check.
        isGround = controller.isGrounded;
    }


    void Punch(string type)
    {

        MasterAudio.PlaySound("Punch");
    }

    void Punched(string type)
    {
        // "Small" pushes back at speed -0.5 for 0.2 s and "Big" for 1 s. The hurt sound plays for
        // any type.
        if(type=="Small")
        {
            animator.SetTrigger("Hited");
            AutoMove(-0.5f, 0.2f);
        }
        if(type=="Big")
        {
            animator.SetTrigger("360SpinDeath");
            AutoMove(-0.5f, 1.0f);
            
        }
        MasterAudio.PlaySound("Hurted_Man");

    }

    public void AutoMove(float tmoveSpeed,float tkeepTime=0.1f)
    {
        autoMove = true;
        automoveSpeed = tmoveSpeed;
        // Restarting the timer lets a new hit extend the push instead of being cut short by an
        // earlier timer.
        CancelInvoke("AutoMoveOver");
        Invoke("AutoMoveOver", tkeepTime);
    }
    void AutoMoveOver()
    {
        autoMove = false;
    }

    void ChangeState(PlayerState newState)
    {
    }
}

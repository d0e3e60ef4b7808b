/*
 * Fades this sprite's alpha toward full or toward darkAlpha a little each frame, depending on
 * player input. Start hides the sprite and, at night, takes darkAlpha from the user data. Update
 * turns the light on while the "Jump" button is held, or while the vertical axis is nonzero and
 * the horizontal axis points to this light's side. In every other case, and whenever the linked
 * car is not controllable, the light fades toward darkAlpha.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class BackLight : MonoBehaviour
{
    public RCCCarControllerV2 targetCar;
    SpriteRenderer sprender;
    public bool isRight;

    public Color currentColor;

    public float darkAlpha;
    // Use this for initialization
    void Start()
    {
        if (targetCar == null)
        {
            targetCar = this.transform.root.GetComponent<RCCCarControllerV2>();
        }
        sprender = GetComponent<SpriteRenderer>();

        currentColor = sprender.color;
        // Alpha starts at zero, so the light fades in rather than popping on.
        currentColor.a = 0;
        sprender.color = currentColor;

        // During daytime darkAlpha keeps its inspector value.
        if (!Main.Sington().GetUserData().isDayTime)
        {
            darkAlpha = Main.Sington().GetUserData().nightTimeBrakeAlpha;
        }

    }
    void Update()
    {
        // With no car found, input drives the light unconditionally.
        if (targetCar == null || targetCar.canControl || targetCar.controlByOther)
        {
            if (CrossPlatformInputManager.GetButton("Jump"))
            {
                ToggleLight(true);
                return;
            }

            if (CrossPlatformInputManager.GetAxis("Vertical") != 0)
            {
                if (isRight)
                {
                    if (CrossPlatformInputManager.GetAxis("Horizontal") > 0.0f)
                    {
                        ToggleLight(true);
                        return;
                    }
                }
                else
                {
                    if (CrossPlatformInputManager.GetAxis("Horizontal") < 0.0f)
                    {
                        ToggleLight(true);
                        return;
                    }
                }
            }
        }
        ToggleLight(false);
    }
    void ToggleLight(bool lightFlag)
    {
        currentColor = sprender.color;
        if (lightFlag)
        {
            // Lerp with factor 5·deltaTime closes a share of the remaining gap each frame: at 60
            // fps that is about 8%, so alpha approaches 1 smoothly but never lands on it exactly.
            currentColor.a = Mathf.Lerp(currentColor.a, 1, 5.0f * Time.deltaTime);
        }
        else
        {
            currentColor.a = Mathf.Lerp(currentColor.a, darkAlpha, 5.0f * Time.deltaTime);
        }
        sprender.color = currentColor;
    }
}

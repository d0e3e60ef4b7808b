/*
 * Shows a P, D or R gear image for the user car. P is shown while the forward speed lies in (-4,
 * 4]. Otherwise D is shown if the toggle selected by the saved "CtrlType" index is on, and R if it
 * is not.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarPRDShow : MonoBehaviour
{
    public Toggle[] toggle;
    public int currcol = 0;

    public Image Showimage;

    public Image D_image;
    public Image R_image;
    public Image P_image;
    // Use this for initialization
    void Start()
    {
        // Read only once. PlayerPrefs returns 0 when the key is absent, which selects the first
        // toggle.
        currcol = PlayerPrefs.GetInt("CtrlType");
    }

    // Update is called once per frame
    void Update()
    {
        // The range is half-open: a speed of exactly 4.0 shows P, while 4.1 or -4.0 falls through
        // to D or R.
        if (CarParkGameRule.single.userCar != null && CarParkGameRule.single.userCar.forwardSpeed <= 4.0f && CarParkGameRule.single.userCar.forwardSpeed > -4.0f)
        {
            D_image.gameObject.SetActive(false);
            R_image.gameObject.SetActive(false);
            P_image.gameObject.SetActive(true);
            return;
        }

        if (toggle[currcol].isOn)
        {
            D_image.gameObject.SetActive(true);
            R_image.gameObject.SetActive(false);
            P_image.gameObject.SetActive(false);
        }
        else
        {
            D_image.gameObject.SetActive(false);
            R_image.gameObject.SetActive(true);
            P_image.gameObject.SetActive(false);
        }
    }
}

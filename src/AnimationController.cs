/*
 * Slides UI panels between a centre point and off-screen points by easing one panel each frame
 * toward a target chosen by AnimPoint. Other scripts set AnimPoint directly or through
 * AnimationChanger, and the motion keeps going until another value is set.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour
{
    public Transform Centre;
    public Transform Back;
    public Transform Recived;
    public Transform DownBack;
    public Transform Submitted;
    public Transform Account;
    public Transform Analytics;
    public Transform AddContent;
    /// <summary>
    /// Odd values 1 to 9 bring a panel to Centre, and even values 2 to 8 send it to Back. Value 10
    /// sends AddContent to DownBack, and any other value moves nothing.
    /// </summary>
    public int AnimPoint;

    private void Awake()
    {
        // Caps the frame rate at 300 and leaves full-screen mode at startup.
        Application.targetFrameRate = 300;
        Screen.fullScreen = false;
    }

    public void AnimationChanger(int Anim)
    {
        AnimPoint = Anim;

    }
    private void Update()
    {
        if (AnimPoint == 1)
        {
            // Each frame closes 15% of the remaining gap, so the panel nears the target without
            // landing on it exactly. After 10 frames about 80% is covered (1 - 0.85^10 ≈ 0.80),
            // and the speed depends on the frame rate.
            Recived.position = Vector3.Lerp(Recived.position, Centre.position, .15f);
        }
        if (AnimPoint == 2)
        {
            Recived.position = Vector3.Lerp(Recived.position, Back.position, .15f);
        }
        if (AnimPoint == 3)
        {
            Submitted.position = Vector3.Lerp(Submitted.position, Centre.position, .15f);
        }
        if (AnimPoint == 4)
        {
            Submitted.position = Vector3.Lerp(Submitted.position, Back.position, .15f);
        }
        if (AnimPoint == 5)
        {
            Account.position = Vector3.Lerp(Account.position, Centre.position, .15f);
        }
        if (AnimPoint == 6)
        {
            Account.position = Vector3.Lerp(Account.position, Back.position, .15f);
        }
        if (AnimPoint == 7)
        {
            Analytics.position = Vector3.Lerp(Analytics.position, Centre.position, .15f);
        }
        if (AnimPoint == 8)
        {
            Analytics.position = Vector3.Lerp(Analytics.position, Back.position, .15f);
        }
        if (AnimPoint == 9)
        {
            AddContent.position = Vector3.Lerp(AddContent.position, Centre.position, .15f);
        }
        if (AnimPoint == 10)
        {
            AddContent.position = Vector3.Lerp(AddContent.position, DownBack.position, .15f);
        }
    }
}

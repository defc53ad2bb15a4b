/*
 * Spins its object about Z by 5 degrees every frame, so its speed follows frame rate.
 */
using UnityEngine;

public class SpinnerRotator : MonoBehaviour
{
    void Update()
    {
        transform.localEulerAngles = new Vector3(0,0,transform.localEulerAngles.z+5);
    }
}

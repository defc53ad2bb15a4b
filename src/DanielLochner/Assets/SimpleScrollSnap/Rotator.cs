/*
 * Turns the object about its own up axis at rotationSpeed degrees per second, whatever the frame
 * rate.
 */
using UnityEngine;

namespace DanielLochner.Assets.SimpleScrollSnap
{
    public class Rotator : MonoBehaviour
    {
        [SerializeField] private float rotationSpeed;

        // Update is called once per frame
        void Update()
        {
            transform.Rotate(Vector3.up, rotationSpeed * Time.deltaTime);
        }
    }
}

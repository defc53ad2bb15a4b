/*
 * Each call flips the flag and passes it to the Animator's "expanded" bool, so calls alternate
 * between open and closed.
 */
using UnityEngine;

namespace DanielLochner.Assets.SimpleScrollSnap
{
    public class ExpandInformation : MonoBehaviour
    {
        private bool expanded = false;

        public void Expand()
        {
            expanded = !expanded;
            GetComponent<Animator>().SetBool("expanded", expanded);
        }
    }
}

/*
 * Spins every assigned slot by pushing it upward, each with its own random speed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DanielLochner.Assets.SimpleScrollSnap
{
    public class SlotMachine : MonoBehaviour
    {
        #region Fields
        [SerializeField] protected SimpleScrollSnap[] slots;
        #endregion

        #region Methods
        public void OnSpin()
        {
            foreach (SimpleScrollSnap slot in slots)
            {
                // The integer form of Random.Range excludes its upper bound, so each slot gets
                // 2500 to 9999.
                slot.AddVelocity(Random.Range(2500, 10000)*Vector2.up);
            }
        }
        #endregion
    }
}

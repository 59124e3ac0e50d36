/*
 * Collider touch target with a fixed maximum priority, so it sorts ahead of all lower priorities
 * in TouchManager.
 */
using UnityEngine;

namespace PelbeLor
{
    public class TouchDismissNGUI : TouchColliderObject
    {
        public TouchDismissNGUI()
        {
        }


        public override int GetPriority()
        {
            return int.MaxValue;
        }
    }
}

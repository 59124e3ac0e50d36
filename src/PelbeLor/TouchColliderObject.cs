/*
 * Touch target that handles a touch only when the world point falls inside its attached 2D
 * collider. It then runs the callback and returns true; otherwise it returns false, so
 * TouchManager moves on.
 */
using UnityEngine;

namespace PelbeLor
{
    public class TouchColliderObject : TouchObjectBase
    {
        public TouchColliderObject()
        {
        }


        public override bool NotifyTouch(TouchPhase phase, Vector3 pos)
        {
            bool result = false;

            if (collider2D.OverlapPoint(pos))
            {
                touch(phase, pos);

                result = true;
            }

            return result;
        }
    }
}

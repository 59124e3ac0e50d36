/*
 * Touch target that accepts every touch wherever it lands, passes it to its callback and always
 * reports it as handled.
 */
using UnityEngine;

namespace PelbeLor
{
    public class TouchAllObject : TouchObjectBase
    {
        public TouchAllObject()
        {
        }


        public override bool NotifyTouch(TouchPhase phase, Vector3 pos)
        {
            touch(phase, pos);

            return true;
        }
    }
}

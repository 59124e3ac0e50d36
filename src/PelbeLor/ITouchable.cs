using UnityEngine;

namespace PelbeLor
{
    /// <summary>
    /// An object that TouchManager offers each touch to, from the highest priority down.
    /// </summary>
    public interface ITouchable
    {
        /// <summary>
        /// True when the object takes the touch.
        /// </summary>
        bool NotifyTouch(TouchPhase phase, Vector3 pos);

        int GetPriority();

        void SetPriority(int priority);

        /// <summary>
        /// True when a touch that this object takes goes to no object after it.
        /// </summary>
        bool IsForce();

        void SetCallbackFunction(TouchCallbackFunction callback);
    }
}

/*
 * Base for touchable MonoBehaviours. Registration with TouchManager follows the component's
 * enabled state, and the priority, force flag and callback that TouchManager and TouchUtility use
 * are stored here. Subclasses decide in NotifyTouch whether a point belongs to them and call touch
 * to run the callback.
 */
using UnityEngine;

using PelbeLor.Library.Unity;

namespace PelbeLor
{
    public abstract class TouchObjectBase : MonoBehaviour, ITouchable
    {
        private int m_priority;

        /// <summary>
        /// Defaults to true, so the first object that handles a touch stops dispatch unless
        /// SetForce(false) is called.
        /// </summary>
        private bool m_isForce = true;

        private TouchCallbackFunction m_touchCallbackFunction;


        protected TouchObjectBase()
        {
        }


        /// <summary>
        /// Returning true means the touch was handled; TouchManager then checks IsForce.
        /// </summary>
        public abstract bool NotifyTouch(TouchPhase phase, Vector3 pos);

        void OnEnable()
        {
            TouchManager.Instance.AddTouchObject(this);
        }

        void OnDisable()
        {
            TouchManager.Instance.RemoveTouchObject(this);
        }

        void OnApplicationQuit()
        {
            Destroy(this);
        }

        public virtual int GetPriority()
        {
            return m_priority;
        }

        public void SetPriority(int priority)
        {
            // This does not mark TouchManager's list for re-sorting; TouchUtility calls
            // SetNeedSort after it.
            m_priority = priority;
        }

        public bool IsForce()
        {
            return m_isForce;
        }

        public void SetForce(bool isForce)
        {
            m_isForce = isForce;
        }

        public void SetCallbackFunction(TouchCallbackFunction callback)
        {
            m_touchCallbackFunction = callback;
        }

        protected virtual void touch(TouchPhase phase, Vector3 pos)
        {
            // With no callback set, a handled touch still returns true from the subclasses but
            // does nothing.
            if (m_touchCallbackFunction != null)
            {
                m_touchCallbackFunction(phase, pos);
            }
        }
    }
}

/*
 * Finds a scene object by name, sets the callback and priority on its collider touch component or,
 * failing that, its all-touch component, and then has TouchManager re-sort. It returns silently
 * when the object or component is missing.
 */
using UnityEngine;
using PelbeLor;

public class TouchUtility
{
    public TouchUtility()
    {

    }

    public static void SetCallback(string name, TouchCallbackFunction callback, int priority = 0)
    {
        GameObject target = GameObject.Find(name);

        if (null == target)
            return;


        ITouchable touchable = null;

        // GetComponent also returns subclasses, so a TouchDismissNGUI is found here. Its
        // GetPriority override still returns int.MaxValue, whatever priority is set.
        if (null != target.GetComponent<TouchColliderObject>())
            touchable = target.GetComponent<TouchColliderObject>();
        else if (null != target.GetComponent<TouchAllObject>())
            touchable = target.GetComponent<TouchAllObject>();


        if (touchable == null)
        {
            return;
        }

        touchable.SetCallbackFunction(callback);
        touchable.SetPriority(priority);

        // SetPriority does not flag the list, so a re-sort is requested here before the next
        // touch.
        TouchManager.Instance.SetNeedSort();
    }

}

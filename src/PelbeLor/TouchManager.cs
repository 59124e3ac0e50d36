/*
 * Sends single began touches, or left mouse clicks, to registered touch objects in descending
 * priority order. Objects register and unregister themselves as they are enabled and disabled, and
 * each change marks the list for a re-sort that happens on the next touch. A touch that hits an
 * NGUI element is not dispatched. Otherwise the screen point becomes a world point at z = 0, and
 * objects are notified until one handles it while marked force. Initialize also hooks the back key
 * to an exit confirmation dialog.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using UnionAssets.FLE;
using PelbeLor.Library.Unity;

namespace PelbeLor
{
    public class TouchManager : TMonoSingleton<TouchManager>
    {
        private List<ITouchable> m_touchObjectList = new List<ITouchable>();

        private bool m_isNeedSort;
        /// <summary>
        /// Defaults to false, so no touch is dispatched until isTouchEnabled is set.
        /// </summary>
        private bool m_isTouchEnabled;

        private float m_delay;


        public bool isTouchEnabled
        {
            get { return m_isTouchEnabled; }
            set { m_isTouchEnabled = value; }
        }

        public override void Initialize()
        {
            SystemManager.Instance.SetOnBackPressCallback(showExitDialog);
        }

        void showExitDialog()
        {
            new MobileNativeDialog("EXIT", "Do you want to exit?").addEventListener("complete", OnExitDialogClose);
        }

        void OnDestroy()
        {
            clearTouchList();
        }

        public void SetDelay()
        {
            // Ignores input for 0.5 s of scaled time. deltaTime is 0 while timeScale is 0, so the
            // delay does not count down during a pause.
            m_delay = 0.5f;
        }

        void Update()
        {
            if (!m_isTouchEnabled)
            {
                return;
            }

            if (0.0f < m_delay)
            {
                m_delay -= Time.deltaTime;
                return;
            }

            bool isTouchOccur = false;
            Vector3 screenTouchPosition = new Vector3();
            // Only a frame with exactly one finger counts; multi-touch is ignored.
            if (Input.touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    isTouchOccur = true;
                    screenTouchPosition = Input.GetTouch(0).position;
                }
            }
            // debug code
            if (Input.GetMouseButtonDown(0))
            {
                isTouchOccur = true;
                screenTouchPosition = Input.mousePosition;
            }

            if (isTouchOccur)
            {
                if (m_isNeedSort)
                {
                    sortTouchList();
                }

                RaycastHit hit;
                // A hit on the NGUI camera means the UI owns the touch.
                if (!UICamera.Raycast(screenTouchPosition, out hit))
                {
                    // ScreenToWorldPoint needs a depth, so the near clip plane is used; z is then
                    // set to 0 so 2D colliders compare in the xy plane.
                    screenTouchPosition.z = Camera.main.nearClipPlane;
                    Vector3 nativeTouchPosition = Camera.main.ScreenToWorldPoint(screenTouchPosition);
                    nativeTouchPosition.z = 0.0f;

                    foreach (var touchObject in m_touchObjectList)
                    {
                        // An object that does not handle the touch passes it on. A handling object
                        // with force off also lets lower priorities receive it.
                        if (touchObject.NotifyTouch(TouchPhase.Began, nativeTouchPosition))
                        {
                            if (touchObject.IsForce())
                            {
                                break;
                            }
                        }
                    }
                }
            }

        }

        void OnExitDialogClose(CEvent e)
        {
            // A new dialog is created on each back press, so this handler detaches itself from the
            // one that fired.
            e.dispatcher.removeEventListener("complete", OnExitDialogClose);

            MNDialogResult result = (MNDialogResult)e.data;
            switch (result)
            {
                case MNDialogResult.YES:
                    Application.Quit();
                    break;

                case MNDialogResult.NO:
                    break;
            }
        }


        public void AddTouchObject(ITouchable touchObject)
        {
            // Duplicates are ignored, and any change to the list marks it for sorting.
            if (m_touchObjectList.Find(x=>x==touchObject) == null)
            {
                m_touchObjectList.Add(touchObject);

                m_isNeedSort = true;
            }
        }

        public void RemoveTouchObject(ITouchable touchObject)
        {
            if (m_touchObjectList.Find(x => x == touchObject) != null)
            {
                m_touchObjectList.Remove(touchObject);

                m_isNeedSort = true;
            }
        }

        private void sortTouchList()
        {
            // Sorts in descending order.
            m_touchObjectList.Sort((x,y) => {return y.GetPriority().CompareTo(x.GetPriority());});

            m_isNeedSort = false;
        }

        public void SetNeedSort()
        {
            m_isNeedSort = true;
        }

        private void clearTouchList()
        {
            m_touchObjectList.Clear();
        }
    }
}

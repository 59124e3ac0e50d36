/*
 * Central hub for pause, resume, back-key and app-pause events. Initialize creates the four
 * callback lists and starts a coroutine that polls Escape every frame. Other managers register
 * through the Set methods, which skip duplicates; nothing here removes a callback. Pause and
 * Resume set Time.timeScale to 0 or 1 and run their lists, and IsPaused reads the scale back. A
 * back press goes to SPASAdManager first and reaches the registered callbacks only when it is not
 * consumed there.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

using PelbeLor.Library.Unity;

namespace PelbeLor
{
    public class SystemManager : TMonoSingleton<SystemManager>
    {
        private List<VoidCallback> m_onBackPressCallback;

        private List<BoolCallback> m_onApplicationPauseCallback;
        private List<VoidCallback> m_onUpdatePauseCallback;
        private List<VoidCallback> m_onUpdateResumeCallback;


        public bool IsPaused
        {
            // Only an exact 0 counts as paused; a scale of 0.5 counts as running.
            get { return 0.0f == Time.timeScale; }
        }

        public override void Initialize()
        {
            m_onBackPressCallback = new List<VoidCallback>();
            
            m_onApplicationPauseCallback = new List<BoolCallback>();
            m_onUpdatePauseCallback = new List<VoidCallback>();
            m_onUpdateResumeCallback = new List<VoidCallback>();

            StartCoroutine(BackKeyCoroutine());
        }

        void OnApplicationPause(bool pauseStatus)
        {
            // The null check covers a pause message that arrives before Initialize has created the
            // list.
            if (m_onApplicationPauseCallback != null)
            {
                foreach (var callback in m_onApplicationPauseCallback)
                {
                    callback(pauseStatus);
                }
            }
        }

        System.Collections.IEnumerator BackKeyCoroutine()
        {
            // Debounce: GetKey stays true while Escape is held, so the 0.2 s gate makes a held key
            // fire about five times a second.
            DateTime delayTime = DateTime.UtcNow;

            while (true)
            {
                if (delayTime <= DateTime.UtcNow && Input.GetKey(KeyCode.Escape))
                {
                    // pressed back
                    if (!SPASAdManager.Instance.OnBackPressed())
                    {
                        if (m_onBackPressCallback != null)
                        {
                            foreach (var callback in m_onBackPressCallback)
                            {
                                callback();
                            }
                        }
                    }

                    delayTime = DateTime.UtcNow.AddSeconds(0.2f);
                }

                yield return null;
            }
        }

        public void Pause()
        {
            // Scaled time stops first, then listeners such as OptionManager mute audio.
            Time.timeScale = 0.0f;

            if (m_onUpdatePauseCallback != null)
            {
                foreach (var callback in m_onUpdatePauseCallback)
                {
                    callback();
                }
            }
        }

        public void Resume()
        {
            // Resume always sets the scale to 1, whatever it was before Pause.
            Time.timeScale = 1.0f;

            if (m_onUpdateResumeCallback != null)
            {
                foreach (var callback in m_onUpdateResumeCallback)
                {
                    callback();
                }
            }
        }

        public void Quit()
        {
            Application.Quit();
        }

        public void SetOnBackPressCallback(VoidCallback callback)
        {
            // Find returns null when no equal delegate is registered, so the same method on the
            // same target is added only once. The Set methods throw if Initialize has not created
            // the lists.
            if (m_onBackPressCallback.Find(x => x == callback) == null)
            {
                m_onBackPressCallback.Add(callback);
            }
        }

        public void SetOnApplicationPauseCallback(BoolCallback callback)
        {
            if (m_onApplicationPauseCallback.Find(x => x == callback) == null)
            {
                m_onApplicationPauseCallback.Add(callback);
            }
        }

        public void SetOnUpdatePauseCallback(VoidCallback callback)
        {
            if (m_onUpdatePauseCallback.Find(x => x == callback) == null)
            {
                m_onUpdatePauseCallback.Add(callback);
            }
        }

        public void SetOnUpdateResumeCallback(VoidCallback callback)
        {
            if (m_onUpdateResumeCallback.Find(x => x == callback) == null)
            {
                m_onUpdateResumeCallback.Add(callback);
            }
        }
    }
}

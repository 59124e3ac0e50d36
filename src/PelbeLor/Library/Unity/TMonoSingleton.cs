using UnityEngine;

namespace PelbeLor.Library.Unity
{
    /// <summary>
    /// One instance of T: the active one in the scene, or else a new object named after T. The
    /// instance is stored before Initialize runs, so that Initialize may ask for Instance itself.
    /// Once that object is destroyed, Instance looks again.
    /// </summary>
    public class TMonoSingleton<T> : MonoBehaviour where T : TMonoSingleton<T>
    {
        private static T m_instance = null;

        public static T Instance
        {
            get
            {
                if (null == m_instance)
                {
                    T instance = (T)FindObjectOfType(typeof(T));
                    if (null == instance)
                    {
                        instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }

                    m_instance = instance;
                    m_instance.Initialize();
                }

                return m_instance;
            }
        }

        public virtual void Initialize()
        {
        }
    }
}

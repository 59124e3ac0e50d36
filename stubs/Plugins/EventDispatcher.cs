// Stand-in for the UnionAssets.FLE event classes that the mobile plug-ins report through.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnionAssets.FLE
{
    public class CEvent
    {
        public string name;
        public object data;
        public EventDispatcher dispatcher;
    }

    public class EventDispatcher : MonoBehaviour
    {
        private List<KeyValuePair<string, Delegate>> m_listeners = new List<KeyValuePair<string, Delegate>>();

        public void addEventListener(string name, Action listener)
        {
            m_listeners.Add(new KeyValuePair<string, Delegate>(name, listener));
        }

        public void addEventListener(string name, Action<CEvent> listener)
        {
            m_listeners.Add(new KeyValuePair<string, Delegate>(name, listener));
        }

        public void removeEventListener(string name, Action<CEvent> listener)
        {
            m_listeners.Remove(new KeyValuePair<string, Delegate>(name, listener));
        }

        public void dispatch(string name, object data = null)
        {
            CEvent e = new CEvent { name = name, data = data, dispatcher = this };
            foreach (KeyValuePair<string, Delegate> listener in m_listeners.ToArray())
            {
                if (listener.Key != name)
                {
                    continue;
                }
                if (listener.Value is Action plain)
                {
                    plain();
                }
                else
                {
                    ((Action<CEvent>)listener.Value)(e);
                }
            }
        }
    }
}

/// <summary>
/// The plug-ins' single instances live on objects of their own, made when first asked for and
/// gone with the scene.
/// </summary>
internal static class PlugInObject
{
    public static T Get<T>(ref T instance) where T : MonoBehaviour
    {
        if (null == instance)
        {
            instance = new GameObject(typeof(T).Name).AddComponent<T>();
        }
        return instance;
    }
}

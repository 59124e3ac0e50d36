// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform). Not the engine: just enough for the game's scripts to run here.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string m_name = string.Empty;
        internal bool m_isDestroyed;

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// As in the engine, a destroyed object compares equal to null.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = isNull(a);
            bool bNull = isNull(b);
            if (aNull || bNull)
            {
                return aNull == bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other) || (null == other && m_isDestroyed);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        private static bool isNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_isDestroyed;
        }

        public static Object Instantiate(Object original)
        {
            // The cast throws for anything but a GameObject, while Unity's Instantiate also copies
            // a component (returning the copy's component) or an asset.
            return Engine.Clone((GameObject)original);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Clone has already run the copy's Awake and OnEnable before the position and rotation
            // are set, so those messages see the original's place, whereas Unity gives the new
            // place before Awake.
            GameObject clone = Engine.Clone((GameObject)original);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        /// <summary>
        /// The object or component goes at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        /// <summary>
        /// No scene is ever loaded here, so nothing needs keeping.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Component component in Engine.LiveComponents())
            {
                if (type.IsInstanceOfType(component) && component.gameObject.activeInHierarchy)
                {
                    return component;
                }
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (Component component in Engine.LiveComponents())
            {
                if (component is T each && component.gameObject.activeInHierarchy)
                {
                    found.Add(each);
                }
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.m_gameObject = this;
            m_components.Add(transform);
            Engine.Register(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return m_activeSelf && (null == transform.parent || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            m_activeSelf = value;
            if (wasActive != activeInHierarchy)
            {
                Engine.ActiveChanged(this, !wasActive);
            }
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in m_components)
            {
                if (component is T found && !component.m_isDestroyed)
                {
                    return found;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)Engine.AddComponent(this, typeof(T));
        }

        /// <summary>
        /// Active objects only, as in the engine.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject each in Engine.LiveObjects())
            {
                // The name is matched whole, so a path such as "a/b" finds nothing here, while
                // Unity's Find walks such a path down the hierarchy.
                if (each.name == name && each.activeInHierarchy)
                {
                    return each;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.transform; }
        }

        public override string name
        {
            get { return m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return m_gameObject.GetComponent<T>();
        }

        internal Component CloneFor(GameObject owner)
        {
            // This is a shallow copy of every field: references to objects inside the copied tree
            // still point into the original, and fields Unity would not serialize keep their
            // values, whereas Unity redirects the former to the copy and copies only serialized
            // fields.
            Component copy = (Component)MemberwiseClone();
            copy.m_gameObject = owner;
            copy.m_isDestroyed = false;
            if (copy is MonoBehaviour behaviour)
            {
                behaviour.m_isAwoken = false;
                behaviour.m_isStarted = false;
            }
            return copy;
        }
    }

    public class Behaviour : Component
    {
        private bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                {
                    return;
                }
                m_enabled = value;
                if (this is MonoBehaviour behaviour && behaviour.m_isAwoken && null != gameObject && gameObject.activeInHierarchy)
                {
                    Engine.Send(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_isAwoken;
        internal bool m_isStarted;

        /// <summary>
        /// Runs to the first yield now, then one step a frame; `yield return null` waits a frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // An inactive object's routine still runs its first step here, where Unity refuses to
            // start it and logs an error.
            Engine.StartCoroutine(this, routine);
        }

        public Rigidbody2D rigidbody2D
        {
            get { return GetComponent<Rigidbody2D>(); }
        }

        public Collider2D collider2D
        {
            get { return GetComponent<Collider2D>(); }
        }
    }

    public class Transform : Component
    {
        private Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Quaternion rotation { get; set; } = new Quaternion(0, 0, 0, 1);

        /// <summary>
        /// World position: the parent's position plus the local one (no rotation or scale here).
        /// </summary>
        public Vector3 position
        {
            get { return null == m_parent ? localPosition : m_parent.position + localPosition; }
            set { localPosition = null == m_parent ? value : value - m_parent.position; }
        }

        /// <summary>
        /// Setting the parent keeps the world position, as the engine does.
        /// </summary>
        public Transform parent
        {
            get { return m_parent; }
            set
            {
                Vector3 world = position;
                SetParentKeepLocal(value);
                position = world;
            }
        }

        internal void SetParentKeepLocal(Transform parent)
        {
            if (null != m_parent)
            {
                m_parent.m_children.Remove(this);
            }
            m_parent = parent;
            if (null != parent)
            {
                parent.m_children.Add(this);
            }
        }

        /// <summary>
        /// Finds a child by name, or a descendant by a path such as "a/b"; hidden ones too.
        /// </summary>
        public Transform FindChild(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.m_children.Find(child => child.name == part);
                if (null == current)
                {
                    return null;
                }
            }
            return current;
        }
    }
}

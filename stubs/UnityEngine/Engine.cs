// Stand-in for the Unity engine's player loop: loads a scene that the host builds, runs frames
// (Start, Update, coroutines, animation events, end-of-frame destruction) and clears the scene.
// Not the engine; the host and the tests call it in its place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Steps;
        }

        private static readonly List<GameObject> m_objects = new List<GameObject>();
        private static readonly List<Component> m_components = new List<Component>();
        private static readonly List<Object> m_destroyQueue = new List<Object>();
        private static readonly List<Routine> m_routines = new List<Routine>();
        private static readonly Dictionary<(Type, string), MethodInfo> m_methods = new Dictionary<(Type, string), MethodInfo>();
        private static bool m_isLoading;

        /// <summary>
        /// Raised when the scene is cleared, so that stand-ins drop what they hold.
        /// </summary>
        public static event Action Cleared;

        /// <summary>
        /// Builds a scene: no Awake or OnEnable runs until every object of it exists, then each
        /// active object gets them, as when the engine loads a scene.
        /// </summary>
        public static void Load(Action build)
        {
            m_isLoading = true;
            try
            {
                build();
            }
            finally
            {
                m_isLoading = false;
            }
            foreach (GameObject root in m_objects.ToArray())
            {
                if (null == root.transform.parent && root.activeSelf)
                {
                    foreach (GameObject each in branch(root))
                    {
                        foreach (Component component in each.m_components.ToArray())
                        {
                            if (component is MonoBehaviour behaviour && !behaviour.m_isAwoken)
                            {
                                activate(behaviour);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// One frame of 1/60 s: due Starts, Updates, coroutines, animators, then destruction.
        /// </summary>
        public static void Frame()
        {
            Component[] components = m_components.ToArray();
            foreach (Component component in components)
            {
                if (component is MonoBehaviour behaviour && runs(behaviour) && !behaviour.m_isStarted)
                {
                    behaviour.m_isStarted = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (Component component in components)
            {
                if (component is MonoBehaviour behaviour && runs(behaviour) && behaviour.m_isStarted)
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (Routine routine in m_routines.ToArray())
            {
                // Only MoveNext is called and the yielded value is never read, so any yield, a
                // WaitForSeconds too, waits exactly one frame here, where Unity would wait for
                // what was yielded.
                if (routine.Owner.m_isDestroyed || !routine.Owner.gameObject.activeInHierarchy || !step(routine.Steps))
                {
                    m_routines.Remove(routine);
                }
            }
            foreach (Component component in components)
            {
                if (component is Animator animator && !animator.m_isDestroyed && animator.enabled && animator.gameObject.activeInHierarchy)
                {
                    animator.Advance(Time.deltaTime);
                }
            }
            flushDestroyed();
        }

        /// <summary>
        /// Drops the whole scene at once, with no messages, as when the program ends.
        /// </summary>
        public static void Clear()
        {
            foreach (GameObject each in m_objects)
            {
                each.m_isDestroyed = true;
            }
            foreach (Component component in m_components)
            {
                component.m_isDestroyed = true;
            }
            m_objects.Clear();
            m_components.Clear();
            m_destroyQueue.Clear();
            m_routines.Clear();
            Time.timeScale = 1.0f;
            AudioListener.volume = 1.0f;
            Input.Release();
            Application.Reset();
            if (null != Cleared)
            {
                Cleared();
            }
        }

        /// <summary>
        /// Sends OnApplicationQuit to every live script, as the engine does when the program ends.
        /// </summary>
        public static void Quit()
        {
            foreach (Component component in m_components.ToArray())
            {
                if (component is MonoBehaviour behaviour && !behaviour.m_isDestroyed)
                {
                    Send(behaviour, "OnApplicationQuit");
                }
            }
        }

        /// <summary>
        /// Calls the named method, public or private, on every script of the object, as SendMessage
        /// does.
        /// </summary>
        internal static void SendMessage(GameObject target, string method)
        {
            // A method that no script of the object has is skipped in silence here, while Unity's
            // SendMessage by default logs an error when nothing receives the message.
            foreach (Component component in target.m_components.ToArray())
            {
                if (component is MonoBehaviour behaviour && !behaviour.m_isDestroyed)
                {
                    Send(behaviour, method);
                }
            }
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            return m_objects.ToArray();
        }

        internal static IEnumerable<Component> LiveComponents()
        {
            return m_components.ToArray();
        }

        internal static void Register(GameObject gameObject)
        {
            m_objects.Add(gameObject);
        }

        internal static Component AddComponent(GameObject owner, Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.m_gameObject = owner;
            owner.m_components.Add(component);
            m_components.Add(component);
            if (!m_isLoading && owner.activeInHierarchy && component is MonoBehaviour behaviour)
            {
                activate(behaviour);
            }
            return component;
        }

        internal static GameObject Clone(GameObject original)
        {
            GameObject copy = cloneTree(original, null);
            copy.name = original.name + "(Clone)";
            if (!m_isLoading && copy.activeSelf)
            {
                ActiveChanged(copy, true);
            }
            return copy;
        }

        private static GameObject cloneTree(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name);
            copy.tag = original.tag;
            copy.m_activeSelf = original.m_activeSelf;
            copy.transform.SetParentKeepLocal(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.rotation = original.transform.rotation;
            foreach (Component component in original.m_components)
            {
                if (!(component is Transform))
                {
                    Component clone = component.CloneFor(copy);
                    copy.m_components.Add(clone);
                    m_components.Add(clone);
                }
            }
            foreach (Transform child in original.transform.m_children)
            {
                cloneTree(child.gameObject, copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// The object's own active flag has just changed; so has each object below it that is
        /// active itself.
        /// </summary>
        internal static void ActiveChanged(GameObject gameObject, bool isActive)
        {
            if (m_isLoading)
            {
                return;
            }
            foreach (GameObject each in branch(gameObject))
            {
                foreach (Component component in each.m_components.ToArray())
                {
                    if (!(component is MonoBehaviour behaviour))
                    {
                        continue;
                    }
                    if (isActive)
                    {
                        activate(behaviour);
                    }
                    else if (behaviour.enabled && behaviour.m_isAwoken)
                    {
                        Send(behaviour, "OnDisable");
                    }
                }
            }
        }

        private static IEnumerable<GameObject> branch(GameObject top)
        {
            yield return top;
            foreach (Transform child in top.transform.m_children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    foreach (GameObject each in branch(child.gameObject))
                    {
                        yield return each;
                    }
                }
            }
        }

        private static void activate(MonoBehaviour behaviour)
        {
            if (!behaviour.m_isAwoken)
            {
                behaviour.m_isAwoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled && !behaviour.m_isDestroyed)
            {
                Send(behaviour, "OnEnable");
            }
        }

        private static bool runs(MonoBehaviour behaviour)
        {
            return !behaviour.m_isDestroyed && behaviour.m_isAwoken && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            if (step(steps))
            {
                m_routines.Add(new Routine { Owner = owner, Steps = steps });
            }
        }

        private static bool step(IEnumerator steps)
        {
            try
            {
                return steps.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
        }

        internal static void Destroy(Object target)
        {
            if (!ReferenceEquals(target, null) && !target.m_isDestroyed && !m_destroyQueue.Contains(target))
            {
                m_destroyQueue.Add(target);
            }
        }

        private static void flushDestroyed()
        {
            Object[] queue = m_destroyQueue.ToArray();
            m_destroyQueue.Clear();
            foreach (Object target in queue)
            {
                if (target.m_isDestroyed)
                {
                    continue;
                }
                if (target is GameObject gameObject)
                {
                    gameObject.transform.SetParentKeepLocal(null);
                    destroyTree(gameObject);
                }
                else
                {
                    destroyComponent((Component)target);
                    ((Component)target).gameObject.m_components.Remove((Component)target);
                }
            }
        }

        private static void destroyTree(GameObject gameObject)
        {
            foreach (Transform child in gameObject.transform.m_children.ToArray())
            {
                destroyTree(child.gameObject);
            }
            foreach (Component component in gameObject.m_components.ToArray())
            {
                destroyComponent(component);
            }
            gameObject.m_isDestroyed = true;
            m_objects.Remove(gameObject);
        }

        private static void destroyComponent(Component component)
        {
            if (component is MonoBehaviour behaviour && behaviour.m_isAwoken)
            {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    Send(behaviour, "OnDisable");
                }
                Send(behaviour, "OnDestroy");
            }
            component.m_isDestroyed = true;
            m_components.Remove(component);
        }

        /// <summary>
        /// Calls a message by name, private ones and those of base classes too. An error in one
        /// script is printed and the frame goes on, as in the engine.
        /// </summary>
        internal static void Send(Component target, string method)
        {
            MethodInfo info = find(target.GetType(), method);
            if (null == info)
            {
                return;
            }
            try
            {
                // Whatever the method returns is dropped, so a Start written as an IEnumerator
                // never runs its body here, whereas Unity runs such a Start as a coroutine.
                info.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        private static MethodInfo find(Type type, string method)
        {
            if (m_methods.TryGetValue((type, method), out MethodInfo found))
            {
                return found;
            }
            for (Type each = type; null != each && null == found; each = each.BaseType)
            {
                foreach (MethodInfo info in each.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (info.Name == method && 0 == info.GetParameters().Length)
                    {
                        found = info;
                        break;
                    }
                }
            }
            m_methods[(type, method)] = found;
            return found;
        }
    }
}

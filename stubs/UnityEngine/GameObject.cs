// Engine stand-in: GameObject, Component, Behaviour, MonoBehaviour and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_asset;
        internal bool m_ddol;
        public int layer;

        public GameObject(string name)
        {
            m_name = name;
            Attach(new Transform());
            Engine.s_objects.Add(this);
        }

        public Transform transform => (Transform)m_components[0];
        public bool activeSelf => m_activeSelf;
        public bool activeInHierarchy => !m_destroyed && m_activeSelf && (transform.m_parent is null || transform.m_parent.m_gameObject.activeInHierarchy);
        internal GameObject Root => transform.m_parent is null ? this : transform.m_parent.m_gameObject.Root;
        internal bool IsAsset => Root.m_asset;

        public void SetActive(bool value)
        {
            if (value != m_activeSelf)
            {
                bool was = activeInHierarchy;
                m_activeSelf = value;
                Engine.ActiveChanged(this, was);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            if (typeof(Transform).IsAssignableFrom(typeof(T)))
            {
                return transform as T ?? (T)(Component)ReplaceTransform();
            }
            var c = (T)Activator.CreateInstance(typeof(T), true);
            Attach(c);
            Engine.Activate(this);
            return c;
        }

        // The host's way to a RectTransform: it takes the place of the plain Transform.
        RectTransform ReplaceTransform()
        {
            Transform old = transform;
            var r = new RectTransform { m_gameObject = this, m_parent = old.m_parent, m_localPosition = old.m_localPosition, m_localRotation = old.m_localRotation, m_localScale = old.m_localScale };
            r.m_children.AddRange(old.m_children);
            r.m_children.ForEach(c => c.m_parent = r);
            if (old.m_parent != null)
            {
                old.m_parent.m_children[old.m_parent.m_children.IndexOf(old)] = r;
            }
            m_components[0] = r;
            old.m_destroyed = true;
            return r;
        }

        internal void Attach(Component c)
        {
            c.m_gameObject = this;
            m_components.Add(c);
            if (c is MonoBehaviour b)
            {
                Engine.s_behaviours.Add(b);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
            {
                if (c is T t && !c.m_destroyed)
                {
                    return t;
                }
            }
            return default(T);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T found = includeInactive || activeInHierarchy ? GetComponent<T>() : default(T);
            for (int i = 0; found == null && i < transform.m_children.Count; i++)
            {
                found = transform.m_children[i].m_gameObject.GetComponentInChildren<T>(includeInactive);
            }
            return found;
        }

        public T GetComponentInParent<T>()
        {
            T found = activeInHierarchy ? GetComponent<T>() : default(T);
            return found != null || transform.m_parent is null ? found : transform.m_parent.m_gameObject.GetComponentInParent<T>();
        }

        public void SendMessage(string methodName)
        {
            foreach (Component c in m_components.ToArray())
            {
                if (c is MonoBehaviour b && !b.m_destroyed)
                {
                    Engine.Call(b, methodName);
                }
            }
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject => m_gameObject;
        public Transform transform => m_gameObject.transform;
        public T GetComponent<T>() => m_gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => m_gameObject.GetComponentInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => m_gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This stub has no enabled flag, so the value depends only on destruction and the
        /// hierarchy's active state, whereas Unity's also needs the behaviour itself to be enabled.
        /// </summary>
        public bool isActiveAndEnabled => !m_destroyed && m_gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awake;
        internal bool m_started;
        internal bool m_onEnable;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (m_destroyed || !m_gameObject.activeInHierarchy)
            {
                Engine.Print("[error] Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_owner = this };
            c.m_stack.Push(routine);
            Engine.s_coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.m_done = true;
            }
        }

        public void StopAllCoroutines() => Engine.s_coroutines.ForEach(c => c.m_done |= c.m_owner == this);
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal bool m_done;
        bool m_endOfFrame;
        int m_frame;
        double m_until;

        // Runs to the next yield; a yielded IEnumerator runs nested at once.
        internal void Step()
        {
            while (m_stack.Count > 0 && !m_done)
            {
                IEnumerator top = m_stack.Peek();
                try
                {
                    if (!top.MoveNext())
                    {
                        m_stack.Pop();
                        continue;
                    }
                }
                catch (Exception e)
                {
                    Engine.Error(e);
                    break;
                }
                if (top.Current is IEnumerator nested)
                {
                    m_stack.Push(nested);
                    continue;
                }
                // A yielded Coroutine is neither an IEnumerator nor a wait here, so the routine
                // resumes on the next frame as after null, whereas Unity waits until that
                // coroutine has finished.
                m_until = top.Current is WaitForSeconds w ? Engine.s_time + w.m_seconds : 0;
                m_endOfFrame = top.Current is WaitForEndOfFrame;
                m_frame = m_endOfFrame && Engine.s_inFrame && !Engine.s_endOfFrame ? Engine.s_frame : Engine.s_frame + 1;
                return;
            }
            m_done = true;
        }

        internal bool Ready(bool endOfFrame) => !m_done && m_endOfFrame == endOfFrame && Engine.s_frame >= m_frame
            && Engine.s_time + 1e-6 >= m_until;
    }
}

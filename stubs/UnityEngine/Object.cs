// Engine stand-in: Object with the engine's null, Instantiate (a copy as the engine serializes it) and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

#pragma warning disable SYSLIB0050

namespace UnityEngine
{
    public class Object
    {
        internal bool m_destroyed;
        internal string m_name;

        public string name
        {
            get => Named.m_name;
            set => Named.m_name = value;
        }

        Object Named => this is Component c ? c.m_gameObject : this;

        // A destroyed object equals null, as the engine's objects do.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!a && !b && (a is null || b is null));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.m_destroyed;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, Quaternion.identity);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clone(original, position, rotation);

        // At the end of the frame, or of the first frame after the delay.
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj)
            {
                Engine.s_destroyQueue.Add((obj, Engine.s_time + t));
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.m_gameObject;
            if (go != null)
            {
                // A child marks its whole root hierarchy here, whereas Unity only warns when the
                // object is not a root.
                go.Root.m_ddol = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.s_objects)
            {
                T found = go.activeInHierarchy && !go.IsAsset ? go.GetComponent<T>() : null;
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        static T Clone<T>(T original, Vector3? position, Quaternion rotation) where T : Object
        {
            GameObject go = original as GameObject ?? (original as Component)?.m_gameObject;
            if (go == null)
            {
                // A shallow copy: lists, arrays and other reference fields stay shared with the
                // original, and the name gets no (Clone) suffix, unlike Unity's serialized copy.
                return (T)original.MemberwiseClone();
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(go, null, map);
            foreach (KeyValuePair<object, object> kv in map)
            {
                if (kv.Key is Component && !(kv.Key is Transform))
                {
                    CopyFields(kv.Key, kv.Value, map, 0);
                }
            }
            root.m_name = go.m_name + "(Clone)";
            if (position.HasValue)
            {
                root.transform.m_localPosition = position.Value;
                root.transform.m_localRotation = rotation;
            }
            Engine.ActivateTree(root);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject s, Transform parent, Dictionary<object, object> map)
        {
            var g = new GameObject(s.m_name) { m_activeSelf = s.m_activeSelf, layer = s.layer };
            if (s.transform is RectTransform)
            {
                g.AddComponent<RectTransform>();
            }
            Transform st = s.transform, gt = g.transform;
            gt.m_localPosition = st.m_localPosition;
            gt.m_localRotation = st.m_localRotation;
            gt.m_localScale = st.m_localScale;
            gt.m_parent = parent;
            parent?.m_children.Add(gt);
            map[s] = g;
            map[st] = gt;
            foreach (Component c in s.m_components)
            {
                if (!(c is Transform) && !c.m_destroyed)
                {
                    var n = (Component)Activator.CreateInstance(c.GetType(), true);
                    g.Attach(n);
                    map[c] = n;
                }
            }
            st.m_children.ForEach(child => CloneTree(child.m_gameObject, gt, map));
            return g;
        }

        static readonly object s_skip = new object();

        // The fields that the engine serializes: public or [SerializeField], not readonly, not [NonSerialized].
        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            for (Type t = src.GetType(); t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsNotSerialized ? CloneValue(f.GetValue(src), map, depth) : s_skip;
                    if (v != s_skip)
                    {
                        f.SetValue(dst, v);
                    }
                }
            }
        }

        // Objects inside the copied hierarchy become their copies; arrays, lists and [Serializable] classes are copied.
        static object CloneValue(object v, Dictionary<object, object> map, int depth)
        {
            Type t = v?.GetType();
            // Structs are returned as they are, so an engine object referenced from inside a
            // struct field still points into the original hierarchy, where Unity's copy would
            // point it at the clone.
            if (v == null || v is string || t.IsValueType)
            {
                return v;
            }
            if (v is Object o)
            {
                return map.TryGetValue(o, out object m) ? m : o;
            }
            if (depth > 10 || v is Delegate)
            {
                return s_skip;
            }
            if (v is UnityEvent e)
            {
                return e.Clone(map);
            }
            IList list = v is Array a ? Array.CreateInstance(t.GetElementType(), a.Length)
                : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? (IList)Activator.CreateInstance(t) : null;
            if (list != null)
            {
                int i = 0;
                foreach (object x in (IList)v)
                {
                    object y = CloneValue(x, map, depth + 1);
                    y = y == s_skip ? x : y;
                    if (list.IsFixedSize)
                    {
                        list[i++] = y;
                    }
                    else
                    {
                        list.Add(y);
                    }
                }
                return list;
            }
            if ((t.Attributes & TypeAttributes.Serializable) == 0 || t.Assembly == typeof(object).Assembly)
            {
                return s_skip;
            }
            object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}

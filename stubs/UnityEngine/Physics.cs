// Engine stand-in: box colliders, raycasts against them, layers and gizmos.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Axis-aligned in world space: the transform's position and scale apply, its rotation does not.
    public sealed class BoxCollider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position + Vector3.Scale(s, center), Vector3.Scale(new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)), size));
            }
        }
    }

    /// <summary>
    /// Carries only point and normal, whereas Unity's hit also gives the collider and the distance.
    /// </summary>
    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public static class Physics
    {
        // The nearest box on the ray; a box that holds the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -5)
        {
            hitInfo = default(RaycastHit);
            Vector3 d = direction.normalized;
            bool hit = false;
            foreach (GameObject go in Engine.s_objects)
            {
                if ((layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy || go.IsAsset)
                {
                    continue;
                }
                foreach (Component c in go.m_components)
                {
                    if (!(c is BoxCollider box) || box.bounds.Contains(origin))
                    {
                        continue;
                    }
                    Bounds b = box.bounds;
                    float near = 0f, far = maxDistance;
                    int axis = -1;
                    for (int i = 0; i < 3; i++)
                    {
                        if (d[i] == 0f)
                        {
                            far = origin[i] < b.min[i] || origin[i] > b.max[i] ? -1f : far;
                            continue;
                        }
                        float t1 = (b.min[i] - origin[i]) / d[i], t2 = (b.max[i] - origin[i]) / d[i];
                        if (Math.Min(t1, t2) > near)
                        {
                            near = Math.Min(t1, t2);
                            axis = i;
                        }
                        far = Math.Min(far, Math.Max(t1, t2));
                    }
                    if (axis >= 0 && near <= far)
                    {
                        var n = new float[3];
                        n[axis] = d[axis] > 0f ? -1f : 1f;
                        hitInfo = new RaycastHit { point = origin + d * near, normal = new Vector3(n[0], n[1], n[2]) };
                        maxDistance = near;
                        hit = true;
                    }
                }
            }
            return hit;
        }
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> s_layers = new Dictionary<string, int> { { "Default", 0 } };

        // A new name takes the next free layer from 8.
        public static int NameToLayer(string layerName)
        {
            // An unknown name gets a new layer here instead of Unity's -1, and only Default is
            // known beforehand, so built-in names such as Ignore Raycast also get new layers.
            if (!s_layers.TryGetValue(layerName, out int layer))
            {
                layer = s_layers.Count + 7;
                s_layers[layerName] = layer;
            }
            return layer;
        }

        internal static void Reset()
        {
            s_layers.Clear();
            s_layers["Default"] = 0;
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        /// <summary>
        /// Empty: nothing is drawn, unlike Unity, which draws the sphere in the scene view.
        /// </summary>
        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}

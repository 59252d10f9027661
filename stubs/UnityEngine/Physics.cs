// Stand-in for the Unity engine: colliders, rigidbodies (values only, no simulation), layers and ray/line casts against the live box colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
    }

    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode) { }
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) { }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; private set; }
        public Transform transform { get { return gameObject != null ? gameObject.transform : null; } }
    }

    public struct LayerMask
    {
        static readonly string[] names = new string[32];
        static LayerMask() { names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; }

        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int intVal) { LayerMask m; m.value = intVal; return m; }

        public static int NameToLayer(string layerName) { return layerName == null ? -1 : Array.IndexOf(names, layerName); }

        // Host: name a layer (the scene's layer names).
        public static void SetLayerName(int layer, string name) { names[layer] = name; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
        {
            return Cast(ray.GetPoint(0f), ray.direction, distance, layerMask).ToArray();
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance)
        {
            return Cast(origin, direction, distance, DefaultRaycastLayers).ToArray();
        }

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
        {
            return Linecast(start, end, out RaycastHit hit, layerMask);
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            hitInfo = default(RaycastHit);
            Vector3 d = end - start;
            List<RaycastHit> hits = Cast(start, d, Len(d), layerMask);
            if (hits.Count == 0) return false;
            hitInfo = hits[0];
            foreach (RaycastHit h in hits) if (h.distance < hitInfo.distance) hitInfo = h;
            return true;
        }

        static float Len(Vector3 v) { return MathF.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z); }
        static float Get(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

        // Oriented box test in each box's local space; a ray that starts inside a box does not hit it (as in Unity).
        static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            float len = Len(direction);
            if (len <= 0f || float.IsNaN(len)) return hits;
            Vector3 dir = new Vector3(direction.x / len, direction.y / len, direction.z / len);
            foreach (BoxCollider box in Engine.Live<BoxCollider>())
            {
                if (!box.enabled) continue;
                int layer = box.gameObject.layer;
                if (layer < 0 || layer > 31 || (layerMask & (1 << layer)) == 0) continue;
                Transform t = box.transform;
                Vector3 o = t.InverseTransformPoint(origin);
                Vector3 d = t.InverseTransformPoint(origin + dir) - o;   // local change per world unit along the ray
                float tIn = float.NegativeInfinity, tOut = float.PositiveInfinity;
                int axis = -1; float side = 0f; bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float c = Get(box.center, i), half = MathF.Abs(Get(box.size, i)) * 0.5f;
                    float lo = c - half, hi = c + half, oi = Get(o, i), di = Get(d, i);
                    if (float.IsNaN(oi) || float.IsNaN(di)) { miss = true; break; }
                    if (MathF.Abs(di) < 1e-12f) { if (oi < lo || oi > hi) miss = true; continue; }
                    float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                    float s = -1f;
                    if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; s = 1f; }
                    if (t1 > tIn) { tIn = t1; axis = i; side = s; }
                    if (t2 < tOut) tOut = t2;
                    if (tIn > tOut) miss = true;
                }
                if (miss || axis < 0 || tIn < 0f || tIn > maxDistance) continue;
                float sc = Get(t.lossyScale, axis) < 0f ? -side : side;
                Vector3 n = t.TransformDirection(new Vector3(axis == 0 ? sc : 0f, axis == 1 ? sc : 0f, axis == 2 ? sc : 0f));
                float nl = Len(n);
                if (nl > 0f) n = new Vector3(n.x / nl, n.y / nl, n.z / nl);
                RaycastHit hit;
                hit.point = origin + dir * tIn;
                hit.normal = n;
                hit.distance = tIn;
                hit.collider = box;
                hits.Add(hit);
            }
            return hits;
        }
    }
}

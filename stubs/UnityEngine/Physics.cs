// Stand-in for the Unity engine: colliders, rigidbodies (gravity, forces, resting on static boxes, collision messages), layers and ray/line casts against the live box colliders.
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

    // A body of mass 1 under gravity: forces change its velocity, frozen axes stay still, and it
    // rests on the static box colliders it touches (see Physics.Step).
    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
        internal Vector3 m_Velocity, m_Force;
        internal readonly HashSet<Collider> m_Contacts = new HashSet<Collider>();

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (mode == ForceMode.Force || mode == ForceMode.Acceleration) m_Force += force;
            else m_Velocity += force;
        }

        // Along the line from the explosion to the body, weaker with distance, none beyond the radius.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 d = transform.position - explosionPosition;
            float dist = d.magnitude;
            // A radius of 0 gives no force at all here. Unity applies the full force at any
            // distance when the radius is 0.
            if (dist > 0f && dist <= explosionRadius) AddForce(d / dist * explosionForce * (1f - dist / explosionRadius));
        }

        internal bool Frozen(int axis) { return ((int)constraints & (2 << axis)) != 0; }

        internal void EngineTick(float dt)
        {
            Vector3 v = m_Velocity + (m_Force + Physics.s_Gravity) * dt;
            m_Force = Vector3.zero;
            if (Frozen(0)) v.x = 0f;
            if (Frozen(1)) v.y = 0f;
            if (Frozen(2)) v.z = 0f;
            m_Velocity = v;
            transform.position += v * dt;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
        /// <summary>
        /// Unity's RaycastHit.transform gives the attached Rigidbody's transform when the collider
        /// has one. This stub always gives the collider's own transform.
        /// </summary>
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
        internal static readonly Vector3 s_Gravity = new Vector3(0f, -9.81f, 0f);

        // One physics step: bodies move, then each body with an enabled box collider is pushed out
        // of the static boxes it overlaps (its velocity into them stopped), and both sides get
        // OnCollisionEnter / OnCollisionExit as touching begins and ends.
        internal static void Step(float dt)
        {
            var bodies = new List<Rigidbody>(Engine.Live<Rigidbody>());
            foreach (Rigidbody body in bodies) body.EngineTick(dt);
            var boxes = new List<KeyValuePair<BoxCollider, Bounds>>();
            foreach (BoxCollider box in Engine.Live<BoxCollider>())
                if (box.enabled && box.GetComponent<Rigidbody>() == null) boxes.Add(new KeyValuePair<BoxCollider, Bounds>(box, WorldBounds(box)));
            foreach (Rigidbody body in bodies)
            {
                BoxCollider own = body.GetComponent<BoxCollider>();
                var touching = new HashSet<Collider>();
                if (own != null && own.enabled)
                {
                    Bounds b = WorldBounds(own);
                    foreach (var other in boxes)
                    {
                        if (!b.Touches(other.Value)) continue;
                        touching.Add(other.Key);
                        if (body.Frozen(0) && body.Frozen(1) && body.Frozen(2)) continue;
                        PushOut(body, b, other.Value);
                        b = WorldBounds(own);
                    }
                }
                // Messages go out only when touching begins or ends. Unlike Unity, no
                // OnCollisionStay is sent on the steps in between.
                foreach (Collider c in touching)
                    if (body.m_Contacts.Add(c)) Contact(body, c, "OnCollisionEnter");
                foreach (Collider c in new List<Collider>(body.m_Contacts))
                    if (!touching.Contains(c)) { body.m_Contacts.Remove(c); Contact(body, c, "OnCollisionExit"); }
            }
        }

        static void Contact(Rigidbody body, Collider other, string message)
        {
            if (body.gameObject.IsLive) body.gameObject.SendMessage(message, new Collision(other.gameObject), SendMessageOptions.DontRequireReceiver);
            if (other.gameObject.IsLive) other.gameObject.SendMessage(message, new Collision(body.gameObject), SendMessageOptions.DontRequireReceiver);
        }

        // Out along the axis of least overlap; the velocity into the other box is stopped.
        static void PushOut(Rigidbody body, Bounds a, Bounds b)
        {
            int axis = -1; float depth = float.PositiveInfinity, sign = 0f;
            for (int i = 0; i < 3; i++)
            {
                float up = Get(b.max, i) - Get(a.min, i), down = Get(a.max, i) - Get(b.min, i);
                if (body.Frozen(i)) continue;
                if (up < depth) { depth = up; axis = i; sign = 1f; }
                if (down < depth) { depth = down; axis = i; sign = -1f; }
            }
            if (axis < 0 || depth <= 0f) return;
            Vector3 n = new Vector3(axis == 0 ? sign : 0f, axis == 1 ? sign : 0f, axis == 2 ? sign : 0f);
            body.transform.position += n * depth;
            float into = Vector3.Dot(body.m_Velocity, n);
            if (into < 0f) body.m_Velocity -= n * into;
        }

        struct Bounds
        {
            public Vector3 min, max;
            const float Skin = 0.01f;
            public bool Touches(Bounds o)
            {
                for (int i = 0; i < 3; i++)
                    if (Get(min, i) > Get(o.max, i) + Skin || Get(max, i) < Get(o.min, i) - Skin) return false;
                return true;
            }
        }

        static Bounds WorldBounds(BoxCollider box)
        {
            var b = new Bounds { min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = new Vector3(float.MinValue, float.MinValue, float.MinValue) };
            for (int k = 0; k < 8; k++)
            {
                Vector3 corner = box.center + new Vector3(((k & 1) - 0.5f) * box.size.x, ((k >> 1 & 1) - 0.5f) * box.size.y, ((k >> 2 & 1) - 0.5f) * box.size.z);
                Vector3 p = box.transform.TransformPoint(corner);
                b.min = new Vector3(MathF.Min(b.min.x, p.x), MathF.Min(b.min.y, p.y), MathF.Min(b.min.z, p.z));
                b.max = new Vector3(MathF.Max(b.max.x, p.x), MathF.Max(b.max.y, p.y), MathF.Max(b.max.z, p.z));
            }
            return b;
        }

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

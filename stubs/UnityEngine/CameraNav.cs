// Stand-in for the Unity engine: Camera projection, Screen size, a navmesh baked from tagged boxes, and a NavMeshAgent that walks in a straight line on it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 960;
        public static int height { get; set; } = 640;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;

        public static Camera main
        {
            get
            {
                foreach (Camera c in Engine.Live<Camera>())
                    if (c.enabled && c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }

        public static Camera mainCamera { get { return main; } }

        float Aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }
        float TanHalf { get { return MathF.Tan(fieldOfView * 0.5f * MathF.PI / 180f); } }

        // Camera space: +X right, +Y up, +Z along the view (rotation only, as Unity's view matrix).
        Vector3 ToWorld(Vector3 v) { Transform t = transform; return t.right * v.x + t.up * v.y + t.forward * v.z; }
        Vector3 ToLocal(Vector3 v) { Transform t = transform; return new Vector3(Vector3.Dot(v, t.right), Vector3.Dot(v, t.up), Vector3.Dot(v, t.forward)); }

        public Ray ViewportPointToRay(Vector3 position)
        {
            float x = position.x * 2f - 1f, y = position.y * 2f - 1f;
            Vector3 camPos = transform.position;
            if (orthographic)
            {
                Vector3 o = camPos + ToWorld(new Vector3(x * orthographicSize * Aspect, y * orthographicSize, nearClipPlane));
                return new Ray(o, transform.forward);
            }
            Vector3 local = new Vector3(x * TanHalf * Aspect * nearClipPlane, y * TanHalf * nearClipPlane, nearClipPlane);
            Vector3 dir = ToWorld(local);
            return new Ray(camPos + dir, dir);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float w = Screen.width > 0 ? Screen.width : 1, h = Screen.height > 0 ? Screen.height : 1;
            return ViewportPointToRay(new Vector3(position.x / w, position.y / h, position.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = ToLocal(position - transform.position);
            float sx, sy;
            if (orthographic) { sx = p.x / (orthographicSize * Aspect); sy = p.y / orthographicSize; }
            else
            {
                float z = MathF.Abs(p.z) < 1e-6f ? 1e-6f : p.z;
                sx = p.x / (z * TanHalf * Aspect); sy = p.y / (z * TanHalf);
            }
            return new Vector3((sx * 0.5f + 0.5f) * Screen.width, (sy * 0.5f + 0.5f) * Screen.height, p.z);
        }
    }

    public struct NavMeshHit { }

    // The navmesh is the top faces of the live box colliders whose tag the host has baked, each
    // tag on its navmesh layer.
    public static class NavMesh
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 }, { "Not Walkable", 1 }, { "Jump", 2 } };
        static readonly Dictionary<string, int> baked = new Dictionary<string, int>();

        public static int GetNavMeshLayerFromName(string layerName)
        {
            return layerName != null && layers.TryGetValue(layerName, out int i) ? i : -1;
        }

        // Host: objects with this tag are walkable on the named navmesh layer (a new name is
        // added after the others).
        public static void Bake(string tag, string layerName)
        {
            if (!layers.ContainsKey(layerName)) layers[layerName] = layers.Count;
            baked[tag] = layers[layerName];
        }

        // A point lies on the navmesh when it stands within reach above or below the top of a
        // baked box of an allowed layer.
        internal static bool OnMesh(Vector3 p, int mask)
        {
            foreach (BoxCollider box in Engine.Live<BoxCollider>())
            {
                if (!box.enabled || !baked.TryGetValue(box.gameObject.tag, out int layer) || (mask & (1 << layer)) == 0) continue;
                Vector3 local = box.transform.InverseTransformPoint(p) - box.center, half = box.size * 0.5f;
                Vector3 top = box.transform.TransformPoint(box.center + new Vector3(0f, half.y, 0f));
                if (MathF.Abs(local.x) <= half.x && MathF.Abs(local.z) <= half.z && MathF.Abs(p.y - top.y) <= 3f) return true;
            }
            return false;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        const float Acceleration = 8f;   // Unity's default; src/ sets none
        public bool updateRotation = true;
        public int walkableMask = -1;

        Vector3 destination, vel = Vector3.zero;
        bool hasPath, stopped;
        float remaining;

        public Vector3 velocity { get { return vel; } }
        public float remainingDistance { get { return remaining; } }

        // As in Unity 4, a new destination also resumes a stopped agent. A point off the agent's
        // navmesh is refused. The agent keeps to the level it stands on: it moves over x and z only.
        public bool SetDestination(Vector3 target)
        {
            if (!NavMesh.OnMesh(target, walkableMask)) return false;
            destination = target;
            stopped = false;
            remaining = Flat(target - transform.position).magnitude;
            hasPath = remaining > 0f;
            if (!hasPath) vel = Vector3.zero;
            return true;
        }

        static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0f, v.z); }

        public void Stop() { stopped = true; vel = Vector3.zero; }
        public void Resume() { stopped = false; }

        // A disabled agent drops its path, as Unity's does.
        internal override void OnEnabledChanged(bool value) { if (!value) { hasPath = false; remaining = 0f; vel = Vector3.zero; } }

        internal void EngineTick(float dt)
        {
            if (!enabled || stopped || !hasPath) return;
            Transform t = transform;
            Vector3 pos = t.position, d = Flat(destination - pos);
            // It speeds up at its acceleration and brakes so as to stop at the destination.
            float dist = d.magnitude;
            float now = MathF.Min(MathF.Min(speed, vel.magnitude + Acceleration * dt), MathF.Sqrt(2f * Acceleration * dist)), step = now * dt;
            if (dist > 0f)
            {
                Vector3 dir = d / dist;
                if (updateRotation) t.rotation = Quaternion.LookRotation(dir);
                vel = dir * now;
            }
            if (step >= dist)
            {
                t.position = new Vector3(destination.x, pos.y, destination.z);
                remaining = 0f; vel = Vector3.zero; hasPath = false;
            }
            else
            {
                t.position = pos + vel * dt;
                remaining = dist - step;
            }
        }
    }
}

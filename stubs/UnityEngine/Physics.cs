// Stand-in for Unity's colliders, Physics.Raycast (against the colliders' bounds), CharacterController and NavMeshAgent (moves straight to its destination) (engine not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags] public enum CollisionFlags { None = 0, Sides = 1 }

    public partial struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
    }


    public partial class Collider : Component
    {
        public bool enabled = true, isTrigger;
        internal virtual Bounds LocalBounds { get { return new Bounds(Vector3.zero, Vector3.zero); } }
        public Bounds bounds { get { var b = LocalBounds; return Physics.WorldBounds(transform, b.center, b.size); } }
    }
    public partial class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override Bounds LocalBounds { get { return new Bounds(center, size); } }
    }
    public partial class CapsuleCollider : Collider
    {
        public Vector3 center; public float radius = 0.5f, height = 2f; public int direction = 1;
        internal override Bounds LocalBounds { get { var s = Vector3.one * radius * 2f; s[direction] = Math.Max(height, radius * 2f); return new Bounds(center, s); } }
    }


    // Moves by what it is told; stops at nothing.
    public partial class CharacterController : Collider
    {
        public Vector3 center; public float radius = 0.5f, height = 2f, minMoveDistance = 0.001f;
        public CollisionFlags collisionFlags { get; private set; }
        internal override Bounds LocalBounds { get { return new Bounds(center, new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2)); } }
        public CollisionFlags Move(Vector3 motion)
        {
            if (motion.sqrMagnitude >= minMoveDistance * minMoveDistance) transform.position += motion;
            // The flags are always None in this stub, unlike Unity, which reports the sides, top
            // or bottom that the capsule touched during the move.
            collisionFlags = CollisionFlags.None;
            return collisionFlags;
        }
    }

    public static partial class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public static bool queriesHitTriggers { get; set; } = true;

        internal static Bounds WorldBounds(Transform t, Vector3 center, Vector3 size)
        {
            var m = t.localToWorldMatrix; var e = size * 0.5f; var b = new Bounds(m.MultiplyPoint3x4(center), Vector3.zero);
            for (int i = 0; i < 8; i++) b.Encapsulate(m.MultiplyPoint3x4(center + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z)));
            return b;
        }
        internal static bool Hit(Collider c, Ray ray, float maxDistance, ref RaycastHit hit)
        {
            var b = c.bounds; float d;
            if (b.Contains(ray.origin) || !b.IntersectRay(ray, out d) || d > maxDistance) return false;
            var p = ray.GetPoint(d); Vector3 n = Vector3.zero; float best = float.MaxValue; Vector3 mn = b.min, mx = b.max;
            for (int i = 0; i < 3; i++)
            {
                float a = Math.Abs(p[i] - mn[i]), z = Math.Abs(p[i] - mx[i]);
                if (a < best) { best = a; n = Vector3.zero; n[i] = -1; }
                if (z < best) { best = z; n = Vector3.zero; n[i] = 1; }
            }
            hit = new RaycastHit { point = p, distance = d, collider = c };
            return true;
        }
        static List<RaycastHit> Cast(Ray ray, float maxDistance, int layerMask)
        {
            var l = new List<RaycastHit>();
            foreach (var go in EngineLoop.s_objects.ToArray())
            {
                if (go.m_destroyed || !go.activeInHierarchy || ((1 << go.layer) & layerMask) == 0) continue;
                foreach (var comp in go.m_comps)
                {
                    var c = comp as Collider;
                    if (c == null || !c.enabled || c.m_destroyed) continue;
                    if (c.isTrigger && !queriesHitTriggers) continue;
                    var h = new RaycastHit(); if (Hit(c, ray, maxDistance, ref h)) l.Add(h);
                }
            }
            l.Sort((a, b) => a.distance.CompareTo(b.distance));
            return l;
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var l = Cast(ray, maxDistance, layerMask); hitInfo = l.Count > 0 ? l[0] : new RaycastHit(); return l.Count > 0;
        }
    }


    // Walks straight toward its destination at its speed each frame (no navigation mesh here).
    public partial class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, angularSpeed = 120f, acceleration = 8f, stoppingDistance, baseOffset, height = 2f;
        public bool updatePosition = true, updateRotation = true;
        [NonSerialized] Vector3 m_dest;
        [NonSerialized] bool m_hasPath, m_destSet, m_stopped;
        internal override bool NeedsTick { get { return true; } }
        public Vector3 destination { get { return m_destSet ? m_dest : transform.position; } set { SetDestination(value); } }
        /// <summary>
        /// This stub always returns true, unlike Unity, which returns false when the destination
        /// cannot be requested, for instance when the agent is not on a navigation mesh.
        /// </summary>
        public bool SetDestination(Vector3 target) { m_dest = target; m_hasPath = m_destSet = true; return true; }
        public void Stop() { m_stopped = true; }
        // A disabled agent leaves its path and its stop behind: enabled again, it follows the next destination.
        internal override void OnEngineDisable() { m_hasPath = m_stopped = false; }
        internal override void EngineTick()
        {
            if (!m_hasPath || m_stopped) return;
            // The agent moves at full speed from the first frame, and acceleration and baseOffset
            // are never read; Unity's agent speeds up by its acceleration.
            var pos = transform.position; var d = m_dest - pos; float dist = d.magnitude, step = speed * Time.deltaTime;
            if (dist <= Math.Max(step, stoppingDistance))
            {
                if (updatePosition && dist <= step) transform.position = m_dest;
                m_hasPath = false;
                return;
            }
            var dir = d / dist;
            if (updatePosition) transform.position = pos + dir * step;
            var flat = new Vector3(dir.x, 0, dir.z);
            if (updateRotation && flat.sqrMagnitude > 1e-8f)
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(flat), angularSpeed * Time.deltaTime);
        }
    }
}

// Stands in for the Unity engine: colliders as axis-aligned boxes, bodies, wheels, agents and the physics queries.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        internal virtual Vector3 extents { get { Vector3 s = transform.lossyScale; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2f; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 extents { get { Vector3 e = base.extents; return new Vector3(e.x * Math.Abs(size.x), e.y * Math.Abs(size.y), e.z * Math.Abs(size.z)); } }
    }

    public struct RaycastHit
    {
        internal int axis;
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        /// <summary>
        /// A miss throws here, where Unity gives null; Unity also gives an attached Rigidbody's
        /// transform first.
        /// </summary>
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(origin, direction, out hitInfo, float.PositiveInfinity); }
        /// <summary>
        /// This uses every layer, while Unity's default mask leaves out the Ignore Raycast layer.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Cast(origin, direction, Vector3.zero, out hitInfo, maxDistance, ~0, null); }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return SphereCast(origin, radius, direction, out hitInfo, maxDistance, ~0); }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            // The sphere sweeps as a cube of half-size radius, so near box corners it hits where
            // Unity's sphere passes.
            return Cast(origin, direction, Vector3.one * radius, out hitInfo, maxDistance, layerMask, null);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider c in Colliders())
            {
                Vector3 center = c.transform.position, e = c.extents, d = position - center;
                Vector3 nearest = center + new Vector3(Mathf.Clamp(d.x, -e.x, e.x), Mathf.Clamp(d.y, -e.y, e.y), Mathf.Clamp(d.z, -e.z, e.z));
                if (Vector3.Distance(nearest, position) <= radius) found.Add(c);
            }
            return found.ToArray();
        }

        static IEnumerable<Collider> Colliders()
        {
            foreach (Collider c in Host.Live<Collider>())
                if (c.enabled) yield return c;
        }

        /// <summary>The nearest box, grown by grow, that the ray enters within maxDistance; a box the ray starts inside is not hit.</summary>
        internal static bool Cast(Vector3 origin, Vector3 direction, Vector3 grow, out RaycastHit hit, float maxDistance, int layerMask, Collider skip)
        {
            hit = new RaycastHit();
            Vector3 d = direction.normalized;
            foreach (Collider c in Colliders())
            {
                if (c == skip || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector3 e = c.extents + grow, center = c.transform.position;
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                int axis = -1;
                for (int i = 0; i < 3 && enter <= exit; i++)
                {
                    if (Math.Abs(d[i]) < 1e-9f)
                    {
                        if (Math.Abs(origin[i] - center[i]) > e[i]) exit = float.NegativeInfinity;
                        continue;
                    }
                    float t1 = (center[i] - e[i] - origin[i]) / d[i], t2 = (center[i] + e[i] - origin[i]) / d[i];
                    if (Math.Min(t1, t2) > enter) { enter = Math.Min(t1, t2); axis = i; }
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter > exit || enter < -1e-4f || enter > maxDistance || (hit.collider != null && enter >= hit.distance)) continue;
                hit = new RaycastHit { collider = c, distance = Math.Max(enter, 0f), point = origin + d * Math.Max(enter, 0f), axis = axis };
            }
            return hit.collider != null;
        }
    }

    /// <summary>Moves each frame under gravity and the forces added, unless kinematic; it collides with nothing.</summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1f;
        public Vector3 centerOfMass, velocity;
        Vector3 force;

        public void AddForce(Vector3 f) { force += f; }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = transform.position - explosionPosition;
            if (away.magnitude <= explosionRadius) force += away.normalized * explosionForce * (1f - away.magnitude / explosionRadius);
        }

        internal override void Step(float dt)
        {
            if (!isKinematic)
            {
                if (useGravity) velocity += new Vector3(0f, -9.81f, 0f) * dt;
                velocity += force / mass * dt;
                transform.position += velocity * dt;
            }
            force = Vector3.zero;
        }
    }

    /// <summary>A box that Move sweeps through the other colliders; it stops at the first in the way.</summary>
    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        public void Move(Vector3 motion)
        {
            RaycastHit hit;
            isGrounded = false;
            if (Physics.Cast(transform.position, motion, extents, out hit, motion.magnitude, ~0, this))
            {
                transform.position += motion.normalized * Math.Max(hit.distance - 0.001f, 0f);
                isGrounded = hit.axis == 1 && motion.y < 0f;
            }
            else transform.position += motion;
        }
    }

    /// <summary>Its rpm follows the motor torque and falls to zero under the brake torque.</summary>
    public class WheelCollider : Component
    {
        public float steerAngle, motorTorque, brakeTorque;
        public float rpm { get; private set; }

        internal override void Step(float dt)
        {
            rpm += motorTorque * dt;
            float braking = Math.Min(Math.Abs(rpm), brakeTorque * dt);
            rpm -= Math.Sign(rpm) * braking;
        }
    }

    /// <summary>Walks its object straight to the destination at its speed; there is no navigation mesh.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            // This always reports success; Unity returns false when the request fails.
            destination = target;
            return true;
        }

        internal override void Step(float dt)
        {
            if (enabled && destination.HasValue) transform.position = Vector3.MoveTowards(transform.position, destination.Value, speed * dt);
        }
    }
}

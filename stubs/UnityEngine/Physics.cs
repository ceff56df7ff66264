// Stand-in for the Unity engine's physics: plain motion under gravity, boxes, casts and contacts. Bodies pass
// through each other; wheel colliders push, brake and steer the body they belong to.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        const float WheelBase = 2.5f;
        public float mass = 1f;
        public float drag;
        public Vector3 velocity;
        Vector3 force;

        public void AddRelativeForce(float x, float y, float z)
        {
            AddRelativeForce(new Vector3(x, y, z));
        }

        public void AddRelativeForce(Vector3 relativeForce)
        {
            force += transform.rotation * relativeForce;
        }

        /// <summary>
        /// Empty here, so torque never turns the body, whereas Unity applies it as angular
        /// acceleration.
        /// </summary>
        public void AddTorque(Vector3 torque)
        {
        }

        internal void Step(float dt)
        {
            velocity += force / mass * dt + Vector3.down * 9.81f * dt;
            force = Vector3.zero;
            List<WheelCollider> wheels = Engine.Tree(gameObject).SelectMany(g => g.components).OfType<WheelCollider>().ToList();
            // Unlike Unity's WheelCollider, which models suspension and tyre friction per wheel,
            // this sums motor and brake torque over every wheel in the body's tree, steers by the
            // largest angle, then sets velocity straight along forward, dropping sideways and
            // vertical motion.
            if (wheels.Count > 0)
            {
                float speed = Vector3.Dot(velocity, transform.forward) + wheels.Sum(w => w.motorTorque / w.radius) / mass * dt;
                float brake = wheels.Sum(w => w.brakeTorque / w.radius) / mass * dt;
                float steer = wheels.Select(w => w.steerAngle).OrderBy(a => -Math.Abs(a)).First();
                speed = speed > 0f ? Math.Max(0f, speed - brake) : Math.Min(0f, speed + brake);
                transform.Rotate(0f, (float)(speed * dt * Math.Tan(steer * Math.PI / 180.0) / WheelBase * 180.0 / Math.PI), 0f);
                velocity = transform.forward * speed;
            }
            velocity = velocity * Math.Max(0f, 1f - drag * dt);
            Vector3 p = transform.position + velocity * dt;
            // A ground plane at y = 0 stops falling bodies here; Unity has none unless a collider
            // provides it.
            if (p.y < 0f)
            {
                p.y = 0f;
                velocity.y = Math.Max(0f, velocity.y);
            }
            transform.position = p;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);

        /// <summary>
        /// Gives an axis-aligned box around the rotated one and ignores scale, where Unity's
        /// BoxCollider is an oriented box scaled by its transform.
        /// </summary>
        internal void Bounds(float grow, out Vector3 min, out Vector3 max)
        {
            Quaternion r = transform.rotation;
            Vector3 a = r * Vector3.right, b = r * Vector3.up, c = r * Vector3.forward;
            Vector3 half = new Vector3(
                Math.Abs(a.x) * size.x + Math.Abs(b.x) * size.y + Math.Abs(c.x) * size.z,
                Math.Abs(a.y) * size.x + Math.Abs(b.y) * size.y + Math.Abs(c.y) * size.z,
                Math.Abs(a.z) * size.x + Math.Abs(b.z) * size.y + Math.Abs(c.z) * size.z) / 2f + new Vector3(grow, grow, grow);
            Vector3 middle = transform.TransformPoint(center);
            min = middle - half;
            max = middle + half;
        }
    }

    public class WheelCollider : Collider
    {
        public float radius = 0.5f;
        public float steerAngle;
        public float motorTorque;
        public float brakeTorque;

        /// <summary>
        /// Returns the wheel's own transform; Unity's pose also includes suspension travel and
        /// wheel spin.
        /// </summary>
        public void GetWorldPose(out Vector3 position, out Quaternion rotation)
        {
            position = transform.position;
            rotation = transform.rotation;
        }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Physics
    {
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        static List<BoxCollider> Boxes()
        {
            return Engine.Live().OfType<BoxCollider>().ToList();
        }

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            return SphereCast(ray.origin, 0f, ray.direction, out hit, maxDistance);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            return SphereCast(origin, 0f, direction, out hit, maxDistance);
        }

        /// <summary>
        /// Casts against the boxes of active colliders that are not triggers, each grown by the
        /// radius, nearest first, skipping a box that holds the origin.
        /// </summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            direction.Normalize();
            hit = new RaycastHit();
            float best = maxDistance;
            foreach (BoxCollider box in Boxes().Where(b => !b.isTrigger))
            {
                Vector3 min, max;
                box.Bounds(radius, out min, out max);
                float near = 0f, far = float.MaxValue;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    float o = Axis(origin, i), d = Axis(direction, i), lo = Axis(min, i), hi = Axis(max, i);
                    inside &= o > lo && o < hi;
                    if (Math.Abs(d) < 1e-8f)
                    {
                        far = o < lo || o > hi ? -1f : far;
                        continue;
                    }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (!inside && near <= far && near <= best)
                {
                    best = near;
                    hit = new RaycastHit { collider = box, distance = near, point = origin + direction * near };
                }
            }
            return hit.collider != null;
        }

        static float Axis(Vector3 v, int i)
        {
            return i == 0 ? v.x : i == 1 ? v.y : v.z;
        }

        static bool Related(GameObject a, GameObject b)
        {
            return Engine.Tree(a).Contains(b) || Engine.Tree(b).Contains(a);
        }

        internal static void Step()
        {
            foreach (Rigidbody body in Engine.Live().OfType<Rigidbody>().ToList())
            {
                body.Step(Time.fixedDeltaTime);
            }
            List<BoxCollider> boxes = Boxes();
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                Vector3 amin, amax;
                boxes[i].Bounds(0f, out amin, out amax);
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    Vector3 bmin, bmax;
                    b.Bounds(0f, out bmin, out bmax);
                    bool overlap = amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
                    bool trigger = a.isTrigger || b.isTrigger;
                    // Unlike Unity, a trigger pair fires here with no Rigidbody on either side,
                    // and OnCollisionStay, OnTriggerStay and OnCollisionExit are never sent.
                    if (!overlap || !trigger && a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null || Related(a.gameObject, b.gameObject))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                    {
                        Contact(a, b, trigger ? "OnTriggerEnter" : "OnCollisionEnter");
                    }
                }
            }
            foreach (var pair in touching.Where(p => !now.Contains(p) && Object.Alive(p.Item1) && Object.Alive(p.Item2)).ToList())
            {
                Contact(pair.Item1, pair.Item2, pair.Item1.isTrigger || pair.Item2.isTrigger ? "OnTriggerExit" : null);
            }
            touching = now;
        }

        static void Contact(BoxCollider a, BoxCollider b, string message)
        {
            if (message == "OnCollisionEnter")
            {
                Engine.Send(a.gameObject, message, new Collision { gameObject = b.gameObject });
                Engine.Send(b.gameObject, message, new Collision { gameObject = a.gameObject });
            }
            else if (message != null)
            {
                Engine.Send(a.gameObject, message, b);
                Engine.Send(b.gameObject, message, a);
            }
        }
    }
}

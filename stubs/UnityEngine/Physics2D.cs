// Stand-in for Unity's 2D physics (Rigidbody2D, Collider2D, CircleCollider2D, BoxCollider2D, Collision2D): bodies move by velocity and bounce off colliders that have no body.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        /// <summary>
        /// This stub never applies gravity, unlike Unity, where a Rigidbody2D is pulled by
        /// Physics2D.gravity times its gravityScale, which is 1 by default.
        /// </summary>
        public Vector2 velocity;
        public bool simulated = true;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get; internal set; }
        public Collider2D collider { get; internal set; }
    }

    /// <summary>
    /// One fixed step: each simulated body moves by velocity × dt (in a few sub-steps); its first
    /// enabled non-trigger CircleCollider2D is tested against the enabled non-trigger colliders
    /// that have no Rigidbody2D (axis-aligned boxes of size × lossyScale, circles of radius ×
    /// the larger |lossyScale|, centred on the object's position). On overlap the circle is pushed
    /// out, its velocity reflected on the normal, and OnCollisionEnter2D goes to the body's
    /// object (at most one contact per body per step).
    /// </summary>
    internal static class Physics2DWorld
    {
        internal static void Step(float dt)
        {
            // Only colliders with no Rigidbody2D are obstacles, so two bodies never touch each
            // other here, unlike Unity, where bodies collide with bodies.
            List<Collider2D> statics = Engine.s_Colliders.FindAll(c => !c.m_Destroyed && Engine.IsLive(c.gameObject) && c.gameObject.GetComponentInParent<Rigidbody2D>() == null);
            foreach (Rigidbody2D body in Engine.s_Bodies.ToArray())
            {
                if (body.m_Destroyed || !body.simulated || !Engine.IsLive(body.gameObject) || !body.gameObject.activeInHierarchy)
                {
                    continue;
                }
                StepBody(body, statics, dt);
            }
        }

        static bool Solid(Collider2D c) => !c.m_Destroyed && c.enabled && !c.isTrigger && c.gameObject.activeInHierarchy;
        static float MaxAbsScale(Transform t) => Math.Max(Math.Abs(t.lossyScale.x), Math.Abs(t.lossyScale.y));

        static void StepBody(Rigidbody2D body, List<Collider2D> statics, float dt)
        {
            Transform t = body.transform;
            Vector3 start = t.position;
            Vector2 p = start;
            Vector2 v = body.velocity;
            // Only a circle collider on the body takes part, so a body with only a BoxCollider2D
            // passes through everything, unlike Unity.
            CircleCollider2D circle = Array.Find(body.GetComponents<CircleCollider2D>(), Solid);
            float r = circle != null ? circle.radius * MaxAbsScale(t) : 0f;
            int subSteps = r > 0f ? Math.Max(1, Math.Min(16, (int)Math.Ceiling(v.magnitude * dt / (r * 0.5f)))) : 1;

            Collider2D hit = null;
            for (int i = 0; i < subSteps && hit == null; i++)
            {
                p += v * (dt / subSteps);
                if (r <= 0f)
                {
                    continue;
                }
                float deepest = 0f;
                Vector2 normal = Vector2.zero;
                foreach (Collider2D other in statics)
                {
                    if (!Solid(other))
                    {
                        continue;
                    }
                    Vector2 n;
                    float depth;
                    if (Overlap(p, r, other, out n, out depth) && depth > deepest)
                    {
                        deepest = depth;
                        normal = n;
                        hit = other;
                    }
                }
                if (hit != null)
                {
                    p += normal * deepest;
                    float along = Vector2.Dot(v, normal);
                    if (along < 0f)
                    {
                        // The bounce keeps full speed along the normal, unlike Unity, where the
                        // default material has bounciness 0 and the body does not rebound.
                        v -= normal * (2f * along);
                    }
                }
            }

            t.position = new Vector3(p.x, p.y, start.z);
            body.velocity = v;
            if (hit != null)
            {
                Collision2D collision = new Collision2D
                {
                    gameObject = hit.gameObject,
                    transform = hit.transform,
                    collider = hit,
                };
                // Only the body's object gets the message, unlike Unity, which also sends
                // OnCollisionEnter2D to the object that was hit.
                Engine.SendToComponents(body.gameObject, "OnCollisionEnter2D", collision);
            }
        }

        static bool Overlap(Vector2 p, float r, Collider2D other, out Vector2 normal, out float depth)
        {
            normal = Vector2.zero;
            depth = 0f;
            Vector2 centre = other.transform.position;
            if (other is CircleCollider2D otherCircle)
            {
                float reach = r + otherCircle.radius * MaxAbsScale(other.transform);
                Vector2 d = p - centre;
                float distance = d.magnitude;
                if (distance >= reach)
                {
                    return false;
                }
                normal = distance > 1e-6f ? d / distance : Vector2.up;
                depth = reach - distance;
                return true;
            }
            if (other is BoxCollider2D box)
            {
                Vector3 scale = other.transform.lossyScale;
                // The box ignores its object's rotation, unlike Unity, where a BoxCollider2D turns
                // with its Transform.
                float hx = Math.Abs(box.size.x * scale.x) / 2f;
                float hy = Math.Abs(box.size.y * scale.y) / 2f;
                Vector2 local = p - centre;
                if (Math.Abs(local.x) <= hx && Math.Abs(local.y) <= hy)
                {
                    // Centre inside the box: out through the nearest side.
                    float outX = hx - Math.Abs(local.x);
                    float outY = hy - Math.Abs(local.y);
                    if (outX < outY)
                    {
                        normal = new Vector2(local.x < 0f ? -1f : 1f, 0f);
                        depth = outX + r;
                    }
                    else
                    {
                        normal = new Vector2(0f, local.y < 0f ? -1f : 1f);
                        depth = outY + r;
                    }
                    return true;
                }
                Vector2 closest = new Vector2(Mathf.Clamp(local.x, -hx, hx), Mathf.Clamp(local.y, -hy, hy));
                Vector2 d = local - closest;
                float distance = d.magnitude;
                if (distance >= r)
                {
                    return false;
                }
                normal = d / distance;
                depth = r - distance;
                return true;
            }
            return false;
        }
    }
}

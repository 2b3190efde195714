// Stand-in for Unity's engine: plain sphere physics, navigation and the camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;
        internal virtual float Radius => 0;
        /// <summary>The Rigidbody this collider moves with: its own object's, else the nearest parent's.</summary>
        internal GameObject Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent) if (t.GetComponent<Rigidbody>() != null) return t.gameObject;
                return gameObject;
            }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        /// <summary>
        /// Uses local scale only, whereas Unity scales the radius by the world (lossy) scale.
        /// </summary>
        internal override float Radius { get { Vector3 s = transform.localScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
    }

    public class Collision
    {
        public Collider collider;
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;
        public void AddForce(Vector3 force, ForceMode mode) => velocity += mode == ForceMode.Impulse ? force / mass : force * Time.fixedDeltaTime / mass;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>One physics step: moves navigation agents, then sends the contact messages.</summary>
        internal static void Step()
        {
            // Agents head straight at the destination at full speed, with no path, obstacles or
            // acceleration as in Unity.
            foreach (AI.NavMeshAgent a in Engine.components.OfType<AI.NavMeshAgent>().Where(a => a.enabled && a.gameObject.activeInHierarchy).ToList())
                a.transform.position = Vector3.MoveTowards(a.transform.position, a.destination, a.speed * Time.fixedDeltaTime);
            List<Collider> all = Engine.components.OfType<Collider>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    // Contacts are reported even when neither collider has a Rigidbody, which
                    // Unity needs on at least one side.
                    if (a.Body == b.Body || Vector3.Distance(a.transform.position, b.transform.position) > a.Radius + b.Radius) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        Engine.SendToObject(a.Body, "OnTriggerEnter", b);
                        Engine.SendToObject(b.Body, "OnTriggerEnter", a);
                    }
                    else
                    {
                        // Only the enter message is sent for solid contacts; Unity also sends
                        // OnCollisionStay and OnCollisionExit.
                        Engine.SendToObject(a.Body, "OnCollisionEnter", new Collision { collider = b });
                        Engine.SendToObject(b.Body, "OnCollisionEnter", new Collision { collider = a });
                    }
                }
            foreach (var (a, b) in touching.Where(p => !now.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger) && p.Item1 && p.Item2))
            {
                Engine.SendToObject(a.Body, "OnTriggerExit", b);
                Engine.SendToObject(b.Body, "OnTriggerExit", a);
            }
            touching = now;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000;
        public float aspect => (float)Screen.width / Screen.height;
        public static Camera main => Engine.components.OfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera" && c.gameObject.activeInHierarchy);
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination;
    }

    public class NavMeshObstacle : Behaviour { }
}

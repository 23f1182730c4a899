// Stand-in for the game engine (it cannot run here): overlap physics by axis-aligned bounds, with
// the trigger and collision messages, and navigation agents that move straight to their goal.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        internal abstract Vector3 Extents();

        internal Vector3 Center()
        {
            return transform.position + Vector3.Scale(center, transform.lossyScale);
        }

        internal bool Live()
        {
            return enabled && !destroyed && gameObject.activeInHierarchy;
        }
    }

    public sealed class SphereCollider : Collider
    {
        public float radius = 0.5f;

        /// <summary>
        /// The sphere is tested as a cube of half side radius times the largest scale, so it meets
        /// more than a real sphere does. For example, two spheres of radius 0.5 at an offset of
        /// (0.9, 0.9, 0) overlap here, because each axis gives 0.9 ≤ 1, although their centres are
        /// about 1.27 apart.
        /// </summary>
        internal override Vector3 Extents()
        {
            Vector3 scale = transform.lossyScale;
            return Vector3.one * radius * Math.Max(Math.Abs(scale.x), Math.Max(Math.Abs(scale.y), Math.Abs(scale.z)));
        }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        /// <summary>
        /// The box is never rotated here, whereas Unity turns it with the transform's rotation.
        /// </summary>
        internal override Vector3 Extents()
        {
            Vector3 scaled = Vector3.Scale(size, transform.lossyScale) * 0.5f;
            return new Vector3(Math.Abs(scaled.x), Math.Abs(scaled.y), Math.Abs(scaled.z));
        }
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezeRotation = 112
    }

    public enum ForceMode
    {
        Force
    }

    /// <summary>
    /// Mass 1 and no gravity: its velocity moves it while it is not kinematic.
    /// </summary>
    public sealed class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;

        /// <summary>
        /// One step of force away from and up from the centre.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            // Radius, upwards modifier and mode are ignored and the force does not fall off. For
            // example, with force 10, a fixedDeltaTime of 0.02 and the body due east of the
            // centre, (1, 1, 0) is normalized and the velocity gains about (0.141, 0.141, 0).
            // Unity weakens the force with distance and leaves bodies beyond the radius untouched.
            Vector3 away = transform.position - explosionPosition;
            away.y = 0;
            velocity += (away.normalized + Vector3.up).normalized * explosionForce * Time.fixedDeltaTime;
        }

        internal void Move()
        {
            // Only the velocity moves the body here. Rotation constraints and angularVelocity are
            // never applied, and nothing pushes overlapping bodies apart, so colliders pass
            // through one another.
            Vector3 step = velocity * Time.fixedDeltaTime;
            step.x = (constraints & RigidbodyConstraints.FreezePositionX) != 0 ? 0 : step.x;
            step.y = (constraints & RigidbodyConstraints.FreezePositionY) != 0 ? 0 : step.y;
            step.z = (constraints & RigidbodyConstraints.FreezePositionZ) != 0 ? 0 : step.z;
            transform.position += step;
        }
    }

    public sealed class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics
    {
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        private static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
        {
            if (ignore)
            {
                ignored.Add((collider1, collider2));
                ignored.Add((collider2, collider1));
            }
            else
            {
                ignored.Remove((collider1, collider2));
                ignored.Remove((collider2, collider1));
            }
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Live().FindAll(c =>
            {
                Vector3 centre = c.Center(), extents = c.Extents();
                var closest = new Vector3(Math.Clamp(position.x, centre.x - extents.x, centre.x + extents.x), Math.Clamp(position.y, centre.y - extents.y, centre.y + extents.y), Math.Clamp(position.z, centre.z - extents.z, centre.z + extents.z));
                return Vector3.Distance(closest, position) <= radius;
            }).ToArray();
        }

        private static List<Collider> Live()
        {
            var found = new List<Collider>();
            foreach (GameObject o in PlayerLoop.objects)
            {
                foreach (Component component in o.components)
                {
                    if (component is Collider collider && collider.Live())
                    {
                        found.Add(collider);
                    }
                }
            }
            return found;
        }

        private static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.Center() - b.Center(), ea = a.Extents(), eb = b.Extents();
            return Math.Abs(d.x) <= ea.x + eb.x && Math.Abs(d.y) <= ea.y + eb.y && Math.Abs(d.z) <= ea.z + eb.z;
        }

        internal static void Reset()
        {
            touching.Clear();
            ignored.Clear();
        }

        /// <summary>
        /// Moves the bodies, then sends each pair that starts to overlap OnTriggerEnter on both
        /// sides when either is a trigger (one of them needs a body), else OnCollisionEnter (one of
        /// them needs a body that is not kinematic).
        /// </summary>
        internal static void Step()
        {
            foreach (GameObject o in PlayerLoop.objects)
            {
                Rigidbody body = o.GetComponent<Rigidbody>();
                if (body != null && !body.isKinematic && o.activeInHierarchy)
                {
                    body.Move();
                }
            }
            List<Collider> colliders = Live();
            var now = new HashSet<(Collider, Collider)>();
            var entering = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var pair = (colliders[i], colliders[j]);
                    if (colliders[i].gameObject != colliders[j].gameObject && !ignored.Contains(pair) && Overlap(colliders[i], colliders[j]))
                    {
                        now.Add(pair);
                        if (!touching.Contains(pair))
                        {
                            entering.Add(pair);
                        }
                    }
                }
            }
            // Only pairs that start to overlap get a message. Unity also sends Stay messages while
            // a pair keeps touching and Exit messages when it separates.
            touching = now;
            foreach ((Collider a, Collider b) in entering)
            {
                if (!a.Live() || !b.Live())
                {
                    continue;
                }
                Rigidbody bodyA = a.GetComponent<Rigidbody>(), bodyB = b.GetComponent<Rigidbody>();
                if (a.isTrigger || b.isTrigger)
                {
                    if (bodyA != null || bodyB != null)
                    {
                        PlayerLoop.SendToObject(a.gameObject, "OnTriggerEnter", b);
                        PlayerLoop.SendToObject(b.gameObject, "OnTriggerEnter", a);
                    }
                }
                else if ((bodyA != null && !bodyA.isKinematic) || (bodyB != null && !bodyB.isKinematic))
                {
                    PlayerLoop.SendToObject(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                    PlayerLoop.SendToObject(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                }
            }
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// Moves straight toward its destination at its speed while enabled and not stopped, and keeps
    /// its radius clear of the other agents, as the engine's avoidance does.
    /// </summary>
    public sealed class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float acceleration = 8f;
        public float radius = 0.5f;
        [NonSerialized] private bool hasDestination, stopped;
        [NonSerialized] private Vector3 destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasDestination = true;
            // Always true here, even for a target that cannot be reached, whereas Unity returns
            // false when it cannot request a path.
            return true;
        }

        public void Stop()
        {
            stopped = true;
        }

        private float Reach()
        {
            return radius * Math.Abs(transform.lossyScale.x);
        }

        internal static void Step()
        {
            var agents = new List<NavMeshAgent>();
            foreach (GameObject o in PlayerLoop.objects)
            {
                NavMeshAgent agent = o.GetComponent<NavMeshAgent>();
                if (agent != null && o.activeInHierarchy)
                {
                    agents.Add(agent);
                }
            }
            foreach (NavMeshAgent agent in agents)
            {
                if (!agent.enabled || !agent.hasDestination || agent.stopped)
                {
                    continue;
                }
                // The agent moves at full speed from the first frame, because acceleration is
                // never read, whereas Unity speeds up at that rate.
                agent.transform.position = Vector3.MoveTowards(agent.transform.position, agent.destination, agent.speed * Time.deltaTime);
                foreach (NavMeshAgent other in agents)
                {
                    Vector3 apart = agent.transform.position - other.transform.position;
                    apart.y = 0;
                    float clearance = agent.Reach() + other.Reach();
                    if (other != agent && apart.magnitude < clearance)
                    {
                        Vector3 away = apart.magnitude > 1e-4f ? apart.normalized : Vector3.right;
                        agent.transform.position += away * (clearance - apart.magnitude);
                    }
                }
            }
        }
    }
}

// Stand-in for Unity's physics and navigation: spheres only, a Rigidbody that integrates its velocity with drag,
// raycasts, trigger enter messages, and a NavMeshAgent that walks straight to its destination on flat ground.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        VelocityChange = 2
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float drag { get; set; }

        // The game only pushes with ForceMode.VelocityChange.
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
    }

    public class Collider : Component
    {
        public bool isTrigger { get; set; }
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        const float SleepSpeed = 0.05f;
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            direction = direction.normalized;
            foreach (var sphere in Object.FindObjectsOfType<SphereCollider>().Where(s => (layerMask & (1 << s.gameObject.layer)) != 0))
            {
                var toCentre = sphere.transform.position - origin;
                var along = Vector3.Dot(toCentre, direction);
                var offAxis = toCentre.sqrMagnitude - along * along;
                var radius2 = sphere.radius * sphere.radius;
                if (toCentre.sqrMagnitude <= radius2 || along < 0 || offAxis > radius2)
                    continue;
                var distance = along - Mathf.Sqrt(radius2 - offAxis);
                if (distance <= maxDistance && (hitInfo.collider == null || distance < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = sphere, distance = distance };
            }
            return hitInfo.collider != null;
        }

        internal static void Step(float dt)
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody>())
            {
                body.velocity *= System.Math.Max(0, 1 - body.drag * dt);
                if (body.velocity.magnitude < SleepSpeed)
                    body.velocity = Vector3.zero;
                else
                    body.transform.position += body.velocity * dt;
            }

            // No Rigidbody is needed and no OnTriggerExit or OnTriggerStay is sent, unlike Unity.
            // Gravity is not applied either.
            var spheres = Object.FindObjectsOfType<SphereCollider>();
            foreach (var a in spheres)
                foreach (var b in spheres.Where(b => b != a && (a.isTrigger || b.isTrigger)))
                {
                    var overlap = Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius;
                    if (!overlap)
                        touching.Remove((a, b));
                    else if (touching.Add((a, b)))
                        StandIn.Send(a.gameObject, "OnTriggerEnter", b);
                }
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        Vector3? target;

        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        public float remainingDistance => target is { } t ? Vector3.Distance(transform.position, t) : 0;

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            return true;
        }

        internal static void Step(float dt)
        {
            // Agents move straight at constant speed here, with no acceleration or turning.
            foreach (var agent in Object.FindObjectsOfType<NavMeshAgent>())
                if (agent.target is { } t && agent.remainingDistance > agent.stoppingDistance)
                    agent.transform.position = Vector3.MoveTowards(agent.transform.position, t, agent.speed * dt);
        }
    }

    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        // The ground is flat and open at y = 0.
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            // Here maxDistance and areaMask are ignored and the result is always true.
            hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0, sourcePosition.z) };
            return true;
        }
    }
}

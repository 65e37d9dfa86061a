/*
 * Stand-in for the engine's physics: bodies with a velocity and an impulse, and a step that moves
 * every active, non-kinematic body under gravity. It detects no collision: the host example sends
 * OnCollisionEnter and OnTriggerExit with the Collision or Collider. Not the engine's code.
 */
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;

        /// <summary>An impulse on a body of mass 1.</summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
        public void AddTorque(Vector3 torque, ForceMode mode) => angularVelocity += torque;
    }

    public class Collider : Component
    {
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public ContactPoint[] contacts;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        internal static void Step()
        {
            foreach (Rigidbody body in Engine.Active().SelectMany(g => g.GetComponents<Rigidbody>()).ToList())
            {
                if (body.isKinematic) continue;
                body.velocity += gravity * Time.deltaTime;
                body.transform.position += body.velocity * Time.deltaTime;
            }
        }
    }
}

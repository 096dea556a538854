// A stand-in for Unity's navigation: the nav mesh is the flat ground y = 0, and paths are straight.
using System;

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        /// <summary>
        /// Puts the point onto the ground when it lies within maxDistance of it.
        /// </summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0f, sourcePosition.z) };
            return Math.Abs(sourcePosition.y) <= maxDistance;
        }
    }

    /// <summary>
    /// Moves its transform straight toward the destination at speed each frame while not stopped.
    /// </summary>
    public class NavMeshAgent : Component
    {
        public float speed;
        public float acceleration;
        public float angularSpeed;
        public bool updateRotation = true;
        public bool isStopped;

        private bool hasPath;

        public bool pathPending => false;
        public Vector3 destination { get; private set; }
        public Vector3 velocity { get; private set; }
        public float remainingDistance { get; private set; }

        public bool SetDestination(Vector3 target)
        {
            NavMesh.SamplePosition(target, out NavMeshHit hit, float.PositiveInfinity, NavMesh.AllAreas);
            destination = hit.position;
            hasPath = true;
            remainingDistance = Vector3.Distance(transform.position, destination);
            return true;
        }

        internal void Move(float deltaTime)
        {
            Vector3 from = transform.position;
            if (hasPath && !isStopped)
            {
                Vector3 gap = destination - from;
                float step = speed * deltaTime;
                transform.position = gap.magnitude <= step ? destination : from + gap.normalized * step;
                remainingDistance = Vector3.Distance(transform.position, destination);
            }
            velocity = deltaTime > 0f ? (transform.position - from) / deltaTime : Vector3.zero;
        }
    }
}

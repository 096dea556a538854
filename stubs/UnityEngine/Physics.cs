// A stand-in for Unity's physics: rays against box colliders only.
using System;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Collider : Component
    {
    }

    /// <summary>
    /// A unit box, scaled, turned and placed by its transform.
    /// </summary>
    public class BoxCollider : Collider
    {
        /// <summary>
        /// How far along the ray it enters the box; none for a ray that misses or starts inside.
        /// </summary>
        internal float? Enter(Vector3 origin, Vector3 direction)
        {
            Vector3 start = transform.InverseTransformPoint(origin);
            Vector3 step = transform.InverseTransformPoint(origin + direction) - start;
            float[] starts = { start.x, start.y, start.z };
            float[] steps = { step.x, step.y, step.z };
            float near = float.NegativeInfinity;
            float far = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                if (Math.Abs(steps[axis]) < 1e-9f)
                {
                    if (Math.Abs(starts[axis]) > 0.5f)
                        return null;
                    continue;
                }
                float a = (-0.5f - starts[axis]) / steps[axis];
                float b = (0.5f - starts[axis]) / steps[axis];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            return near > 0f && near <= far ? near : null;
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
            Cast(origin, direction, out hitInfo, maxDistance, ~0);

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) =>
            Cast(origin, direction, out _, maxDistance, layerMask);

        /// <summary>
        /// Finds the nearest box the ray enters within maxDistance whose object's layer is in the mask.
        /// </summary>
        private static bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            direction = direction.normalized;
            foreach (GameObject candidate in PlayerLoop.scene)
            {
                BoxCollider box = candidate.GetComponent<BoxCollider>();
                if (box == null || (layerMask & (1 << candidate.layer)) == 0)
                    continue;
                float? enter = box.Enter(origin, direction);
                if (enter <= maxDistance && (hitInfo.collider == null || enter < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { collider = box, point = origin + direction * enter.Value, distance = enter.Value };
                }
            }
            return hitInfo.collider != null;
        }
    }
}

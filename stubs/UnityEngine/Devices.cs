// A stand-in for Unity's renderer, sound and animation: nothing is drawn or heard, so gizmos and
// sounds print a line each, and the animator keeps what it is told for the host to read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 size;
    }

    public class Renderer : Component
    {
        /// <summary>
        /// The world-space box around a unit cube under the transform.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.localScale;
                Vector3 right = transform.rotation * new Vector3(scale.x, 0f, 0f);
                Vector3 up = transform.rotation * new Vector3(0f, scale.y, 0f);
                Vector3 forward = transform.rotation * new Vector3(0f, 0f, scale.z);
                Vector3 size = new Vector3(
                    Math.Abs(right.x) + Math.Abs(up.x) + Math.Abs(forward.x),
                    Math.Abs(right.y) + Math.Abs(up.y) + Math.Abs(forward.y),
                    Math.Abs(right.z) + Math.Abs(up.z) + Math.Abs(forward.z));
                return new Bounds { size = size };
            }
        }
    }

    /// <summary>
    /// Prints each shape with its numbers placed by the matrix, and the colour.
    /// </summary>
    public static class Gizmos
    {
        public static Color color = Color.white;
        public static Matrix4x4 matrix = Matrix4x4.identity;

        public static void DrawWireSphere(Vector3 center, float radius) => Draw($"WireSphere {Place(center)} radius {radius}");

        public static void DrawSphere(Vector3 center, float radius) => Draw($"Sphere {Place(center)} radius {radius}");

        public static void DrawWireCube(Vector3 center, Vector3 size) => Draw($"WireCube {Place(center)} size {matrix.Scaled(size)}");

        public static void DrawLine(Vector3 from, Vector3 to) => Draw($"Line {Place(from)} to {Place(to)}");

        public static void DrawRay(Vector3 from, Vector3 direction) => Draw($"Ray {Place(from)} to {Place(from + direction)}");

        private static Vector3 Place(Vector3 point) => matrix.MultiplyPoint3x4(point);

        private static void Draw(string shape)
        {
            Console.WriteLine(FormattableString.Invariant($"[gizmo] {shape} {color}"));
        }
    }

    public class AudioSource : Component
    {
        public bool loop;
        public float volume = 1f;
        public float spatialBlend;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine($"[audio] {name}: Play");
        }

        public void Stop()
        {
            isPlaying = false;
            Console.WriteLine($"[audio] {name}: Stop");
        }
    }

    public class Animator : Component
    {
        public bool applyRootMotion = true;

        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>
        /// The state that CrossFade last went to, for the host to read.
        /// </summary>
        public string stateName { get; private set; }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer)
        {
            this.stateName = stateName;
        }
    }
}

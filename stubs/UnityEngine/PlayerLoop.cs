// A stand-in for Unity: the engine's part that holds the scene and calls the scripts, one frame per call.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    /// <summary>
    /// The open scene and the player loop, driven by the host as the engine would drive them.
    /// </summary>
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<MonoBehaviour> unawoken = new List<MonoBehaviour>();
        internal static readonly List<(MonoBehaviour behaviour, string method, float time)> invokes =
            new List<(MonoBehaviour, string, float)>();

        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

        public static void NewScene()
        {
            scene.Clear();
            unawoken.Clear();
            invokes.Clear();
            behaviours.Clear();
            Time.time = 0f;
            Time.frameCount = 0;
        }

        /// <summary>
        /// Runs one frame of deltaTime seconds, with keyDown pressed during it: Awake of each behaviour
        /// added since the last frame, their Start, every Update, due Invoke calls, coroutines, agents.
        /// </summary>
        public static void Frame(float deltaTime, KeyCode keyDown = KeyCode.None)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            Input.keyDown = keyDown;

            List<MonoBehaviour> starting = new List<MonoBehaviour>();
            while (unawoken.Count > 0)
            {
                MonoBehaviour behaviour = unawoken[0];
                unawoken.RemoveAt(0);
                Call(behaviour, "Awake");
                starting.Add(behaviour);
            }
            foreach (MonoBehaviour behaviour in starting)
            {
                Call(behaviour, "Start");
                behaviours.Add(behaviour);
            }

            foreach (MonoBehaviour behaviour in behaviours.ToArray())
                Call(behaviour, "Update");

            foreach ((MonoBehaviour behaviour, string method, float time) invoke in invokes.FindAll(i => i.time <= Time.time))
            {
                invokes.Remove(invoke);
                Call(invoke.behaviour, invoke.method);
            }

            foreach (MonoBehaviour behaviour in behaviours.ToArray())
                behaviour.ResumeCoroutines();

            foreach (GameObject gameObject in scene.ToArray())
                gameObject.GetComponent<NavMeshAgent>()?.Move(deltaTime);

            Input.keyDown = KeyCode.None;
        }

        /// <summary>
        /// The gizmo pass, as the editor runs it for selected objects.
        /// </summary>
        public static void DrawGizmos()
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
                Call(behaviour, "OnDrawGizmosSelected");
        }

        private static void Call(MonoBehaviour behaviour, string method)
        {
            MethodInfo found = behaviour.GetType().GetMethod(method,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            found?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public static class Input
    {
        internal static KeyCode keyDown;

        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && key == keyDown;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}

// A stand-in for Unity: scene objects and their components. Objects have no parents or children here.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An object of the open scene, holding its components; a new one joins the scene at once.
    /// </summary>
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public int layer;

        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.scene.Add(this);
        }

        public Transform transform { get; private set; }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            if (component is Transform added)
            {
                // A RectTransform takes the place of the plain Transform, as on a UI object.
                components.Remove(transform);
                transform = added;
            }
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                PlayerLoop.unawoken.Add(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                    return found;
            }
            return default;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return PlayerLoop.scene.Find(candidate => candidate.tag == tag);
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // With no hierarchy, the object itself is all there is to search.
        public T GetComponentInParent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>
    /// A script; the player loop finds its Awake, Start, Update and OnDrawGizmosSelected by name.
    /// </summary>
    public class MonoBehaviour : Component
    {
        private readonly List<(IEnumerator routine, int frame)> coroutines = new List<(IEnumerator, int)>();

        /// <summary>
        /// Runs the routine to its first yield now; the player loop resumes it from the next frame on.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((routine, Time.frameCount));
        }

        public void StopAllCoroutines()
        {
            coroutines.Clear();
        }

        public void Invoke(string methodName, float time)
        {
            PlayerLoop.invokes.Add((this, methodName, Time.time + time));
        }

        internal void ResumeCoroutines()
        {
            foreach ((IEnumerator routine, int frame) coroutine in coroutines.ToArray())
            {
                if (coroutine.frame < Time.frameCount && !coroutine.routine.MoveNext())
                    coroutines.Remove(coroutine);
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Vector3 forward => rotation * Vector3.forward;

        public Matrix4x4 localToWorldMatrix => new Matrix4x4(position, rotation, localScale);

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}

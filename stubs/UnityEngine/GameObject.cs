// Stand-in for the Unity engine: the scene's objects, their components and the camera.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public static readonly List<GameObject> all = new List<GameObject>(); // the scene, in order of creation
        readonly List<Component> components = new List<Component>();
        public string name, tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// An undefined tag gives null here, unlike Unity, which throws; a defined tag on no object
        /// gives null in both.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => all.Find(o => o.tag == tag);

        // calls methodName on each component that has it, private or not
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components)
            {
                // A message no component receives is skipped silently, where Unity's default
                // SendMessage logs an error.
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        Transform parentTransform;
        float angle; // degrees about z: the game is 2D
        public Vector3 localPosition;

        public Vector3 position
        {
            // Only the parent's position is added, not its rotation, unlike Unity, which turns the
            // local position by the parent's rotation.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position; // the world position stays
                parentTransform = value;
                position = world;
            }
        }

        public Transform root => parent == null ? this : parent.root;
        public Vector3 eulerAngles => new Vector3(0f, 0f, angle);
        public Vector3 up => new Vector3(-MathF.Sin(angle * MathF.PI / 180f), MathF.Cos(angle * MathF.PI / 180f), 0f);
        public Vector3 forward => Vector3.forward;
        public void Rotate(Vector3 eulers) => angle = ((angle + eulers.z) % 360f + 360f) % 360f;
    }

    public class Camera : Component
    {
        public float orthographicSize = 5f, aspect = 16f / 9f;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        // orthographic projection: x and y run 0 to 1 across the view
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3(d.x / (2f * orthographicSize * aspect) + 0.5f, d.y / (2f * orthographicSize) + 0.5f, d.z);
        }
    }
}

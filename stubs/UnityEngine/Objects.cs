// Stands in for Unity's scene objects: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform and RectTransform. Host runs their lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        // As in Unity, a destroyed object counts as false.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public static T Instantiate<T>(T original) where T : Object => Copy(original, null);

        /// <summary>
        /// Only the object itself is copied, not its children, and component fields are copied
        /// shallowly, so lists and arrays stay shared with the original. Unity clones the whole
        /// hierarchy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Copy(original, position);

        // Copies the object and each of its components' fields, rebound to the copy, which is put
        // at the root of the scene under the name <name>(Clone).
        static T Copy<T>(T original, Vector3? position) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.SetActive(source.activeSelf);
            copy.components.Clear();
            foreach (Component component in source.components)
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.started = false;
                }
                copy.components.Add(clone);
            }
            copy.transform.parent = null;
            copy.transform.position = position ?? source.transform.position;
            copy.Awake(copy.components);
            return original is GameObject ? (T)(Object)copy : (T)(Object)copy.components.First(original.GetType().IsInstanceOfType);
        }

        /// <summary>
        /// This stub accepts only GameObjects and throws on a component, which Unity destroys.
        /// </summary>
        public static void DestroyImmediate(Object obj) => Host.Destroy((GameObject)obj);

        public static void DontDestroyOnLoad(Object target) => Host.kept.Add((GameObject)target);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Host.scene.Add(this);
        }

        public Transform transform => (Transform)components[0];

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Activating here runs no Awake, OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Unity fills a component's public fields before any script runs: lists and arrays start
        // empty and strings as "". A RectTransform takes the place of the object's Transform.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            foreach (var field in typeof(T).GetFields().Where(f => !f.IsStatic && f.GetValue(component) == null))
            {
                Type type = field.FieldType;
                field.SetValue(component, type == typeof(string) ? "" : type.IsArray ? Array.CreateInstance(type.GetElementType(), 0)
                    : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? Activator.CreateInstance(type) : null);
            }
            if (component is Transform rectTransform)
            {
                rectTransform.parent = transform.parent;
                components[0] = component;
            }
            else
            {
                components.Add(component);
            }
            Awake(new[] { component });
            return component;
        }

        internal void Awake(IEnumerable<Component> added)
        {
            foreach (MonoBehaviour behaviour in added.OfType<MonoBehaviour>().ToList())
            {
                if (activeInHierarchy && !destroyed)
                {
                    Host.Call(behaviour, "Awake");
                }
            }
        }

        public static GameObject Find(string name) => Host.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// An undefined tag gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Host.scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        public Vector3 position;

        public Transform parent { get; internal set; }

        public void SetParent(Transform parent) => this.parent = parent;

        public void Translate(float x, float y, float z) => position = new Vector3(position.x + x, position.y + y, position.z + z);
    }

    public class RectTransform : Transform
    {
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}

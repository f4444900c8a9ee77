/*
 * Stands in for the Unity engine's GameObject: a named, tagged object with components and a
 * transform. Every GameObject made with `new` is live in the current scene until destroyed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps every scene object in live, inactive ones too, from construction until destroy. asset
    /// takes an object back out of live, and clone copies an object with its components and
    /// children into it.
    /// </summary>
    public class GameObject : Object
    {
        /// <summary>
        /// The scene's objects, inactive ones too, for the host to look at.
        /// </summary>
        public static readonly List<GameObject> live = new List<GameObject>();

        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        bool active_self = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            add(new Transform());
            live.Add(this);
        }

        /// <summary>
        /// A loaded asset, such as a prefab: not part of any scene.
        /// </summary>
        internal static GameObject asset(string name)
        {
            GameObject obj = new GameObject(name);
            live.Remove(obj);
            return obj;
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return active_self; }
        }

        public bool activeInHierarchy
        {
            get { return active_self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here, unlike Unity, whose SetActive also calls OnEnable or
            // OnDisable on the object's behaviours.
            active_self = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable runs here, unlike Unity, which calls them inside AddComponent
            // on an active object.
            return (T)add(new T());
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T && c)
                    return (T)c;
            }
            return null;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject obj in live)
            {
                if (obj.name == name && obj.activeInHierarchy)
                    return obj;
            }
            return null;
        }

        /// <summary>
        /// Calls the named method, with the argument if it takes one, on every MonoBehaviour here.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                MethodInfo m = c is MonoBehaviour ? MonoBehaviour.find_method(c.GetType(), methodName) : null;
                if (m == null || !c)
                    continue;
                received = true;
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
            }
            if (!received)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        Component add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        internal GameObject clone(Transform parent)
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy.active_self = active_self;
            copy.hideFlags = hideFlags;
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            copy.transform.parent = parent;
            for (int i = 1; i < components.Count; i++)
            {
                copy.add(components[i].copy());
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.clone(copy.transform);
            }
            return copy;
        }

        internal void destroy()
        {
            if (destroyed)
                return;
            destroyed = true;
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.destroy();
            }
            foreach (Component c in components.ToArray())
            {
                c.destroy();
            }
            transform.parent = null;
            live.Remove(this);
        }
    }
}

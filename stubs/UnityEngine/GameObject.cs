// Part of the plain stand-in for the Unity engine: GameObject, Component and Behaviour.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool isTemplate;
        internal bool cloning;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.owner = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        [Obsolete("GameObject.active is obsolete. Use GameObject.SetActive(), activeSelf or activeInHierarchy.")]
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        // A live object runs messages: not destroyed, not part of a template (prefab), not in the middle of a clone.
        internal bool IsLive
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    if (t.gameObject.isTemplate || t.gameObject.cloning || t.gameObject.destroyed)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelfValue)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            activeSelfValue = value;
            if (!wasActive && activeInHierarchy)
            {
                Engine.Activate(this);
            }
            else if (wasActive && !activeInHierarchy)
            {
                Engine.Deactivate(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(r.requiredType) == null)
                {
                    AddComponent(r.requiredType);
                }
            }
            Component c = AddComponentQuietly(type);
            if (c is MonoBehaviour m && IsLive && activeInHierarchy && !Engine.building)
            {
                Engine.Wake(m);
            }
            return c;
        }

        internal Component AddComponentQuietly(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.owner = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components)
            {
                if (c is T t && !c.destroyed)
                {
                    found.Add(t);
                }
            }
            foreach (Transform child in go.transform)
            {
                Collect(child.gameObject, found);
            }
        }

        internal List<MonoBehaviour> GetComponentsInSubtree()
        {
            var found = components.FindAll(c => c is MonoBehaviour).ConvertAll(c => (MonoBehaviour)c);
            foreach (Transform child in transform)
            {
                found.AddRange(child.gameObject.GetComponentsInSubtree());
            }
            return found;
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (t.gameObject.activeInHierarchy)
                {
                    T c = t.gameObject.GetComponent<T>();
                    if (c != null)
                    {
                        return c;
                    }
                }
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects)
            {
                // The name is compared whole, so a path such as "Parent/Child" finds nothing in
                // this stub, unlike Unity's Find, which walks the hierarchy along the slashes.
                if (go.name == name && go.activeInHierarchy && go.IsLive)
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that was never defined gives an empty array in this stub, unlike Unity, which
            // throws a UnityException for an undefined tag.
            return Engine.objects.FindAll(go => go.tag == tag && go.activeInHierarchy && go.IsLive).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return owner.GetComponent(type);
        }

        public T GetComponentInChildren<T>()
        {
            return owner.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return owner.GetComponentsInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return owner.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (value == enabledValue)
                {
                    return;
                }
                enabledValue = value;
                if (this is MonoBehaviour m && m.awake)
                {
                    if (value && gameObject.activeInHierarchy)
                    {
                        Engine.Enable(m);
                    }
                    else if (!value)
                    {
                        Engine.Disable(m);
                    }
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return enabledValue && gameObject.activeInHierarchy; }
        }
    }
}

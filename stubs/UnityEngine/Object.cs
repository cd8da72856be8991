// Part of the plain stand-in for the Unity engine: Object, with Destroy and Instantiate (prefab cloning).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj != null)
            {
                Engine.ScheduleDestroy(obj, t);
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Clone(original, null, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Clone(original, position, rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return Clone(original, position, rotation, parent);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Clone(original, null, null, parent);
        }

        // For the host: the components of a type on active objects of the scene.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Live<T>().ToArray();
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        // The clone of a GameObject hierarchy: components are copied as a scene load would give them
        // (a script's public and [SerializeField] fields, an engine component's whole state), and
        // references into the original hierarchy point at the clone's own objects.
        static T Clone<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Only GameObjects and Components can be cloned in this stub, while Unity also
            // instantiates other objects such as a Material or a ScriptableObject.
            if (source == null)
            {
                throw new ArgumentException("The object to instantiate is null or not a GameObject or Component.");
            }
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            copy.cloning = true;
            foreach (var pair in map)
            {
                if (pair.Key is Component c && !(c is Transform))
                {
                    CopyFields(c, (Component)pair.Value, map);
                }
            }
            copy.transform.SetParent(parent, false);
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
            }
            if (rotation.HasValue)
            {
                copy.transform.rotation = rotation.Value;
            }
            copy.cloning = false;
            Engine.Activate(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.cloning = true;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelfValue = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    map[c] = copy.AddComponentQuietly(c.GetType());
                }
            }
            foreach (Transform child in source.transform)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
                childCopy.cloning = false;
            }
            copy.cloning = false;
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                bool engineLevel = engineType || t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly
                        && !f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType);
                    if (engineLevel || serialized)
                    {
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
                    }
                }
            }
            if (from is Behaviour b)
            {
                ((Behaviour)to).enabledValue = b.enabledValue;
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case Array a:
                    var array = (Array)a.Clone();
                    for (int i = 0; i < array.Length; i++)
                    {
                        array.SetValue(CopyValue(a.GetValue(i), map), i);
                    }
                    return array;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                    {
                        newList.Add(CopyValue(item, map));
                    }
                    return newList;
                // Unity does not serialize dictionaries, so its clone gets whatever the field
                // initializer gives, while here the entries are copied into a new dictionary of
                // the same type.
                case IDictionary dictionary:
                    var newDictionary = (IDictionary)Activator.CreateInstance(value.GetType());
                    foreach (DictionaryEntry e in dictionary)
                    {
                        newDictionary[e.Key] = CopyValue(e.Value, map);
                    }
                    return newDictionary;
                default:
                    // Any other reference, such as an instance of a [Serializable] class, is
                    // shared between original and clone here, whereas Unity's serialization gives
                    // the clone its own copy.
                    return value;
            }
        }
    }
}

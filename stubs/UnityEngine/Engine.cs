// Part of the plain stand-in for the Unity engine: the frame loop and the messages it sends to scripts.
// Engine is the host's side of the stand-in (what the Unity player does): it registers the scenes in build
// order, builds templates (prefabs), and runs one frame at a time.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class Engine
    {
        internal struct PendingInvoke
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float time;
        }

        // The scenes in build order, each a method that builds the scene's objects.
        public static readonly List<Action> BuildSettings = new List<Action>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
        internal static bool building;
        internal static int pendingScene = -1;
        internal static int activeScene = -1;

        // A template (prefab) root: it and its children run no messages and take no part in the scene until cloned.
        public static GameObject Template(string name)
        {
            var go = new GameObject(name);
            go.isTemplate = true;
            return go;
        }

        // One frame of the given length, in Unity's order.
        public static void Frame(float deltaTime)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            if (Time.deltaTime > 0f)
            {
                // FixedUpdate and the physics step run once per frame with the frame's scaled
                // length, unlike Unity, which runs them zero or more times at its fixed timestep.
                SendToAll("FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            SendToAll("Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                {
                    c.done = true;
                }
                if (c.Ready)
                {
                    c.Step();
                }
            }
            foreach (PendingInvoke i in invokes.ToArray())
            {
                if (i.time <= Time.time && invokes.Remove(i) && !i.owner.destroyed)
                {
                    Send(i.owner, FindMessage(i.owner.GetType(), i.method, 0));
                }
            }
            NavMeshAgent.StepAll(Time.deltaTime);
            Animator.StepAll(Time.deltaTime);
            SendToAll("LateUpdate");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && c.WaitsForEndOfFrame)
                {
                    c.waitingFor = null;
                    c.Step();
                }
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var d in destroys.ToArray())
            {
                if (d.Value <= Time.time && destroys.Remove(d))
                {
                    DestroyNow(d.Key);
                }
            }
            LoadPendingScene();
        }

        internal static List<T> Live<T>()
        {
            var found = new List<T>();
            foreach (GameObject go in objects.ToArray())
            {
                if (go.activeInHierarchy && go.IsLive)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is T t)
                        {
                            found.Add(t);
                        }
                    }
                }
            }
            return found;
        }

        static void SendToAll(string message)
        {
            foreach (MonoBehaviour m in Live<MonoBehaviour>())
            {
                if (m.awake && !m.started && m.enabledValue && m.gameObject.activeInHierarchy)
                {
                    m.started = true;
                    Send(m, FindMessage(m.GetType(), "Start", 0));
                }
            }
            foreach (MonoBehaviour m in Live<MonoBehaviour>())
            {
                if (m.started && m.enabledValue && !m.destroyed && m.gameObject.activeInHierarchy)
                {
                    Send(m, FindMessage(m.GetType(), message, 0));
                }
            }
        }

        // Messages are found by name on the script's own class first, then its base classes, private ones too.
        internal static MethodInfo FindMessage(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (!messages.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length == argCount)
                        {
                            found = m;
                            break;
                        }
                    }
                }
                messages[key] = found;
            }
            return found;
        }

        internal static void Send(MonoBehaviour target, MethodInfo method, params object[] args)
        {
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        // A trigger or other physics message goes to every script on the object, enabled or not, as in Unity.
        internal static void SendMessage(GameObject go, string name, object arg)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour m && m.awake)
                {
                    Send(m, FindMessage(m.GetType(), name, 1), arg);
                }
            }
        }

        internal static void Activate(GameObject go)
        {
            if (building || !go.activeInHierarchy || !go.IsLive)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour m && !m.destroyed && go.activeInHierarchy)
                {
                    if (!m.awake)
                    {
                        Wake(m);
                    }
                    else if (m.enabledValue && !m.enableSent)
                    {
                        Enable(m);
                    }
                }
                else if (c is ParticleSystem ps && ps.playOnAwake)
                {
                    ps.Play();
                }
                else if (c is AudioSource source && source.playOnAwake && source.enabled && source.clip != null)
                {
                    source.Play();
                }
            }
            foreach (Transform child in go.transform)
            {
                Activate(child.gameObject);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (MonoBehaviour m in go.GetComponentsInSubtree())
            {
                Disable(m);
                coroutines.ForEach(c => c.done |= c.owner == m);
            }
        }

        internal static void Wake(MonoBehaviour m)
        {
            m.awake = true;
            Send(m, FindMessage(m.GetType(), "Awake", 0));
            if (m.enabledValue && !m.enableSent && m.gameObject.activeInHierarchy)
            {
                Enable(m);
            }
        }

        internal static void Enable(MonoBehaviour m)
        {
            m.enableSent = true;
            Send(m, FindMessage(m.GetType(), "OnEnable", 0));
        }

        internal static void Disable(MonoBehaviour m)
        {
            if (m.enableSent)
            {
                m.enableSent = false;
                Send(m, FindMessage(m.GetType(), "OnDisable", 0));
            }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                Deactivate(go);
                go.transform.parent?.children.Remove(go.transform);
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour m)
                {
                    Disable(m);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            go.components.ForEach(c => c.destroyed = true);
            foreach (Transform child in go.transform)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        // The scene load that SceneManager.LoadScene asked for: the old scene's objects go, the new scene is built,
        // then its objects wake as a loaded scene's do.
        static void LoadPendingScene()
        {
            if (pendingScene < 0)
            {
                return;
            }
            int index = pendingScene;
            pendingScene = -1;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            activeScene = index;
            building = true;
            try
            {
                BuildSettings[index]();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    Activate(go);
                }
            }
        }
    }
}

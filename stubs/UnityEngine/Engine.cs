// Stand-in for the Unity engine (not Unity): the host's side. It keeps the objects, sends the messages by
// name, runs the frames and coroutines, destroys objects and loads the scenes that the host registered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Where print, Debug.Log and Application.OpenURL write.</summary>
        public static TextWriter Out = Console.Out;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string activeScene, pendingScene;
        static bool loading;

        sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wakeAt;
            public int frame;
        }

        /// <summary>Registers the code that builds a scene, as the scene file would in Unity.</summary>
        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>Destroys every object, kept ones too, and sets time back to its start.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) DestroyNow(g);
            objects.Clear();
            behaviours.Clear();
            doomed.Clear();
            routines.Clear();
            Physics2D.Reset();
            activeScene = pendingScene = null;
            Time.timeScale = 1;
            Time.time = 0;
            Input.EndFrame();
        }

        /// <summary>Unloads the scene (all but the kept objects) and builds the named one at once.</summary>
        public static void Load(string name)
        {
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent == null && !g.kept) DestroyNow(g);
            activeScene = name;
            loading = true;
            try { scenes[name](); }
            finally { loading = false; }
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.awoken && b.gameObject.activeInHierarchy) Awake(b);
            Compact();
        }

        /// <summary>One frame of 1/60 s: Start, FixedUpdate and physics, Update, coroutines, then the
        /// Destroys and a scene load that are due.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            for (int i = 0; i < behaviours.Count; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            if (Time.timeScale > 0)
            {
                // Exactly one FixedUpdate and one physics step run per frame here, skipped while
                // timeScale is 0; Unity runs FixedUpdate on its own fixed timestep, zero or more
                // times per frame.
                SendAll("FixedUpdate");
                Physics2D.Step();
            }
            SendAll("Update");
            foreach (Routine r in routines.ToArray())
            {
                if (!r.owner.gameObject.activeInHierarchy || r.owner.destroyed) routines.Remove(r);
                else if (r.frame < Time.frameCount && r.wakeAt <= Time.time && !Advance(r)) routines.Remove(r);
            }
            foreach (var d in doomed.ToArray())
                if (d.at <= Time.time)
                {
                    doomed.Remove(d);
                    DestroyNow(d.obj);
                }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                Load(name);
            }
            Input.EndFrame();
            Compact();
        }

        static void SendAll(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && b.isActiveAndEnabled) Send(b, message);
        }

        static void Compact()
        {
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        /// <summary>Calls the named method, private ones too; an exception is printed and play goes on.</summary>
        internal static void Send(MonoBehaviour b, string message, object arg = null)
        {
            if (!methods.TryGetValue((b.GetType(), message), out MethodInfo m))
                methods[(b.GetType(), message)] = m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Out.WriteLine($"{e.InnerException.GetType().Name} in {b.GetType().Name}.{message}: {e.InnerException.Message}"); }
        }

        static void Awake(MonoBehaviour b)
        {
            b.awoken = true;
            Send(b, "Awake");
        }

        internal static void AwakeTree(GameObject g)
        {
            if (loading || !g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour b && !b.awoken) Awake(b);
            foreach (Transform child in g.transform.children.ToArray()) AwakeTree(child.gameObject);
        }

        internal static Component Attach(GameObject g, Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = g;
            g.components.Add(c);
            if (c is MonoBehaviour b) behaviours.Add(b);
            return c;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            if (Advance(r)) routines.Add(r);
            return new Coroutine();
        }

        static bool Advance(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Out.WriteLine($"{e.GetType().Name} in a coroutine of {r.owner.GetType().Name}: {e.Message}");
                return false;
            }
            r.frame = Time.frameCount;
            // Only WaitForSeconds delays longer here; anything else yielded, such as a nested
            // coroutine or WaitForEndOfFrame, waits one frame. Unity waits for that coroutine to
            // end or for the end of the frame.
            r.wakeAt = Time.time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
            return true;
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
                g.transform.parent?.children.Remove(g.transform);
                // Components are only marked destroyed; no OnDestroy message is sent, unlike
                // Unity.
                foreach (Component c in g.components) c.destroyed = true;
            }
            else if (o is Component c && !(c is Transform))
                c.gameObject.components.Remove(c);
            o.destroyed = true;
        }

        /// <summary>Instantiate: copies the hierarchy, each component's fields with references inside the
        /// original pointed at their copies and lists of their own, then wakes the active copies.</summary>
        internal static T Clone<T>(T original, Vector3? position, Quaternion rotation, Transform parent) where T : Object
        {
            GameObject root = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(root, map);
            copy.name = root.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            if (parent != null) copy.transform.SetParent(parent, false);
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation;
            }
            AwakeTree(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject from, Dictionary<Object, Object> map)
        {
            var to = new GameObject(from.name, from.transform.GetType()) { tag = from.tag, active = from.active };
            map[from] = to;
            map[from.transform] = to.transform;
            to.transform.localPosition = from.transform.localPosition;
            to.transform.localRotation = from.transform.localRotation;
            to.transform.localScale = from.transform.localScale;
            to.transform.up = from.transform.up;
            foreach (Component c in from.components)
                if (!(c is Transform)) map[c] = Attach(to, c.GetType());
            foreach (Transform child in from.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(to.transform, false);
            return to;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Every instance field is copied, private and non-serialized ones too, whereas Unity's
            // Instantiate copies only serialized fields. Plain class objects that are not Unity
            // Objects, arrays or generic lists are shared with the original rather than copied.
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Remap(f.GetValue(from), map));
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object copy) ? copy : o;
                case Array array:
                    var newArray = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++) newArray.SetValue(Remap(array.GetValue(i), map), i);
                    return newArray;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) newList.Add(Remap(item, map));
                    return newList;
                default:
                    return value;
            }
        }
    }
}

// Stand-in for the Unity player loop: it sends the scripts' message methods by name, runs the
// frame (FixedUpdate, Update, coroutines, LateUpdate, OnPreCull, then deferred Destroy, with
// OnDestroy, and scene loading), and loads the scenes that the host program registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Engine
    {
        public const float FixedDeltaTime = 0.02f;

        /// <summary>The scene builders by build index, filled by the host.</summary>
        public static readonly Dictionary<int, UnityAction> scenes = new Dictionary<int, UnityAction>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Action> later = new List<Action>();
        internal static int? pendingScene;
        internal static bool loading;
        static readonly List<Coroutine> waiting = new List<Coroutine>();
        static readonly List<Coroutine> running = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static long frameCount;
        static double time, fixedTime;

        /// <summary>The first object of the scene with this name, active or not.</summary>
        public static GameObject Find(string name) => objects.FirstOrDefault(o => o.name == name);

        /// <summary>Destroys the scene's objects and builds the scene of this index.</summary>
        public static void Load(int index)
        {
            foreach (var o in objects.ToArray()) Kill(o);
            objects.Clear();
            waiting.Clear();
            doomed.Clear();
            pendingScene = null;
            loading = true;
            try { scenes[index](); }
            finally { loading = false; }
            foreach (var o in objects.Where(o => o.transform.parent == null).ToArray())
                if (o.activeInHierarchy) Wake(o);
        }

        /// <summary>Runs frames of dt unscaled seconds until the given seconds of game time have passed.</summary>
        public static void Run(float seconds, float dt = FixedDeltaTime)
        {
            var step = Time.timeScale > 0 ? dt * Time.timeScale : dt;
            for (var n = (int)Math.Round(seconds / step); n > 0; n--) Frame(dt);
        }

        public static void Frame(float dt = FixedDeltaTime)
        {
            frameCount++;
            Time.unscaledDeltaTime = dt;
            time += dt * Time.timeScale;
            (Time.time, Time.deltaTime) = ((float)time, dt * Time.timeScale);
            var actions = later.ToArray();
            later.Clear();
            foreach (var action in actions) action();
            foreach (var b in Live())
                if (!b.started && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Send(b, "Start"); }
            while (fixedTime + FixedDeltaTime <= time + 1e-6)
            {
                fixedTime += FixedDeltaTime;
                (Time.time, Time.deltaTime) = ((float)fixedTime, FixedDeltaTime);
                Broadcast("FixedUpdate");
            }
            (Time.time, Time.deltaTime) = ((float)time, dt * Time.timeScale);
            Broadcast("Update");
            ResumeRoutines();
            Broadcast("LateUpdate");
            foreach (var cam in objects.Where(o => o.activeInHierarchy && o.GetComponent<Camera>()?.enabled == true).ToArray())
                foreach (var b in cam.components.OfType<MonoBehaviour>().Where(b => b.enabled)) Send(b, "OnPreCull");
            foreach (var obj in doomed.ToArray()) if (obj is GameObject go) Destroy(go);
            doomed.Clear();
            if (pendingScene is int index) Load(index);
        }

        /// <summary>A physics contact: OnTriggerEnter both ways, also to disabled behaviours.</summary>
        public static void Trigger(GameObject a, GameObject b)
        {
            var (ca, cb) = (a.GetComponent<Collider>(), b.GetComponent<Collider>());
            if (ca == null || cb == null) throw new ArgumentException("both objects need a Collider");
            foreach (var m in a.components.OfType<MonoBehaviour>().ToArray()) if (a.activeInHierarchy) Send(m, "OnTriggerEnter", cb);
            foreach (var m in b.components.OfType<MonoBehaviour>().ToArray()) if (b.activeInHierarchy) Send(m, "OnTriggerEnter", ca);
        }

        internal static void Send(Behaviour target, string message, params object[] args)
        {
            var key = (target.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                for (var t = target.GetType(); method == null && t != null; t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                        null, args.Select(a => a.GetType()).ToArray(), null);
                messages[key] = method;
            }
            try { method?.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        static IEnumerable<MonoBehaviour> Live() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToArray();

        static void Broadcast(string message)
        {
            foreach (var b in Live())
                if (b.enabled && b.gameObject.activeInHierarchy) Send(b, message);
        }

        static IEnumerable<GameObject> Subtree(GameObject root) =>
            new[] { root }.Concat(root.transform.children.ToArray().SelectMany(c => Subtree(c.gameObject)));

        /// <summary>Awake once, then OnEnable, for each behaviour of an object that became active.</summary>
        internal static void Wake(GameObject root)
        {
            foreach (var o in Subtree(root).ToArray())
                foreach (var b in o.components.OfType<MonoBehaviour>().ToArray())
                    if (o.activeInHierarchy) Wake(b);
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour b)) return;
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static void ActiveChanged(GameObject o, bool was)
        {
            if (loading || was == o.activeInHierarchy) return;
            // Deactivation only stops the coroutines and InvokeRepeating runs in the subtree, with
            // no OnDisable sent, whereas Unity sends OnDisable to each enabled behaviour.
            if (!was) Wake(o);
            else foreach (var b in Subtree(o).SelectMany(x => x.components).OfType<MonoBehaviour>()) StopRoutines(b, true);
        }

        static void Destroy(GameObject root)
        {
            if (root.destroyed) return;
            root.transform.parent?.children.Remove(root.transform);
            foreach (var o in Subtree(root).ToArray()) Kill(o);
        }

        static void Kill(GameObject o)
        {
            foreach (var b in o.components.OfType<MonoBehaviour>())
            {
                StopRoutines(b, true);
                // OnDestroy is sent with no OnDisable before it, unlike Unity, which first
                // disables an enabled behaviour.
                if (b.awoken) Send(b, "OnDestroy");
            }
            o.destroyed = true;
            foreach (var c in o.components) c.destroyed = true;
            objects.Remove(o);
        }

        internal static Object Clone(Object original)
        {
            // Unity's Instantiate also takes a component, copying its GameObject with it, and
            // copies other objects such as assets, while here anything but a GameObject throws.
            if (!(original is GameObject source)) throw new NotSupportedException("Instantiate copies GameObjects");
            var map = new Dictionary<Object, Object>();
            var copy = Copy(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (var c in map.Values.OfType<Component>()) Remap(c, map);
            if (copy.activeInHierarchy && !loading) Wake(copy);
            return copy;
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            var (from, to) = (source.transform, copy.transform);
            (to.localPosition, to.localRotation, to.localScale) = (from.localPosition, from.localRotation, from.localScale);
            to.parentTransform = parent;
            parent?.children.Add(to);
            map[source] = copy;
            map[from] = to;
            foreach (var c in source.components)
            {
                var k = c.Copy();
                k.gameObject = copy;
                k.awoken = k.started = false;
                k.Copied();
                copy.components.Add(k);
                map[c] = k;
            }
            foreach (var child in from.children) Copy(child.gameObject, to, map);
            return copy;
        }

        /// <summary>References into the copied hierarchy are pointed at the copies.</summary>
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only fields holding an Object or an array of them are pointed at the copies,
                    // so a List of Objects keeps pointing into the original hierarchy, whereas
                    // Unity remaps serialized lists too.
                    var value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
                    else if (value is Array array && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                    {
                        var items = (Array)array.Clone();
                        for (var i = 0; i < items.Length; i++)
                            if (items.GetValue(i) is Object item && map.TryGetValue(item, out var m)) items.SetValue(m, i);
                        f.SetValue(c, items);
                    }
                }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, bool invoke)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, invoke = invoke };
            Step(c);
            return c;
        }

        internal static void StopRoutines(MonoBehaviour owner, bool invokesToo = false)
        {
            foreach (var c in waiting.Concat(running).Where(c => c.owner == owner && (invokesToo || !c.invoke)).ToArray())
            {
                c.stopped = true;
                waiting.Remove(c);
            }
        }

        static void Step(Coroutine c)
        {
            running.Add(c);
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            finally { running.Remove(c); }
            if (c.stopped) return;
            if (!more)
            {
                c.done = true;
                foreach (var w in waiting.Where(w => w.wait == c).ToArray())
                {
                    waiting.Remove(w);
                    Step(w);
                }
                return;
            }
            c.wait = c.routine.Current;
            c.frame = frameCount;
            if (c.wait is WaitForSeconds s) c.until = time + s.seconds;
            waiting.Add(c);
        }

        /// <summary>Resumes, in the order in which they began to wait, the coroutines whose wait is over.</summary>
        static void ResumeRoutines()
        {
            foreach (var c in waiting.ToArray())
            {
                if (!waiting.Contains(c) || !Ready(c)) continue;
                waiting.Remove(c);
                Step(c);
            }
        }

        static bool Ready(Coroutine c)
        {
            if (c.frame >= frameCount) return false;
            switch (c.wait)
            {
                case WaitForSeconds _: return time >= c.until - 1e-6;
                case Coroutine child: return child.done;
                case WWW www: www.Finish(); return true;
                default: return true;
            }
        }
    }
}

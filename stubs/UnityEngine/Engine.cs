// Stand-in for Unity's player loop: scenes, frames, lifecycle messages, Invoke timers, coroutines, destroys, Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances the clocks by exactly this (30 frames a second, scaled by timeScale
        /// for deltaTime), whereas Unity's frame time follows real elapsed time.
        /// </summary>
        internal const float FrameTime = 1f / 30f;
        public static string ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
        // The game's server stand-in: a folder of answers copied beside the build's output; the setting GAME_SERVER_FOLDER points
        // it elsewhere, and a folder that isn't there plays offline.
        public static string ServerFolder = Environment.GetEnvironmentVariable("GAME_SERVER_FOLDER") ?? Path.Combine(AppContext.BaseDirectory, "stubs", "Services", "server");
        public static string PersistentDataPath = Path.Combine(Path.GetTempPath(), "unity-persistent");

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeTimer> invokes = new List<InvokeTimer>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
        static int pendingLoad = -1;
        static bool inFrame, inEndOfFrame;

        class InvokeTimer { public MonoBehaviour target; public string method; public double due; public float rate; }

        public static IList<GameObject> Roots { get { return objects.Where(g => !g.destroyed && g.transform.parentT == null).ToList(); } }
        internal static List<GameObject> Live() { return objects.Where(g => !g.destroyed).ToList(); }

        // ---- scenes ----
        public static void RegisterScene(int index, string name, Action build) { scenes[index] = new KeyValuePair<string, Action>(name, build); }
        public static void LoadFirstScene() { LoadScene(0); }
        internal static int SceneIndex(string name)
        {
            foreach (var kv in scenes) if (kv.Value.Key == name) return kv.Key;
            Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            return -1;
        }
        internal static void LoadLevel(int index) { if (index < 0) return; if (inFrame) pendingLoad = index; else LoadScene(index); }
        internal static AsyncOperation LoadLevelAsync(int index)
        {
            var op = new AsyncOperation { level = index, frame = Time.frameCount };
            if (index >= 0) asyncLoads.Add(op); else op.Finish();
            return op;
        }
        static void LoadScene(int index)
        {
            if (!scenes.TryGetValue(index, out var scene))
            {
                Debug.LogError("Level '" + index + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (var g in Roots) if (!g.keep) DestroyNow(g);
            Application.level = index;
            Application.levelName = scene.Key;
            Time.levelLoadTime = Time.time;
            try { scene.Value?.Invoke(); } catch (Exception e) { Debug.LogException(e); }
        }

        // ---- frames ----
        public static void RunFrames(int n) { for (int i = 0; i < n; i++) Frame(); }
        public static void RunSeconds(float seconds) { int n = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-4)); RunFrames(n); }
        // A shake of the device: the accelerometer jumps up for a frame, then rests again.
        public static void Shake() { Input.acceleration = new Vector3(0f, 1f, 0f); Frame(); Input.acceleration = Vector3.zero; Frame(); }

        public static void Frame()
        {
            inFrame = true;
            try
            {
                Time.frameCount++;
                Time.unscaledDelta = FrameTime;
                Time.delta = FrameTime * Time.timeScale;
                Time.t += Time.delta;
                Time.unscaledT += FrameTime;

                Input.Step();
                RunStarts();
                while (Time.fixedT + Time.fixedDeltaTime <= Time.t + 1e-6 && Time.fixedDeltaTime > 0f)
                {
                    Time.fixedT += Time.fixedDeltaTime;
                    Time.inFixed = true;
                    try { foreach (var b in behaviours.ToArray()) if (b.enabledCalled && b.started && !b.destroyed) Call(b, "FixedUpdate"); }
                    finally { Time.inFixed = false; }
                }
                foreach (var b in behaviours.ToArray()) if (b.enabledCalled && b.started && !b.destroyed) Call(b, "Update");
                RunInvokes();
                RunCoroutines(false);
                Animator.StepAll();
                foreach (var b in behaviours.ToArray()) if (b.enabledCalled && b.started && !b.destroyed) Call(b, "LateUpdate");
                // Physics is stepped once per frame, after LateUpdate, rather than after each
                // FixedUpdate step as in Unity.
                Physics.Step();
                inEndOfFrame = true;
                RunCoroutines(true);
                inEndOfFrame = false;
                RunDestroys();
                if (pendingLoad >= 0) { int l = pendingLoad; pendingLoad = -1; LoadScene(l); }
                foreach (var op in asyncLoads.ToArray())
                {
                    if (op.frame >= Time.frameCount) continue;
                    if (!op.allowSceneActivation) { op.progress = 0.9f; continue; }
                    asyncLoads.Remove(op);
                    LoadScene(op.level);
                    op.Finish();
                }
                WWW.Tick();
            }
            finally { inFrame = false; inEndOfFrame = false; }
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                var todo = behaviours.Where(b => b.enabledCalled && !b.started && !b.destroyed).ToList();
                if (todo.Count == 0) return;
                foreach (var b in todo) if (b.enabledCalled && !b.started && !b.destroyed) { b.started = true; Call(b, "Start"); }
            }
        }

        public static void Reset()
        {
            foreach (var g in Roots) DestroyNow(g);
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
            objects.Clear(); behaviours.Clear(); scenes.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); asyncLoads.Clear();
            pendingLoad = -1;
            Time.ResetClock();
            Application.level = 0; Application.levelName = ""; Application.quitRequested = false; Application.logCallback = null;
            Resources.ClearCache();
            PlayerPrefs.ClearCache();
            WWW.ClearAll();
            Input.Reset();
            Physics.Reset();
            Animator.ResetAll();
        }

        // ---- objects and components ----
        internal static void Register(GameObject go) { objects.Add(go); }

        internal static Component NewComponent(Type t, GameObject go)
        {
            var c = (Component)RuntimeHelpers.GetUninitializedObject(t);
            c.go = go;
            var ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try { ctor?.Invoke(c, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            if (ctor == null) c.id = Object.NewId();
            return c;
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour mb && !c.go.IsAsset) behaviours.Add(mb);
            c.Refresh();
        }

        internal static void RefreshTree(GameObject go)
        {
            if (go.destroyed || go.IsAsset) return;
            foreach (var c in go.comps.ToArray()) if (!c.destroyed) c.Refresh();
            foreach (var ch in go.transform.children.ToArray()) RefreshTree(ch.gameObject);
        }

        // ---- destroy ----
        internal static void Destroy(Object obj, float t)
        {
            if ((object)obj == null || obj.destroyed) return;
            destroys.Add(new KeyValuePair<Object, double>(obj, Time.t + Math.Max(0f, t)));
        }
        static void RunDestroys()
        {
            foreach (var kv in destroys.ToArray())
            {
                if (kv.Value > Time.t + 1e-6) continue;
                destroys.Remove(kv);
                DestroyNow(kv.Key);
            }
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed || obj.dying) return;
            obj.dying = true;
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                Subtree(go, all);
                foreach (var g in all) foreach (var c in g.comps.ToArray())
                        if (c.enabledCalled) { c.enabledCalled = false; Call(c, "OnDisable"); }
                foreach (var g in all) { g.dying = true; foreach (var c in g.comps.ToArray()) c.dying = true; }
                foreach (var g in all) foreach (var c in g.comps.ToArray())
                        if (c.awoken && !c.destroyed) Call(c, "OnDestroy");
                foreach (var g in all)
                {
                    g.destroyed = true;
                    foreach (var c in g.comps) { c.destroyed = true; if (c is MonoBehaviour mb) StopCoroutines(mb, null); }
                }
                go.transform.parentT?.children.Remove(go.transform);
                if (!inFrame) { objects.RemoveAll(g => g.destroyed); behaviours.RemoveAll(b => b.destroyed); }
            }
            else if (obj is Component comp)
            {
                if (comp is Transform) { Debug.LogError("Can't destroy Transform component of '" + comp.name + "'."); return; }
                if (comp.enabledCalled) { comp.enabledCalled = false; Call(comp, "OnDisable"); }
                if (comp.awoken) Call(comp, "OnDestroy");
                comp.destroyed = true;
                comp.go.comps.Remove(comp);
                if (comp is MonoBehaviour mb) { StopCoroutines(mb, null); behaviours.Remove(mb); }
            }
            else obj.destroyed = true;
        }
        static void Subtree(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (var ch in go.transform.children.ToArray()) Subtree(ch.gameObject, into);
        }

        // ---- messages ----
        static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();
        static MethodInfo[] Methods(Type t, string name)
        {
            string key = t.AssemblyQualifiedName + ":" + name;
            if (methodCache.TryGetValue(key, out var ms)) return ms;
            var list = new List<MethodInfo>();
            for (var x = t; x != null && x != typeof(Component); x = x.BaseType)
                list.AddRange(x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name && !m.IsGenericMethodDefinition));
            return methodCache[key] = list.ToArray();
        }

        internal static void Call(Component c, string message)
        {
            if (!(c is MonoBehaviour mb)) return;
            var m = Methods(c.GetType(), message).FirstOrDefault(x => x.GetParameters().Length == 0);
            if (m == null) return;
            object r = null;
            try { r = m.Invoke(c, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            if (r is IEnumerator ie) StartCoroutine(mb, ie, null);
        }

        internal static object Invoke(Component c, string name, object arg, bool hasArg, out bool found)
        {
            found = false;
            var ms = Methods(c.GetType(), name);
            MethodInfo m = null; object[] args = null;
            if (hasArg)
            {
                m = ms.FirstOrDefault(x => x.GetParameters().Length == 1 && (arg == null ? !x.GetParameters()[0].ParameterType.IsValueType : x.GetParameters()[0].ParameterType.IsInstanceOfType(arg)));
                if (m != null) args = new[] { arg };
            }
            if (m == null) m = ms.FirstOrDefault(x => x.GetParameters().Length == 0);
            if (m == null)
            {
                m = ms.FirstOrDefault(x => x.GetParameters().Length == 1);
                if (m != null)
                {
                    var p = m.GetParameters()[0];
                    object v = p.HasDefaultValue ? p.DefaultValue : (p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null);
                    if (hasArg && arg != null)
                        try { v = Convert.ChangeType(arg, p.ParameterType); } catch (Exception) { }
                    args = new[] { v };
                }
            }
            if (m == null) return null;
            found = true;
            try { return m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return null;
        }

        static bool Deliver(GameObject go, string name, object arg, bool hasArg)
        {
            bool any = false;
            if (go.destroyed || !go.activeInHierarchy) return false;
            foreach (var c in go.comps.ToArray())
            {
                if (!(c is MonoBehaviour mb) || c.destroyed) continue;
                var r = Invoke(c, name, arg, hasArg, out bool found);
                any |= found;
                if (r is IEnumerator ie) StartCoroutine(mb, ie, null);
            }
            return any;
        }
        static void NoReceiver(GameObject go, string name, SendMessageOptions o, bool any)
        {
            if (!any && o == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver! (object '" + go.name + "')");
        }
        internal static void Send(GameObject go, string name, object arg, bool hasArg, SendMessageOptions o)
        {
            NoReceiver(go, name, o, Deliver(go, name, arg, hasArg));
        }
        internal static void SendUp(GameObject go, string name, object arg, bool hasArg, SendMessageOptions o)
        {
            bool any = false;
            for (var t = go.transform; t != null; t = t.parentT) any |= Deliver(t.gameObject, name, arg, hasArg);
            NoReceiver(go, name, o, any);
        }
        internal static void Broadcast(GameObject go, string name, object arg, bool hasArg, SendMessageOptions o)
        {
            var all = new List<GameObject>();
            Subtree(go, all);
            bool any = false;
            foreach (var g in all) any |= Deliver(g, name, arg, hasArg);
            NoReceiver(go, name, o, any);
        }

        // ---- Invoke timers ----
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
        {
            invokes.Add(new InvokeTimer { target = mb, method = method, due = Time.t + Math.Max(0f, time), rate = rate });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string method) { invokes.RemoveAll(i => i.target == (object)mb && (method == null || i.method == method)); }
        internal static bool IsInvoking(MonoBehaviour mb, string method) { return invokes.Any(i => i.target == (object)mb && (method == null || i.method == method)); }
        static void RunInvokes()
        {
            foreach (var inv in invokes.ToArray())
            {
                if (!invokes.Contains(inv)) continue;
                if (inv.target.destroyed) { invokes.Remove(inv); continue; }
                if (inv.due > Time.t + 1e-5) continue;
                if (inv.rate > 0f) inv.due += inv.rate; else invokes.Remove(inv);
                Invoke(inv.target, inv.method, null, false, out bool found);
                if (!found) Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
            }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!mb.gameObject.activeInHierarchy || mb.destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb, root = routine, methodName = methodName };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                if (co.stack.Count == 0) { co.done = true; break; }
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; break; }
                if (co.done) break;
                if (!moved) { co.stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator ie) { co.stack.Push(ie); continue; }
                co.wait = y;
                co.frame = Time.frameCount;
                co.until = y is WaitForSeconds ws ? Time.t + ws.seconds : 0;
                return;
            }
            coroutines.Remove(co);
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            var w = co.wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is Coroutine c) return c.done;
            if (w is AsyncOperation op) return op.isDone;
            if (w is WWW www) return www.isDone;
            if (co.frame >= Time.frameCount) return false;
            if (w is WaitForSeconds) return Time.t + 1e-5 >= co.until;
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) { coroutines.Remove(co); continue; }
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
                if (Ready(co, endOfFrame)) Step(co);
            }
        }

        internal static void StopCoroutines(MonoBehaviour mb, object key)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.owner != (object)mb) continue;
                if (key == null || key == co.root || key == co || (key is string s && s == co.methodName))
                { co.done = true; coroutines.Remove(co); }
            }
        }

        // ---- Instantiate ----
        internal static Object Instantiate(Object original, Vector3? pos, Quaternion? rot)
        {
            if ((object)original == null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject g) return CloneTree(g, pos, rot);
            if (original is Component c)
            {
                int idx = c.go.comps.IndexOf(c);
                var clone = CloneTree(c.go, pos, rot);
                return clone.comps[idx];
            }
            // Any other object gets a shallow member copy, so its reference fields still point at
            // the original's objects. For example, a cloned Material shares the source's property
            // table, whereas Unity's copy has its own.
            var o = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
            o.id = Object.NewId();
            o.name = original.name + "(Clone)";
            return o;
        }

        static GameObject CloneTree(GameObject src, Vector3? pos, Quaternion? rot)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            var root = CloneObject(src, null, map, pairs);
            root.name = src.name + "(Clone)";
            root.transform.localPosition = pos ?? src.transform.position;
            root.transform.localRotation = rot ?? src.transform.rotation;
            foreach (var kv in pairs) CopyFields(kv.Key, kv.Value, map);
            var all = new List<GameObject>();
            Subtree(root, all);
            root.asset = false;
            foreach (var x in all)
            {
                x.asset = false;
                objects.Add(x);
                foreach (var c in x.comps) if (c is MonoBehaviour mb) behaviours.Add(mb); else if (c is Animator an) Animator.Track(an);
            }
            RefreshTree(root);
            return root;
        }

        static GameObject CloneObject(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var dst = new GameObject(src.name, true);
            dst.selfActive = src.selfActive; dst.tag = src.tag; dst.layer = src.layer;
            map[src] = dst; map[src.transform] = dst.transform;
            var t = dst.transform;
            t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; t.localScale = src.transform.localScale;
            if (parent != null) { t.parentT = parent; parent.children.Add(t); }
            foreach (var c in src.comps)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
                nc.go = dst; nc.id = Object.NewId();
                dst.comps.Add(nc);
                map[c] = nc;
                pairs.Add(new KeyValuePair<Component, Component>(c, nc));
            }
            foreach (var ch in src.transform.children) if (!ch.destroyed) CloneObject(ch.gameObject, t, map, pairs);
            return dst;
        }

        /// <summary>
        /// Copies every instance field, including private and non-serialized ones, whereas Unity's
        /// Instantiate copies only serialized fields and gives the others their initial values.
        /// </summary>
        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(dst, Redirect(f.GetValue(src), map));
        }

        static object Redirect(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
            if (v is Array a && a.Rank == 1)
            {
                var na = (Array)a.Clone();
                if (!a.GetType().GetElementType().IsValueType) for (int i = 0; i < na.Length; i++) na.SetValue(Redirect(na.GetValue(i), map), i);
                return na;
            }
            var vt = v.GetType();
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var src = (IList)v;
                var nl = (IList)Activator.CreateInstance(vt);
                foreach (var e in src) nl.Add(Redirect(e, map));
                return nl;
            }
            // A dictionary (an animator's parameters) is the clone's own too.
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(Dictionary<,>)) return Activator.CreateInstance(vt, v);
            // A [Serializable] class held in a field is serialized data: the clone gets its own copy.
            if (vt.IsClass && vt != typeof(string) && !typeof(Delegate).IsAssignableFrom(vt) && vt.IsDefined(typeof(SerializableAttribute), false))
            {
                if (map.TryGetValue(v, out var done)) return done;
                var copy = RuntimeHelpers.GetUninitializedObject(vt);
                map[v] = copy;
                for (var t = vt; t != null && t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(copy, Redirect(f.GetValue(v), map));
                return copy;
            }
            // Any other reference, for example an instance of a class not marked [Serializable],
            // is shared by source and clone. Unity doesn't serialize such a field, so its clone
            // starts from the field's initial value.
            return v;
        }
    }

    public static class Time
    {
        internal static double t, unscaledT, fixedT, levelLoadTime;
        internal static float delta, unscaledDelta;
        internal static bool inFixed;
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float deltaTime { get { return inFixed ? fixedDeltaTime : delta; } }
        public static float unscaledDeltaTime { get { return unscaledDelta; } }
        public static float time { get { return inFixed ? (float)fixedT : (float)t; } }
        public static float unscaledTime { get { return (float)unscaledT; } }
        public static float fixedTime { get { return (float)fixedT; } }
        /// <summary>
        /// Follows the unscaled frame clock, so it only changes when a frame runs, whereas Unity's
        /// value is real time since startup.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)unscaledT; } }
        public static float timeSinceLevelLoad { get { return (float)(t - levelLoadTime); } }
        public static int frameCount { get; internal set; }
        internal static void ResetClock()
        {
            t = unscaledT = fixedT = levelLoadTime = 0; delta = unscaledDelta = 0; frameCount = 0;
            timeScale = 1f; fixedDeltaTime = 0.02f; inFixed = false;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame;
        internal double until;
        internal bool done;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int level, frame;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        internal void Finish() { isDone = true; progress = 1f; }
    }
}

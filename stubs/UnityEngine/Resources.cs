// Stand-in for Unity's engine: Resources, reading text assets and plain-text prefab files from Engine.ResourcesRoot; other assets are blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static void ClearCache() { cache.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            var type = systemTypeInstance ?? typeof(Object);
            path = (path ?? "").Replace('\\', '/').Trim('/');
            string key = path + "|" + type.FullName;
            if (cache.TryGetValue(key, out var hit) && hit != null) return hit;
            Object result = null;
            bool untyped = type == typeof(Object);
            if (untyped || type == typeof(TextAsset))
            {
                // Untyped and TextAsset loads return any file but a prefab as a TextAsset of its
                // bytes, images included, where Unity would give the asset's own type such as a
                // texture.
                var file = Find(path, ext => ext != ".prefab" && ext != ".meta");
                if (file != null) result = new TextAsset(Path.GetFileName(path), File.ReadAllBytes(file));
            }
            if (result == null && (untyped || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)))
            {
                var prefab = LoadPrefab(path);
                if (prefab != null) result = type == typeof(GameObject) || untyped ? prefab : (Object)prefab.GetComponent(type);
            }
            // A path with no file gives a blank placeholder (a new GameObject, an added component
            // or a bare asset object) instead of null as in Unity; only TextAsset loads, abstract
            // types and paths listed as downloaded stay null.
            if (result == null && type != typeof(TextAsset) && !Downloaded(path)) result = Placeholder(path, type);
            if (result != null) cache[key] = result;
            return result;
        }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            path = (path ?? "").Replace('\\', '/').Trim('/');
            var dir = Resolve(path);
            if (dir == null || !Directory.Exists(dir)) return new Object[0];
            var root = Path.GetFullPath(Engine.ResourcesRoot);
            var names = Directory.GetFiles(dir, "*", SearchOption.AllDirectories)
                .Where(f => !f.EndsWith(".meta")).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Path.GetRelativePath(root, f).Replace('\\', '/'))
                .Select(f => f.Substring(0, f.Length - Path.GetExtension(f).Length)).Distinct();
            var r = new List<Object>();
            foreach (var n in names)
            {
                var o = Load(n, systemTypeInstance);
                if (o != null && (systemTypeInstance == null || systemTypeInstance.IsInstanceOfType(o))) r.Add(o);
            }
            return r.ToArray();
        }

        // An asset the game downloads instead of carrying, named in its folder's downloaded.txt: not in the build, so null as in Unity.
        static bool Downloaded(string path)
        {
            int slash = path.LastIndexOf('/');
            var list = Find(path.Substring(0, slash + 1) + "downloaded", ext => ext == ".txt");
            return list != null && File.ReadAllLines(list).Any(l => l.Trim() == path.Substring(slash + 1));
        }

        /// <summary>
        /// Finishes at once and frees nothing, where Unity unloads assets no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Finish(); return op; }
        /// <summary>
        /// Empty: the asset stays loaded and cached, unlike Unity, which unloads it from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }

        // A blank stand-in for art the build does not carry.
        internal static Object Placeholder(string path, Type type)
        {
            string last = path.Contains("/") ? path.Substring(path.LastIndexOf('/') + 1) : path;
            if (type == null || type == typeof(Object) || type == typeof(GameObject)) return new GameObject(last, true);
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (type.IsAbstract) return null;
                return new GameObject(last, true).AddComponent(type);
            }
            if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
            Object o;
            var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (ctor != null) o = (Object)ctor.Invoke(null);
            else { o = (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type); o.id = Object.NewId(); }
            o.name = path;
            return o;
        }

        static string Resolve(string path)
        {
            var cur = Engine.ResourcesRoot;
            if (!Directory.Exists(cur)) return null;
            if (path.Length == 0) return cur;
            foreach (var seg in path.Split('/'))
            {
                var next = Path.Combine(cur, seg);
                if (!Directory.Exists(next))
                {
                    next = Directory.GetDirectories(cur).FirstOrDefault(d => string.Equals(Path.GetFileName(d), seg, StringComparison.OrdinalIgnoreCase));
                    if (next == null) return null;
                }
                cur = next;
            }
            return cur;
        }

        static string Find(string path, Func<string, bool> extOk)
        {
            int slash = path.LastIndexOf('/');
            var dir = Resolve(slash < 0 ? "" : path.Substring(0, slash));
            if (dir == null) return null;
            string name = path.Substring(slash + 1);
            var files = Directory.GetFiles(dir).Where(f => extOk(Path.GetExtension(f).ToLowerInvariant())).OrderBy(f => f, StringComparer.Ordinal).ToList();
            return files.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name)
                ?? files.FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase));
        }

        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out var t)) return t;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try { all = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(x => x != null).ToArray(); }
                foreach (var x in all)
                    if ((x.Name == name || x.FullName == name) && typeof(Component).IsAssignableFrom(x) && !x.IsAbstract)
                        return types[name] = x;
            }
            return null;
        }

        /// <summary>
        /// Unity loads a prefab from its serialized asset; here it is built from a text file where
        /// "PATH: Class Class" adds components to the object at PATH and "PATH: Class.member =
        /// VALUE" sets a member once all components exist, each prefab built once and cached.
        /// </summary>
        static GameObject LoadPrefab(string path)
        {
            string key = path + "|prefab";
            if (cache.TryGetValue(key, out var hit) && hit != null) return (GameObject)hit;
            var file = Find(path, ext => ext == ".prefab");
            if (file == null) return null;
            string rootName = path.Contains("/") ? path.Substring(path.LastIndexOf('/') + 1) : path;
            var root = new GameObject(rootName, true);
            var made = new List<Component>();
            var sets = new List<string[]>();
            foreach (var raw in File.ReadAllLines(file))
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int colon = line.IndexOf(':');
                string objPath = (colon < 0 ? line : line.Substring(0, colon)).Trim().Trim('/');
                string compList = colon < 0 ? "" : line.Substring(colon + 1);
                var go = Child(root, objPath);
                int eq = compList.IndexOf('=');
                if (eq >= 0) { sets.Add(new[] { objPath, compList.Substring(0, eq).Trim(), compList.Substring(eq + 1).Trim() }); continue; }
                foreach (var cn in compList.Split(new[] { ' ', ',', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (cn == "Transform") continue;
                    var type = FindType(cn);
                    if (type == null) { Debug.LogWarning("Prefab " + path + ": no component class " + cn); continue; }
                    var c = go.AddComponent(type);
                    if (c != null) made.Add(c);
                }
            }
            var set = new HashSet<KeyValuePair<object, string>>();
            foreach (var s in sets) Set(path, root, Child(root, s[0]), s[1], s[2], made, set);
            foreach (var c in made) Wire(c, c, root, 0, set);
            cache[key] = root;
            return root;
        }

        // The object at a path of the prefab, made blank where the file names it first.
        static GameObject Child(GameObject root, string objPath)
        {
            var go = root;
            if (objPath.Trim('/').Length > 0)
                foreach (var seg in objPath.Trim('/').Split('/'))
                {
                    var t = go.transform.Find(seg);
                    if (t == null) { var ch = new GameObject(seg, true); ch.transform.parentT = go.transform; go.transform.children.Add(ch.transform); t = ch.transform; }
                    go = t.gameObject;
                }
            return go;
        }

        // A line "PATH: Class.member = VALUE": an object of the prefab by its path (a component of the field's type on it), an asset as Resources/PATH,
        // a list of paths or values split by commas, a plain value (numbers split by spaces for a vector), an NGUI event, or nothing for null.
        static void Set(string prefab, GameObject root, GameObject go, string target, string value, List<Component> made, HashSet<KeyValuePair<object, string>> set)
        {
            if (target == "GameObject.layer") { go.layer = LayerMask.NameToLayer(value); return; }
            // "PATH: GameObject.active = False": an object the prefab holds inactive, until the code shows it.
            if (target == "GameObject.active") { go.selfActive = bool.Parse(value); return; }
            int dot = target.IndexOf('.');
            // Class#N: the Nth component of that class on the object (from 0), where it has several
            string[] cls = (dot < 0 ? "" : target.Substring(0, dot)).Split('#');
            Component c = dot < 0 ? null : cls[0] == "Transform" ? go.transform : go.GetComponents<Component>().Where(x => x.GetType().Name == cls[0]).ElementAtOrDefault(cls.Length > 1 ? int.Parse(cls[1]) : 0);
            string[] members = target.Substring(dot + 1).Split('.');
            string name = members[members.Length - 1];
            object holder = c;
            // Class.holder.member: a member of a [Serializable] class held in a field of the component.
            for (int i = 0; i < members.Length - 1 && holder != null; i++)
            {
                var hf = holder.GetType().GetField(members[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // Class.array.N.member: element N of an array of [Serializable] classes, the array grown to hold it.
                if (hf != null && hf.FieldType.IsArray && i + 2 < members.Length && int.TryParse(members[i + 1], out int n))
                {
                    var et = hf.FieldType.GetElementType();
                    var arr = (Array)hf.GetValue(holder) ?? Array.CreateInstance(et, 0);
                    if (arr.Length <= n) { var grown = Array.CreateInstance(et, n + 1); Array.Copy(arr, grown, arr.Length); arr = grown; hf.SetValue(holder, arr); }
                    if (arr.GetValue(n) == null) arr.SetValue(Activator.CreateInstance(et), n);
                    holder = arr.GetValue(n);
                    i++;
                    continue;
                }
                if (hf != null && hf.GetValue(holder) == null) hf.SetValue(holder, Activator.CreateInstance(hf.FieldType));
                holder = hf?.GetValue(holder);
            }
            var f = holder?.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var p = f == null ? holder?.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public) : null;
            var ft = f?.FieldType ?? p?.PropertyType;
            if (ft == null) { Debug.LogWarning("Prefab " + prefab + ": no member " + target + " on " + go.name); return; }
            object v;
            if (value.Length == 0) v = ft == typeof(string) ? "" : null;
            else if (ft.IsArray || ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
            {
                var et = ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
                var items = value.Split(',').Select(x => Value(root, et, x.Trim(), made)).ToList();
                var list = ft.IsArray ? (IList)Array.CreateInstance(et, items.Count) : (IList)Activator.CreateInstance(ft);
                for (int i = 0; i < items.Count; i++) if (ft.IsArray) list[i] = items[i]; else list.Add(items[i]);
                v = list;
            }
            else v = Value(root, ft, value, made);
            if (f != null) f.SetValue(holder, v); else p.SetValue(holder, v);
            set.Add(new KeyValuePair<object, string>(holder, name));
        }

        static object Value(GameObject root, Type t, string text, List<Component> made)
        {
            if (text.StartsWith("Resources/") && typeof(Object).IsAssignableFrom(t)) return Load(text.Substring(10), t);
            if (t == typeof(GameObject)) return Child(root, text);
            if (t == typeof(Transform)) return Child(root, text).transform;
            if (typeof(Component).IsAssignableFrom(t))
            {
                var go = Child(root, text);
                var comp = go.GetComponent(t);
                if (comp == null && !t.IsAbstract && (comp = go.AddComponent(t)) != null) made.Add(comp);
                return comp;
            }
            if (t == typeof(EventDelegate))
            {
                // an NGUI event as the inspector holds it: "TARGETPATH Class.Method", that component's method on the object at the path
                int sp = text.LastIndexOf(' ');
                string[] cm = text.Substring(sp + 1).Split('.');
                return new EventDelegate(Child(root, sp < 0 ? "" : text.Substring(0, sp)).GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == cm[0]) as MonoBehaviour, cm[1]);
            }
            if (t == typeof(string)) return text;
            if (typeof(Object).IsAssignableFrom(t)) return Load(text, t); // an asset (art: a blank placeholder) by its path
            if (t.IsEnum) return Enum.Parse(t, text);
            if (t == typeof(AnimationCurve))
            {
                // a curve: its keys as "time value time value ..."
                var k = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                return new AnimationCurve(Enumerable.Range(0, k.Length / 2).Select(i => new Keyframe(k[2 * i], k[2 * i + 1])).ToArray());
            }
            if (t.IsClass && t.GetCustomAttribute<SerializableAttribute>() != null)
            {
                // a [Serializable] class: "member=value;member=value", the members it doesn't name keep their defaults;
                // an array member's items split by '|'
                var o = Activator.CreateInstance(t);
                foreach (var pair in text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var kv = pair.Split(new[] { '=' }, 2);
                    var mf = t.GetField(kv[0].Trim());
                    if (!mf.FieldType.IsArray) { mf.SetValue(o, Value(root, mf.FieldType, kv[1].Trim(), made)); continue; }
                    var items = kv[1].Split('|').Select(x => Value(root, mf.FieldType.GetElementType(), x.Trim(), made)).ToArray();
                    var array = Array.CreateInstance(mf.FieldType.GetElementType(), items.Length);
                    for (int i = 0; i < items.Length; i++) array.SetValue(items[i], i);
                    mf.SetValue(o, array);
                }
                return o;
            }
            if (t != typeof(Vector3) && t != typeof(Vector2) && t != typeof(Quaternion)) return Convert.ChangeType(text, t, System.Globalization.CultureInfo.InvariantCulture);
            var n = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            if (t == typeof(Vector3)) return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0f);
            if (t == typeof(Quaternion)) return new Quaternion(n[0], n[1], n[2], n[3]);
            return new Vector2(n[0], n[1]);
        }

        // What the missing prefab's serialized wiring would have held: blank children for object references, empty arrays, lists and strings.
        // holder is the component, or a [Serializable] class in one of its fields, whose fields are wired under c; fields the file set are kept.
        static void Wire(object holder, Component c, GameObject root, int depth, HashSet<KeyValuePair<object, string>> set)
        {
            for (var t = holder.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.GetCustomAttribute<HideInInspector>() != null) continue;
                    if (f.GetValue(holder) != null || set.Contains(new KeyValuePair<object, string>(holder, f.Name))) continue;
                    var ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(holder, "");
                    else if (ft.IsArray) f.SetValue(holder, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(holder, Activator.CreateInstance(ft));
                    else if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))
                    {
                        // Unity leaves an unassigned object reference null; here it gets the
                        // object of the field's name under the component or anywhere in the
                        // prefab, else a new blank child of that name, with added components wired
                        // in turn to a limited depth.
                        if (depth > 2) continue;
                        var target = Named(c.gameObject, f.Name) ?? Named(root, f.Name);
                        if (target == null)
                        {
                            target = new GameObject(f.Name, true);
                            target.transform.parentT = c.transform;
                            c.transform.children.Add(target.transform);
                        }
                        if (ft == typeof(GameObject)) f.SetValue(holder, target);
                        else if (ft == typeof(Transform)) f.SetValue(holder, target.transform);
                        else
                        {
                            var comp = target.GetComponent(ft);
                            if (comp == null && !ft.IsAbstract)
                            {
                                comp = target.AddComponent(ft);
                                if (comp != null) Wire(comp, comp, root, depth + 1, set);
                            }
                            f.SetValue(holder, comp);
                        }
                    }
                    else if (ft.IsClass && !ft.IsAbstract && !typeof(Delegate).IsAssignableFrom(ft) && !typeof(Object).IsAssignableFrom(ft)
                        && ft.GetCustomAttribute<SerializableAttribute>() != null && ft.GetConstructor(Type.EmptyTypes) != null && !ft.IsGenericType)
                    {
                        object value = null;
                        try { value = Activator.CreateInstance(ft); } catch (Exception) { }
                        if (value == null) continue;
                        f.SetValue(holder, value);
                        if (depth <= 2) Wire(value, c, root, depth + 1, set);
                    }
                }
        }

        static GameObject Named(GameObject root, string name)
        {
            var q = new Queue<Transform>();
            q.Enqueue(root.transform);
            while (q.Count > 0)
            {
                var t = q.Dequeue();
                if (t.name == name) return t.gameObject;
                foreach (var ch in t.children) q.Enqueue(ch);
            }
            return null;
        }
    }
}

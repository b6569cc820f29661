// Stands in for the Unity engine's player loop: the scene, the life cycle (Awake, OnEnable, Start, FixedUpdate, Update,
// LateUpdate, OnDisable, OnDestroy), coroutines, Invoke, Destroy, Instantiate, the blank-placeholder rule of
// shared/DESIGN.md, Time on a simulated clock, and Host: the entry the start and the tests drive the engine through.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Time
    {
        /// <summary>
        /// Simulated clock: the frame count over 30, so it moves only when a frame is run through
        /// Host; Unity's Time.time follows real time.
        /// </summary>
        public static float time => (float)Scene.now;
        /// <summary>
        /// Outside FixedUpdate this is always 1/30 s, where Unity gives the measured length of the
        /// last frame; inside FixedUpdate both give fixedDeltaTime.
        /// </summary>
        public static float deltaTime => Scene.inFixed ? fixedDeltaTime : Scene.FrameTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount => Scene.frame;
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator it;
        internal bool done, eof;
        internal double until;
        internal int resumeFrame;
        internal Coroutine waitFor;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>The host's side of the engine: the scene, the clock and the application events.</summary>
    public static class Host
    {
        /// <summary>Destroys everything; empty scene, clock at 0, PlayerPrefs reloaded from their file.</summary>
        public static void Reset() => Scene.Reset();
        public static GameObject AddRoot(string name) => new GameObject(name);
        public static IEnumerable<GameObject> Roots => Scene.roots.ToArray();
        public static T FindInScene<T>() => (T)(object)Scene.FindLive(typeof(T), true);
        public static Component FindInScene(Type t) => Scene.FindLive(t, true) as Component;
        /// <summary>One frame of 1/30 s.</summary>
        public static void Frame() => Scene.Frame();
        /// <summary>Frames until that much simulated time has passed.</summary>
        public static void Advance(float seconds)
        {
            for (int n = (int)Math.Ceiling(seconds * Scene.Fps - 1e-4); n > 0; n--) Scene.Frame();
        }
        public static void Pause(bool paused) => Scene.Broadcast("OnApplicationPause", paused);
        public static void Quit() { Scene.Broadcast("OnApplicationQuit", null); PlayerPrefs.Save(); }
        /// <summary>Calls the method (one argument or none, private too) on each component of obj that has it.</summary>
        public static bool Send(GameObject obj, string method, object arg) { bool r = Scene.Send(obj, method, arg); Flush(); return r; }
        /// <summary>Outside a frame: does the Destroy calls made since the last frame, as the end of a frame would.</summary>
        public static void Flush() { if (Scene.depth == 0) Scene.FlushDestroys(); }
    }

    internal static class Scene
    {
        internal const int Fps = 30;
        internal const float FrameTime = 1f / Fps;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> all = new List<MonoBehaviour>();
        static readonly List<Object> pending = new List<Object>();
        static readonly List<(Object o, double at)> timed = new List<(Object, double)>();
        static readonly List<Inv> invokes = new List<Inv>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Component> filling = new List<Component>();
        internal static double now, fixedNow;
        internal static int frame, depth;
        internal static bool inFixed;
        const double Eps = 1e-6;

        class Inv { internal MonoBehaviour mb; internal string name; internal double at; internal float rate; }

        internal static void Reset()
        {
            foreach (var g in roots.ToArray()) DoDestroy(g);
            roots.Clear(); all.Clear(); pending.Clear(); logged.Clear(); timed.Clear(); invokes.Clear(); routines.Clear(); filling.Clear();
            now = fixedNow = 0; frame = depth = 0; inFixed = false;
            Time.fixedDeltaTime = 0.02f;
            Resources.cache.Clear();
            RenderTexture.active = null;
            UICamera.currentCamera = null;
            AppStore.Pays = false;
            PlayerPrefs.Load();
        }

        // Printed as Unity's console does, collapsed: the same exception at the same place is printed once.
        static readonly HashSet<string> logged = new HashSet<string>();
        internal static void LogException(Exception e)
        {
            var text = string.Join("\n", e.ToString().Split('\n').Select(l => l.TrimEnd('\r'))
                .Where(l => !l.Contains(" System.Reflection.") && !l.Contains("InvokeStub_") && !l.Contains(" UnityEngine.Scene.")));
            if (logged.Add(text)) Console.WriteLine(text);
        }

        // ---- reflection ----
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static MethodInfo Method(Type t, string name, int argc)
        {
            if (methods.TryGetValue((t, name, argc), out var m)) return m;
            for (var k = t; m == null && k != null && k != typeof(MonoBehaviour); k = k.BaseType)
                foreach (var x in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (x.Name == name && !x.ContainsGenericParameters && x.GetParameters().Length == argc) { m = x; break; }
            return methods[(t, name, argc)] = m;
        }
        internal static bool Call(MonoBehaviour mb, string name, object[] args = null)
        {
            var m = Method(mb.GetType(), name, args?.Length ?? 0);
            if (m == null) return false;
            Invoke(mb, m, args);
            return true;
        }
        static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                var r = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
                if (r is IEnumerator e) StartCoroutine(mb, e);
            }
            catch (Exception e) { LogException(e); }
        }

        internal static bool IsGameScript(Type t) => typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly != typeof(Scene).Assembly;
        static bool CanAdd(Type t) => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface
            && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour);

        // Fields a component keeps and a clone copies: the serialized fields of a game script, every field of a stand-in.
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static FieldInfo[] Fields(Type t)
        {
            if (fieldCache.TryGetValue(t, out var r)) return r;
            var l = new List<FieldInfo>();
            bool stub = t.Assembly == typeof(Scene).Assembly;
            for (var k = t; k != null && k != typeof(MonoBehaviour) && k != typeof(Behaviour) && k != typeof(Component); k = k.BaseType)
                foreach (var f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsLiteral && (stub || (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && (f.Attributes & FieldAttributes.NotSerialized) == 0)) l.Add(f);
            return fieldCache[t] = l.ToArray();
        }

        // ---- components and the placeholder rule ----
        internal static Component Add(GameObject g, Type t)
        {
            if (t == typeof(Transform)) return g.transform;
            var c = (Component)Activator.CreateInstance(t, true);
            c.go = g;
            g.comps.Add(c);
            var mb = c as MonoBehaviour;
            if (mb != null) all.Add(mb);
            filling.Add(c);
            try { Fill(c); } finally { filling.Remove(c); }
            if (mb != null) Refresh(mb);
            return c;
        }

        /// <summary>
        /// Fills fields still null after construction: arrays and lists become empty, as Unity's
        /// serializer also does; but a GameObject field gets a new inactive child named after the
        /// field, a game-script field gets an existing instance in the scene (inactive ones count)
        /// or one still being built, else a new one on a child, and other component fields get a
        /// new active child holding that component, where Unity leaves such references null.
        /// </summary>
        static void Fill(Component c)
        {
            foreach (var f in Fields(c.GetType()))
            {
                var ft = f.FieldType;
                if (f.GetValue(c) != null) continue;
                if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                else if (ft == typeof(GameObject)) f.SetValue(c, MakeChild(c.go, f.Name, false));
                else if (IsGameScript(ft))
                {
                    var v = FindLive(ft, true) ?? filling.Find(ft.IsInstanceOfType);
                    if (v == null && !ft.IsAbstract) v = MakeChild(c.go, f.Name, false).AddComponent(ft);
                    f.SetValue(c, v);
                }
                else if (CanAdd(ft)) f.SetValue(c, MakeChild(c.go, f.Name, true).GetComponent(ft));
            }
        }

        internal static GameObject MakeChild(GameObject parent, string name, bool active)
        {
            var g = new GameObject(name, false) { placeholder = true, activeSelf_ = active };
            g.transform.par = parent.transform;
            parent.transform.kids.Add(g.transform);
            SetScene(g, parent.scene);
            return g;
        }

        internal static object Get(GameObject g, Type t)
        {
            foreach (var c in g.comps) if (t.IsInstanceOfType(c)) return c;
            // GetComponent here can add what is missing: on a blank placeholder with no game
            // script it adds the requested game script, and any other addable component type is
            // added to any object; Unity's GetComponent adds nothing and gives null.
            if (IsGameScript(t))
                return !t.IsAbstract && g.placeholder && !g.comps.Exists(x => IsGameScript(x.GetType())) ? g.AddComponent(t) : null;
            return CanAdd(t) ? g.AddComponent(t) : null;
        }

        internal static void SetScene(GameObject g, bool inScene)
        {
            g.scene = inScene;
            foreach (var k in g.transform.kids) SetScene(k.go, inScene);
        }

        internal static Object FindLive(Type t, bool inactive)
        {
            if (typeof(MonoBehaviour).IsAssignableFrom(t))
            {
                foreach (var mb in all)
                    if (t.IsInstanceOfType(mb) && !mb.destroyed && mb.go.scene && (inactive || mb.isOn)) return mb;
                return null;
            }
            Object found = null;
            void Walk(GameObject g)
            {
                if (found != null || !inactive && !g.activeInHierarchy) return;
                if (t.IsInstanceOfType(g)) { found = g; return; }
                foreach (var c in g.comps) if (t.IsInstanceOfType(c)) { found = c; return; }
                foreach (var k in g.transform.kids) Walk(k.go);
            }
            foreach (var r in roots) Walk(r);
            return found;
        }

        internal static GameObject FindObject(string name)
        {
            var parts = name.TrimStart('/').Split('/', 2);
            GameObject found = null;
            void Walk(GameObject g)
            {
                if (found != null || !g.activeInHierarchy) return;
                if (g.name == parts[0]) { found = g; return; }
                foreach (var k in g.transform.kids) Walk(k.go);
            }
            foreach (var r in roots) Walk(r);
            // A name matching no active object yields a new blank placeholder root instead of the
            // null GameObject.Find gives in Unity; any remaining part of the path is then looked
            // up with transform.Find.
            if (found == null) found = new GameObject(parts[0]) { placeholder = true };
            return parts.Length > 1 ? found.transform.Find(parts[1]).gameObject : found;
        }

        // ---- activation ----
        internal static void Refresh(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            bool act = mb.go.activeInHierarchy;
            if (act && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
                act = mb.go.activeInHierarchy && !mb.destroyed;
            }
            bool want = act && mb.enabled;
            if (want && !mb.isOn) { mb.isOn = true; Call(mb, "OnEnable"); }
            else if (!want && mb.isOn) { mb.isOn = false; Call(mb, "OnDisable"); }
            if (!act) StopCoroutines(mb);
        }

        internal static void RefreshTree(GameObject g)
        {
            foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour mb) Refresh(mb);
            foreach (var k in g.transform.kids.ToArray()) RefreshTree(k.go);
        }

        // ---- Instantiate ----
        internal static Object Clone(Object o)
        {
            if (ReferenceEquals(o, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (o is Component oc) { var gc = (GameObject)Clone(oc.go); return gc.comps[oc.go.comps.IndexOf(oc)]; }
            if (!(o is GameObject src))
            {
                // An Object that is neither a GameObject nor a Component gets a memberwise copy,
                // so arrays and lists it holds are shared with the source, whereas Unity's
                // Instantiate gives the copy its own serialized arrays and lists.
                var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);
                copy.name = o.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component a, Component b)>();
            GameObject Copy(GameObject s, Transform parent)
            {
                var g = new GameObject(s.name, false) { placeholder = s.placeholder, activeSelf_ = s.activeSelf_ };
                Transform st = s.transform, gt = g.transform;
                gt.localPosition = parent == null ? st.position : st.localPosition;
                gt.localEulerAngles = parent == null ? st.eulerAngles : st.localEulerAngles;
                gt.localScale = st.localScale;
                map[s] = g;
                map[st] = gt;
                if (parent != null) { gt.par = parent; parent.kids.Add(gt); }
                foreach (var sc in s.comps)
                {
                    if (sc is Transform) continue;
                    var nc = (Component)Activator.CreateInstance(sc.GetType(), true);
                    nc.go = g;
                    g.comps.Add(nc);
                    map[sc] = nc;
                    pairs.Add((sc, nc));
                    if (nc is MonoBehaviour m) all.Add(m);
                }
                foreach (var k in st.kids) Copy(k.go, gt);
                return g;
            }
            var root = Copy(src, null);
            foreach (var (a, b) in pairs)
            {
                if (a is Behaviour ba) ((Behaviour)b).mEnabled = ba.mEnabled;
                foreach (var f in Fields(a.GetType())) f.SetValue(b, Remap(f.GetValue(a), map));
            }
            root.name = src.name + "(Clone)";
            roots.Add(root);
            SetScene(root, true);
            RefreshTree(root);
            return root;
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
            if (v is Array a)
            {
                var r = (Array)a.Clone();
                for (int i = 0; i < r.Length; i++) r.SetValue(Remap(r.GetValue(i), map), i);
                return r;
            }
            if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var r = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in l) r.Add(Remap(x, map));
                return r;
            }
            return v;
        }

        // ---- Destroy ----
        internal static void Destroy(Object o, float t)
        {
            if (!Object.Alive(o)) return;
            if (t > 0) timed.Add((o, now + t));
            else if (!pending.Contains(o)) pending.Add(o);
        }

        internal static void FlushDestroys()
        {
            foreach (var d in timed.ToArray()) if (d.at <= now + Eps) { timed.Remove(d); pending.Add(d.o); }
            while (pending.Count > 0)
            {
                var o = pending[0];
                pending.RemoveAt(0);
                DoDestroy(o);
            }
        }

        static void DoDestroy(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                var gos = new List<GameObject>();
                void Walk(GameObject x) { gos.Add(x); foreach (var k in x.transform.kids) Walk(k.go); }
                Walk(g);
                var mbs = gos.SelectMany(x => x.comps.OfType<MonoBehaviour>()).ToList();
                foreach (var mb in mbs) if (mb.isOn && !mb.destroyed) { mb.isOn = false; Call(mb, "OnDisable"); }
                foreach (var mb in mbs) Kill(mb);
                foreach (var x in gos) { x.destroyed = true; foreach (var c in x.comps) c.destroyed = true; }
                var tr = g.transform;
                if (tr.par != null) tr.par.kids.Remove(tr); else roots.Remove(g);
            }
            else if (o is Transform) Debug.Log("Destroying the transform component is not permitted.");
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.isOn) { mb.isOn = false; Call(mb, "OnDisable"); }
                    Kill(mb);
                }
                c.destroyed = true;
                c.go.comps.Remove(c);
            }
            else o.destroyed = true;
        }

        static void Kill(MonoBehaviour mb)
        {
            if (mb.destroyed || !all.Remove(mb)) return;
            StopCoroutines(mb);
            CancelInvoke(mb, null);
            if (mb.awoken) Call(mb, "OnDestroy");
            mb.destroyed = true;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator e)
        {
            if (e == null) return null;
            if (!mb.go.activeInHierarchy || mb.destroyed)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb, it = e };
            routines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            while (true)
            {
                bool more;
                try { more = co.it.MoveNext(); }
                catch (Exception e) { LogException(e); more = false; }
                if (!more || co.done) { co.done = true; routines.Remove(co); return; }
                co.resumeFrame = frame + 1;
                switch (co.it.Current)
                {
                    case WaitForSeconds w: co.until = now + w.seconds; return;
                    case WaitForEndOfFrame _: co.eof = true; return;
                    case Coroutine c: co.waitFor = c; return;
                    case IEnumerator e: co.waitFor = StartCoroutine(co.owner, e); return;
                    case AsyncOperation _: continue;
                    default: return;
                }
            }
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (var co in routines.ToArray())
                if (ReferenceEquals(co.owner, mb)) { co.done = true; routines.Remove(co); }
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
            => invokes.Add(new Inv { mb = mb, name = name, at = now + time, rate = rate });
        internal static void CancelInvoke(MonoBehaviour mb, string name)
            => invokes.RemoveAll(i => ReferenceEquals(i.mb, mb) && (name == null || i.name == name));

        // ---- the frame ----
        internal static void Frame()
        {
            depth++;
            try
            {
                frame++;
                now = frame / (double)Fps;
                for (var todo = all.Where(m => m.isOn && !m.started).ToList(); todo.Count > 0; todo = all.Where(m => m.isOn && !m.started).ToList())
                    foreach (var mb in todo) if (mb.isOn && !mb.started) { mb.started = true; Call(mb, "Start"); }
                inFixed = true;
                while (Time.fixedDeltaTime > 0 && fixedNow + Time.fixedDeltaTime <= now + Eps) { fixedNow += Time.fixedDeltaTime; Each("FixedUpdate"); }
                inFixed = false;
                Each("Update");
                foreach (var inv in invokes.ToArray())
                {
                    if (!invokes.Contains(inv) || inv.at > now + Eps) continue;
                    if (inv.rate > 0) inv.at += inv.rate; else invokes.Remove(inv);
                    if (!Call(inv.mb, inv.name)) Debug.Log("Trying to Invoke method: " + inv.mb.GetType().Name + "." + inv.name + " couldn't be called.");
                }
                foreach (var co in routines.ToArray())
                    if (!co.done && !co.eof && frame >= co.resumeFrame && now + Eps >= co.until && (co.waitFor == null || co.waitFor.done))
                    {
                        co.waitFor = null;
                        co.until = 0;
                        Step(co);
                    }
                Each("LateUpdate");
                foreach (var co in routines.ToArray())
                    if (co.eof && !co.done) { co.eof = false; Step(co); }
                FlushDestroys();
            }
            finally { depth--; inFixed = false; }
        }

        static void Each(string name)
        {
            foreach (var mb in all.ToArray()) if (mb.isOn && mb.started && !mb.destroyed) Call(mb, name);
        }

        internal static void Broadcast(string name, object arg)
        {
            foreach (var mb in all.ToArray())
                if (mb.awoken && !mb.destroyed && mb.go.scene) Call(mb, name, arg == null ? null : new[] { arg });
            Host.Flush();
        }

        internal static bool Send(GameObject g, string name, object arg)
        {
            bool any = false;
            foreach (var c in g.comps.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                var m = Method(mb.GetType(), name, 1);
                object[] args = null;
                if (m != null) args = new[] { Convert(arg, m.GetParameters()[0].ParameterType) };
                else if ((m = Method(mb.GetType(), name, 0)) == null) continue;
                any = true;
                Invoke(mb, m, args);
            }
            return any;
        }

        static object Convert(object v, Type t)
        {
            if (v != null && t.IsInstanceOfType(v)) return v;
            try { if (v != null) return System.Convert.ChangeType(v, t, CultureInfo.InvariantCulture); } catch (Exception) { }
            return t.IsValueType ? Activator.CreateInstance(t) : null;
        }
    }
}

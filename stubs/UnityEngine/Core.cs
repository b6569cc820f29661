// Stands in for the Unity engine's object model: Object, Component, Behaviour, MonoBehaviour, GameObject, Transform,
// the serialization attributes and UnityAction. The life cycle and the scene live in Runtime.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string mName = "";
        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => mName;
        internal virtual void SetName(string v) => mName = v;

        internal static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object x ? this == x : o == null && !Alive(this);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) => Scene.Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) => Scene.Destroy(obj, t);
        public static Object Instantiate(Object original) => Scene.Clone(original);
        public static T Instantiate<T>(T original) where T : Object => (T)Scene.Clone(original);
        public static T FindObjectOfType<T>() where T : Object => (T)(object)Scene.FindLive(typeof(T), false);
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        internal override string GetName() => go?.name;
        internal override void SetName(string v) { if (go != null) go.name = v; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public void GetComponents<T>(List<T> results) => go.GetComponents(results);
        public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        internal bool mEnabled = true;
        public bool enabled { get => mEnabled; set { if (mEnabled == value) return; mEnabled = value; if (this is MonoBehaviour mb) Scene.Refresh(mb); } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, isOn;
        public Coroutine StartCoroutine(IEnumerator routine) => Scene.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Scene.StopCoroutines(this);
        public void Invoke(string methodName, float time) => Scene.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Scene.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Scene.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => Scene.CancelInvoke(this, methodName);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool activeSelf_ = true, scene, placeholder;
        public Transform transform { get; }
        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { go = this };
            comps.Add(transform);
            scene = inScene;
            if (inScene) Scene.roots.Add(this);
        }
        public GameObject gameObject => this;
        public bool activeSelf => activeSelf_;
        public bool activeInHierarchy => scene && !destroyed && activeSelf_ && (transform.par == null || transform.par.go.activeInHierarchy);
        public void SetActive(bool value) { if (activeSelf_ == value) return; activeSelf_ = value; Scene.RefreshTree(this); }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType) => Scene.Add(this, componentType);
        public T GetComponent<T>() => (T)(object)Scene.Get(this, typeof(T));
        public Component GetComponent(Type type) => Scene.Get(this, type) as Component;
        public T[] GetComponents<T>() { var l = new List<T>(); GetComponents(l); return l.ToArray(); }
        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (var c in comps) if (c is T t) results.Add(t);
        }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            if (all.Length > 0) return all[0];
            // Unlike Unity, which gives null when nothing active matches, a type that
            // Scene.IsGameScript turns down falls back here to this object's own component, even
            // when the object itself is inactive.
            return Scene.IsGameScript(typeof(T)) ? default : GetComponent<T>();
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            void Walk(GameObject g)
            {
                if (!includeInactive && !g.activeInHierarchy) return;
                foreach (var c in g.comps) if (c is T t) l.Add(t);
                foreach (var k in g.transform.kids) Walk(k.go);
            }
            Walk(this);
            return l.ToArray();
        }
        public void SendMessage(string methodName, object value = null)
        {
            // A missing receiver is only logged in this stub, while Unity reports it as an error
            // under its default SendMessage options.
            if (!Scene.Send(this, methodName, value)) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
        public static GameObject Find(string name) => Scene.FindObject(name);
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform par;
        internal readonly List<Transform> kids = new List<Transform>();
        Vector3 mEuler;
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get => mEuler; set => mEuler = new Vector3(Quaternion.Norm(value.x), Quaternion.Norm(value.y), Quaternion.Norm(value.z)); }
        public Quaternion localRotation { get => Quaternion.Euler(mEuler); set => mEuler = value.eulerAngles; }
        /// <summary>
        /// Parent rotation and scale are ignored in this stub: the world position is the sum of the
        /// local positions up the parent chain, where Unity transforms through each parent's
        /// rotation and scale.
        /// </summary>
        public Vector3 position { get => par == null ? localPosition : par.position + localPosition; set => localPosition = par == null ? value : value - par.position; }
        public Vector3 eulerAngles { get => par == null ? mEuler : par.eulerAngles + mEuler; set => localEulerAngles = par == null ? value : value - par.eulerAngles; }
        public Transform parent { get => par; set => SetParent(value, true); }
        public Transform root => par == null ? this : par.root;
        public int childCount => kids.Count;
        public Transform GetChild(int index) => kids[index];
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == par) return;
            var world = position;
            bool sc = p != null ? p.go.scene : go.scene;
            if (par != null) par.kids.Remove(this); else Scene.roots.Remove(go);
            par = p;
            if (p != null) p.kids.Add(this); else if (sc) Scene.roots.Add(go);
            Scene.SetScene(go, sc);
            if (worldPositionStays) position = world;
            Scene.RefreshTree(go);
        }
        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                Transform next = null;
                foreach (var k in t.kids) if (k.go.name == part && !k.destroyed) { next = k; break; }
                // A name segment with no live child creates that child through Scene.MakeChild and
                // goes on from it, unlike Unity, which returns null; so lookups such as sys's
                // Find("prompt") go through even when the child was never built.
                t = next ?? Scene.MakeChild(t.go, part, true).transform;
            }
            return t;
        }
        public void Rotate(Vector3 eulers) => localEulerAngles = mEuler + eulers;
        public void Translate(Vector3 translation) => localPosition += translation;
        /// <summary>
        /// This only subtracts the world position, while Unity also undoes the parents' rotation
        /// and scale.
        /// </summary>
        public Vector3 InverseTransformPoint(Vector3 p) => p - position;
        public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class PropertyAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}

namespace UnityEngine.Events { public delegate void UnityAction(); }
namespace UnityEngine.UI { internal static class UINamespace { } }
namespace UnityEngine.EventSystems { internal static class EventSystemsNamespace { } }

// Stand-in for the Unity engine (host, not on these machines): objects, components, transforms, copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Objects, components, transforms, copies and events of the simulated engine: == treats
    /// destroyed objects as null, GameObjects register with Host, and waking, enabling and copying
    /// go through Host.Activation. Unlike Unity, Instantiate copies only plain fields, transforms
    /// ignore parent rotation and scale, and RequireComponent has no effect.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        string objectName = "";
        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override string ToString() => name;

        /// <summary>Takes effect at the end of the frame; null does nothing.</summary>
        public static void Destroy(Object o) { if (o != null) Host.destroyQueue.Add(o); }

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T copy = Instantiate(original, parent);
            Transform t = copy is GameObject g ? g.transform : ((Component)(Object)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Copies the whole object with its children and components; fields that the engine
        /// serializes (public or [SerializeField]) are copied, references into the original
        /// pointing at the copy's own parts. The copy wakes once it is active in the scene.
        /// </summary>
        static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map) CopyFields(pair.Key, pair.Value, map);
            if (parent != null) copy.transform.Attach(parent);
            copy.asset = false;
            Host.Activation(copy, false);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform.GetType(), true);
            copy.active = source.active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType());
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.Attach(copy.transform);
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            if (from is GameObject) return;
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsInitOnly) continue;
                    // Only Object references, UnityEvents, strings, nulls and value types are
                    // copied; arrays, lists and serializable class instances keep the new
                    // instance's defaults, whereas Unity's Instantiate copies them too.
                    object v = f.GetValue(from);
                    if (v is Object o) f.SetValue(to, map.TryGetValue(o, out Object m) ? m : o);
                    else if (v is UnityEvent e) f.SetValue(to, e.Clone(map));
                    else if (v == null || v is string || f.FieldType.IsValueType) f.SetValue(to, v);
                }
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, asset;
        public Transform transform { get; private set; }

        public GameObject(string name = "GameObject", params Type[] types) : this(name, types.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform), false)
        {
            foreach (Type t in types.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(t);
        }

        internal GameObject(string name, Type transformType, bool asset)
        {
            this.name = name;
            this.asset = asset;
            transform = (Transform)Activator.CreateInstance(transformType);
            transform.gameObject = this;
            components.Add(transform);
            Host.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal GameObject root => transform.parent == null ? this : transform.parent.gameObject.root;
        /// <summary>Active in the loaded scene, so the engine runs its components.</summary>
        internal bool Live => !destroyed && activeInHierarchy && !root.asset;

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = Live;
            active = value;
            Host.Activation(this, was);
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (Live) Host.Wake(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        /// <summary>This object and its descendants, depth first.</summary>
        internal IEnumerable<GameObject> Tree() =>
            new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.Tree()));

        /// <summary>Calls the method on each component, with the value when it takes one.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool found = false;
            foreach (Component c in components.ToList())
                found |= Host.Call(c, methodName, value);
            // Unity logs an error for a missing receiver, while this stub writes a plain log line.
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.Log("SendMessage " + methodName + " has no receiver");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        internal bool awoken, started;
    }

    public class Behaviour : Component
    {
        [SerializeField] bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (gameObject.Live) Host.Call(this, value ? "OnEnable" : "OnDisable", null);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = this };
            Host.coroutines.Add(c);
            Host.Resume(c);
            return c;
        }

        public void StopCoroutine(Coroutine c) { if (c != null) c.done = true; }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done;
        internal float wakeAt;
        internal int frame;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Position is the parent's position plus localPosition; parents' rotation and scale are ignored.</summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }
        public Quaternion rotation { get { return Quaternion.Euler(eulerAngles); } set { eulerAngles = value.eulerAngles; } }
        /// <summary>
        /// Fixed world directions whatever the rotation, unlike Unity, where they turn with the
        /// transform.
        /// </summary>
        public Vector3 up => Vector3.up;
        public Vector3 forward => Vector3.forward;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
        /// <summary>
        /// Adds the position only, ignoring the rotation and scale that Unity's TransformPoint
        /// applies.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) => position + p;

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 world = position;
            bool was = gameObject.Live;
            Attach(p);
            if (worldPositionStays) position = world;
            Host.Activation(gameObject, was);
        }

        internal void Attach(Transform p)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null) p.children.Add(this);
        }
    }

    /// <summary>The rect is centred on the pivot; anchoredPosition is localPosition's x and y.</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    /// <summary>
    /// The type is ignored and AddComponent never adds required components, unlike Unity, which
    /// adds them.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (UnityAction a in listeners.ToList()) a(); }

        /// <summary>A listener bound to a part of a copied object is bound to the copy's part.</summary>
        internal UnityEvent Clone(Dictionary<Object, Object> map)
        {
            var e = (UnityEvent)Activator.CreateInstance(GetType());
            // Every listener is copied, those added with AddListener included, while Unity's
            // Instantiate keeps only persistent listeners, since runtime ones are not serialized.
            foreach (UnityAction a in listeners)
                e.listeners.Add(a.Target is Object o && map.TryGetValue(o, out Object m)
                    ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), m, a.Method) : a);
            return e;
        }
    }
}

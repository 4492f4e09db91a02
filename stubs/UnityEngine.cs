// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, transforms and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string mName = "";
        internal bool mDestroyed;

        public virtual string name { get { return mName; } set { mName = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.mDestroyed; }
        public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || (!a && !b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o == null ? !this : ReferenceEquals(this, o); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object o) { Runtime.Destroy(o); }
        /// <summary>
        /// Any object in a hierarchy marks its root to be kept. Unity only honours root objects and
        /// warns for others.
        /// </summary>
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject g = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
            if (g) g.transform.root.gameObject.mKeep = true;
        }
        public static Object Instantiate(Object o) { return Runtime.Clone(o); }
        public static Object Instantiate(Object o, Vector3 position, Quaternion rotation)
        {
            Object c = Runtime.Clone(o);
            Transform t = c is GameObject ? ((GameObject)c).transform : c is Component ? ((Component)c).transform : null;
            if (t) { t.position = position; t.rotation = rotation; }
            return c;
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type t) { return FindObjectsOfType(t).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type t)
        {
            List<Object> l = new List<Object>();
            foreach (GameObject g in Runtime.Objects.ToArray())
                if (g.activeInHierarchy)
                {
                    if (t.IsInstanceOfType(g)) l.Add(g);
                    l.AddRange(g.mComps.Where(t.IsInstanceOfType));
                }
            return l.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComps = new List<Component>();
        internal bool mActive = true, mKeep, mAsset;
        readonly Transform mTransform;

        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            mAsset = asset;
            mTransform = new Transform();
            mTransform.mGo = this;
            mComps.Add(mTransform);
            if (!asset) Runtime.Objects.Add(this);
        }

        public Transform transform { get { return mTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return mActive; } }
        public bool activeInHierarchy { get { return mActive && !mDestroyed && (mTransform.mParent == null || mTransform.mParent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// No OnEnable or OnDisable message is sent on activation changes here, as Unity does; only
        /// Awake and the stopping of coroutines follow.
        /// </summary>
        public void SetActive(bool value)
        {
            if (mActive == value) return;
            bool was = activeInHierarchy;
            mActive = value;
            Runtime.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type t)
        {
            Component c = (Component)Activator.CreateInstance(t, true);
            Runtime.Attach(this, c);
            return c;
        }

        public T GetComponent<T>() { return mComps.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type t) { return mComps.FirstOrDefault(t.IsInstanceOfType); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> l = new List<T>();
            Collect(l, includeInactive);
            return l.ToArray();
        }
        void Collect<T>(List<T> l, bool inactive)
        {
            if (!inactive && !activeInHierarchy) return;
            l.AddRange(mComps.OfType<T>());
            foreach (Transform c in mTransform.mChildren) c.gameObject.Collect(l, inactive);
        }
    }

    public class Component : Object
    {
        internal GameObject mGo;

        public GameObject gameObject { get { return mGo; } }
        public Transform transform { get { return mGo.transform; } }
        public override string name { get { return mGo.name; } set { mGo.name = value; } }

        public T GetComponent<T>() { return mGo.GetComponent<T>(); }
        public Component GetComponent(Type t) { return mGo.GetComponent(t); }
        public T[] GetComponentsInChildren<T>() { return mGo.GetComponentsInChildren<T>(false); }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform mParent;
        internal readonly List<Transform> mChildren = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get { return mParent; } set { SetParent(value); } }
        public Transform root { get { return mParent == null ? this : mParent.root; } }
        public int childCount { get { return mChildren.Count; } }
        public Transform GetChild(int index) { return mChildren[index]; }
        public IEnumerator GetEnumerator() { return mChildren.ToList().GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, mParent)) return;
            Vector3 wp = position;
            Quaternion wr = rotation;
            bool was = gameObject.activeInHierarchy;
            if (mParent != null) mParent.mChildren.Remove(this);
            mParent = p;
            if (p != null) p.mChildren.Add(this);
            if (worldPositionStays) { position = wp; rotation = wr; }
            Runtime.ActiveChanged(gameObject, was);
        }

        public Vector3 position
        {
            get { return mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
            set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
            set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }
        internal Vector3 lossyScale { get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); } }
        internal Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }
    }

    public class Behaviour : Component
    {
        bool mEnabled = true;
        /// <summary>
        /// Only the EnabledSet hook runs. Unity also sends OnEnable or OnDisable, and Start is
        /// still deferred to the next Frame here.
        /// </summary>
        public bool enabled { get { return mEnabled; } set { mEnabled = value; EnabledSet(value); } }
        internal virtual void EnabledSet(bool value) { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool mAwoken, mStarted;

        public Coroutine StartCoroutine(IEnumerator routine) { return Runtime.StartCoroutine(this, routine); }
    }

    public class YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour mOwner;
        internal readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        internal object mWait;
        internal int mFrame;
        internal bool mDone;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}

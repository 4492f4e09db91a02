// Stand-in for the Unity engine's player loop: messages, coroutines, destruction, cloning and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Runtime
    {
        internal static List<GameObject> Objects = new List<GameObject>();
        static List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        static List<Coroutine> Routines = new List<Coroutine>();
        static List<Object> DestroyQueue = new List<Object>();
        static List<KeyValuePair<int, Action>> Later = new List<KeyValuePair<int, Action>>();
        static Dictionary<KeyValuePair<Type, string>, MethodInfo> Methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        static string LoadRequest;
        static bool InFrame;

        internal static object Call(MonoBehaviour b, string name, params object[] args)
        {
            Type type = b.GetType();
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            MethodInfo m;
            if (!Methods.TryGetValue(key, out m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                Methods[key] = m;
            }
            if (m == null) return null;
            try { return m.Invoke(b, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        static void Report(Exception e) { Console.Error.WriteLine(e); }

        internal static void Attach(GameObject g, Component c)
        {
            c.mGo = g;
            g.mComps.Add(c);
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || g.mAsset) return;
            Behaviours.Add(b);
            if (g.activeInHierarchy) Awake(b);
        }

        static void Awake(MonoBehaviour b)
        {
            b.mAwoken = true;
            Call(b, "Awake");
        }

        internal static void ActiveChanged(GameObject g, bool was)
        {
            bool now = g.activeInHierarchy;
            if (was == now || g.mAsset) return;
            if (now) AwakeTree(g);
            else foreach (Coroutine c in Routines) if (!c.mOwner.gameObject.activeInHierarchy) c.mDone = true;
        }

        static void AwakeTree(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (Component c in g.mComps.ToArray())
                if (c is MonoBehaviour && !((MonoBehaviour)c).mAwoken && !c.mDestroyed) Awake((MonoBehaviour)c);
            foreach (Transform t in g.transform.mChildren.ToArray()) AwakeTree(t.gameObject);
        }

        internal static void RunLater(Action a) { Later.Add(new KeyValuePair<int, Action>(Time.frameCount, a)); }

        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator e)
        {
            if (!b.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + b.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { mOwner = b };
            c.mStack.Push(e);
            Routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            while (!c.mDone)
            {
                IEnumerator top = c.mStack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Report(e); c.mDone = true; return; }
                if (!moved)
                {
                    c.mStack.Pop();
                    if (c.mStack.Count == 0) c.mDone = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { c.mStack.Push((IEnumerator)y); continue; }
                c.mWait = y;
                c.mFrame = Time.frameCount;
                return;
            }
        }

        static bool Ready(Coroutine c, bool fixedPhase)
        {
            object w = c.mWait;
            // Any yielded value other than WaitForFixedUpdate, WWW or a Coroutine resumes on the
            // next frame's Update pass, WaitForSeconds included. Unity holds a WaitForSeconds
            // until that much scaled time has passed.
            if (Time.frameCount <= c.mFrame || fixedPhase != w is WaitForFixedUpdate) return false;
            if (w is WWW) return ((WWW)w).isDone;
            if (w is Coroutine) return ((Coroutine)w).mDone;
            return true;
        }

        static void Resume(bool fixedPhase)
        {
            foreach (Coroutine c in Routines.ToArray())
                if (!c.mDone && Ready(c, fixedPhase)) Step(c);
            Routines.RemoveAll(c => c.mDone);
        }

        static bool Live(MonoBehaviour b) { return !b.mDestroyed && b.mStarted && b.enabled && b.gameObject.activeInHierarchy; }

        static void Send(string name)
        {
            foreach (MonoBehaviour b in Behaviours.ToArray()) if (Live(b)) Call(b, name);
        }

        /// <summary>
        /// FixedUpdate runs exactly once per Frame, before Update. In Unity it can run zero or
        /// several times per frame, depending on the fixed timestep.
        /// </summary>
        internal static void Frame()
        {
            InFrame = true;
            Time.frameCount++;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Behaviours.ToArray())
                if (b.mAwoken && !b.mStarted && !b.mDestroyed && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.mStarted = true;
                    IEnumerator e = Call(b, "Start") as IEnumerator;
                    if (e != null) StartCoroutine(b, e);
                }
            foreach (KeyValuePair<int, Action> a in Later.ToArray())
                if (a.Key < Time.frameCount)
                {
                    Later.Remove(a);
                    try { a.Value(); }
                    catch (Exception e) { Report(e); }
                }
            Send("FixedUpdate");
            Resume(true);
            Send("Update");
            Resume(false);
            Send("LateUpdate");
            while (DestroyQueue.Count > 0)
            {
                Object[] q = DestroyQueue.ToArray();
                DestroyQueue.Clear();
                foreach (Object o in q) Kill(o);
            }
            Sweep();
            InFrame = false;
            if (LoadRequest != null) { string n = LoadRequest; LoadRequest = null; Load(n); }
        }

        internal static void Destroy(Object o)
        {
            if (o) DestroyQueue.Add(o);
        }

        /// <summary>
        /// No OnDestroy or OnDisable message is sent here, whereas Unity sends OnDestroy to each
        /// destroyed MonoBehaviour. Destroying a Transform alone is skipped silently here, while
        /// Unity logs an error instead.
        /// </summary>
        static void Kill(Object o)
        {
            if (!o) return;
            GameObject g = o as GameObject;
            if (g != null)
            {
                foreach (Transform t in g.transform.mChildren.ToArray()) Kill(t.gameObject);
                foreach (Component c in g.mComps.ToArray()) Kill(c);
                if (g.transform.mParent != null) g.transform.mParent.mChildren.Remove(g.transform);
                g.transform.mDestroyed = true;
            }
            else if (o is Transform) return;
            else if (o is Component)
            {
                Component c = (Component)o;
                c.mGo.mComps.Remove(c);
                foreach (Coroutine r in Routines) if (r.mOwner == c) r.mDone = true;
            }
            o.mDestroyed = true;
        }

        static void Sweep()
        {
            Objects.RemoveAll(g => g.mDestroyed);
            Behaviours.RemoveAll(b => b.mDestroyed);
            Routines.RemoveAll(c => c.mDone || c.mOwner.mDestroyed);
        }

        internal static void LoadLevel(string name)
        {
            if (InFrame) LoadRequest = name;
            else Load(name);
        }

        static void Load(string name)
        {
            foreach (GameObject g in Objects.ToArray())
                if (g.transform.mParent == null && !g.mKeep) Kill(g);
            Sweep();
            if (Host.SceneBuilder != null) Host.SceneBuilder(name);
        }

        internal static void Quit()
        {
            MonoBehaviour[] all = Behaviours.Where(b => !b.mDestroyed).ToArray();
            foreach (MonoBehaviour b in all) Call(b, "OnApplicationPause", true);
            foreach (MonoBehaviour b in all) Call(b, "OnApplicationQuit");
        }

        internal static void Reset()
        {
            foreach (GameObject g in Objects.ToArray()) Kill(g);
            Objects.Clear();
            Behaviours.Clear();
            Routines.Clear();
            DestroyQueue.Clear();
            Later.Clear();
            LoadRequest = null;
            InFrame = false;
            Time.time = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            PlayerPrefs.Unload();
        }

        /// <summary>
        /// CopyFields copies every instance field, private ones included, and shares any non-Object
        /// reference other than arrays and List&lt;T&gt;. Unity copies only serialized fields and
        /// gives serializable class values their own copy, so unserialized fields start at their
        /// defaults.
        /// </summary>
        internal static Object Clone(Object o)
        {
            GameObject src = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
            if (src == null)
            {
                Object n = (Object)Copy(o, new Dictionary<Object, Object>());
                n.name = o.name + "(Clone)";
                return n;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(src, null, map);
            root.name = src.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> p in map.ToArray())
                if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, p.Key.GetType(), map);
            foreach (KeyValuePair<Object, Object> p in map.ToArray())
                if (p.Key is Behaviour) ((Behaviour)p.Value).enabled = ((Behaviour)p.Key).enabled;
            AwakeTree(root);
            return map[o];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(src.name, false);
            g.mActive = src.mActive;
            map[src] = g;
            map[src.transform] = g.transform;
            if (parent != null) { g.transform.mParent = parent; parent.mChildren.Add(g.transform); }
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (Component c in src.mComps)
                if (!(c is Transform))
                {
                    Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                    n.mGo = g;
                    g.mComps.Add(n);
                    if (n is MonoBehaviour) Behaviours.Add((MonoBehaviour)n);
                    map[c] = n;
                }
            foreach (Transform t in src.transform.mChildren) CloneTree(t.gameObject, g.transform, map);
            return g;
        }

        static bool Engine(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(GameObject);
        }

        static object Copy(object o, Dictionary<Object, Object> map)
        {
            object n = Activator.CreateInstance(o.GetType(), true);
            CopyFields(o, n, o.GetType(), map);
            return n;
        }

        static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != typeof(object) && !Engine(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            Object u = v as Object;
            if (u != null) { Object m; return map.TryGetValue(u, out m) ? m : v; }
            Array a = v as Array;
            if (a != null)
            {
                Array c = (Array)a.Clone();
                if (a.Rank == 1) for (int i = 0; i < a.Length; i++) c.SetValue(Remap(a.GetValue(i), map), i);
                return c;
            }
            IList l = v as IList;
            if (l != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList c = (IList)Activator.CreateInstance(v.GetType());
                foreach (object x in l) c.Add(Remap(x, map));
                return c;
            }
            return v;
        }

        internal static IEnumerable<GameObject> Roots { get { return Objects.Where(g => !g.mDestroyed && g.transform.mParent == null).ToArray(); } }
    }
}

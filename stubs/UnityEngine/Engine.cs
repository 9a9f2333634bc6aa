// Stand-in for the Unity engine's runtime: one static world of objects that a host or a test
// resets, fills and drives frame by frame (Start, Update, coroutines, Invoke, tweens, deferred
// Destroy), plus Instantiate's hierarchy cloning and a builder for objects as a prefab holds them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Length of one frame in seconds.</summary>
        public const float FrameTime = 0.02f;

        internal static List<GameObject> s_Objects = new List<GameObject>();
        static Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
        static List<Coroutine> s_Coroutines = new List<Coroutine>();
        static List<Tuple<MonoBehaviour, string, float>> s_Invokes = new List<Tuple<MonoBehaviour, string, float>>();
        static List<Action> s_Later = new List<Action>();
        static List<Object> s_ToDestroy = new List<Object>();
        static Dictionary<Tuple<Type, string>, MethodInfo> s_Methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
        internal static int s_Frame;

        /// <summary>What the game logged: Debug, OpenURL and analytics lines, in order.</summary>
        public static List<string> Logs = new List<string>();
        /// <summary>When false, log lines are only recorded, not printed.</summary>
        public static bool Print = true;

        /// <summary>Empties the world: objects, prefabs, PlayerPrefs, time, tweens, ad and store settings.</summary>
        public static void Reset()
        {
            s_Objects.Clear(); s_Prefabs.Clear(); s_Coroutines.Clear(); s_Invokes.Clear(); s_Later.Clear(); s_ToDestroy.Clear();
            Logs.Clear();
            s_Frame = 0;
            Time.time = 0; Time.deltaTime = FrameTime;
            Input.mousePosition = Vector3.zero; Input.s_Down.Clear();
            PlayerPrefs.DeleteAll();
            DG.Tweening.DOTween.Clear();
            StandIn.Ads.Reset();
            StandIn.Store.Reset();
            UnityEngine.Analytics.Analytics.Reset();
        }

        public static void Log(string line)
        {
            Logs.Add(line);
            if (Print) { Console.WriteLine(line); }
        }

        internal static void Later(Action action) { s_Later.Add(action); }

        /// <summary>Makes the object an asset that Resources.Load finds under the path.</summary>
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            MarkAsset(prefab.transform);
            s_Prefabs[path] = prefab;
        }
        internal static GameObject LoadPrefab(string path)
        {
            GameObject go;
            return s_Prefabs.TryGetValue(path, out go) ? go : null;
        }
        /// <summary>Takes an object out of the scene: frames and Find skip it, and Instantiate clones it into the scene.</summary>
        public static void MarkAsset(Transform t)
        {
            t.gameObject.m_IsAsset = true;
            foreach (Transform c in t.m_Children) { MarkAsset(c); }
        }

        /// <summary>Runs frames of FrameTime until the given time has passed.</summary>
        public static void Advance(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames; i++) { Step(); }
        }

        /// <summary>One frame: Start, Update, coroutines, Invoke, tweens, then the deferred Destroy.</summary>
        public static void Step()
        {
            s_Frame++;
            // deltaTime is always FrameTime here, so Time.time grows by exactly 0.02 s each Step;
            // in Unity, deltaTime is the measured length of the previous frame.
            Time.deltaTime = FrameTime;
            Time.time += FrameTime;
            List<Action> later = s_Later;
            s_Later = new List<Action>();
            foreach (Action a in later) { a(); }
            List<MonoBehaviour> live = Behaviours();
            foreach (MonoBehaviour b in live)
            {
                // Call drops the return value, so a Start written as an IEnumerator only builds
                // its iterator and never runs. Unity starts such a Start as a coroutine.
                if (!b.m_Started && Alive(b)) { b.m_Started = true; Call(b, "Start"); }
            }
            // Only Start and Update are called each frame, so FixedUpdate and LateUpdate never run
            // in this stub; Unity calls both every frame.
            foreach (MonoBehaviour b in live)
            {
                if (b.m_Started && Alive(b)) { Call(b, "Update"); }
            }
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (!c.m_Stopped && c.m_WakeFrame <= s_Frame && Time.time + 1e-4f >= c.m_WakeTime && (c.m_Www == null || c.m_Www.isDone)) { Resume(c); }
            }
            s_Coroutines.RemoveAll(c => c.m_Stopped);
            foreach (var inv in s_Invokes.Where(i => i.Item3 <= Time.time + 1e-4f).ToList())
            {
                s_Invokes.Remove(inv);
                if (inv.Item1 != null) { Call(inv.Item1, inv.Item2); }
            }
            DG.Tweening.DOTween.Update(FrameTime);
            Input.s_Down.Clear();
            List<Object> dead = s_ToDestroy;
            s_ToDestroy = new List<Object>();
            foreach (Object o in dead) { DestroyNow(o); }
        }

        /// <summary>Host: the components of type T on active scene objects, in hierarchy order.</summary>
        public static List<T> Active<T>()
        {
            List<T> list = new List<T>();
            foreach (GameObject g in s_Objects) { if (g.InScene && g.transform.m_Parent == null) { AddActive(g.transform, list); } }
            return list;
        }
        static void AddActive<T>(Transform t, List<T> list)
        {
            if (!t.gameObject.m_ActiveSelf) { return; }
            list.AddRange(t.gameObject.m_Components.OfType<T>());
            foreach (Transform c in t.m_Children) { AddActive(c, list); }
        }

        static bool Alive(MonoBehaviour b) { return b != null && b.enabled && b.gameObject.InScene && b.gameObject.activeInHierarchy; }
        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject g in s_Objects.ToArray())
            {
                if (g.InScene && g.activeInHierarchy) { list.AddRange(g.m_Components.OfType<MonoBehaviour>()); }
            }
            return list;
        }

        /// <summary>Calls a method by name (public or not, declared on the type or a base); null when there is none.</summary>
        internal static object Call(object target, string method)
        {
            Type type = target.GetType();
            var key = Tuple.Create(type, method);
            MethodInfo m;
            if (!s_Methods.TryGetValue(key, out m))
            {
                for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                s_Methods[key] = m;
            }
            return m == null ? null : m.Invoke(target, null);
        }

        #region coroutines and Invoke
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine c = new Coroutine { m_Owner = owner, m_Name = name };
            c.m_Routine.Push(routine);
            s_Coroutines.Add(c);
            Resume(c);
            return c;
        }
        static void Resume(Coroutine c)
        {
            c.m_Www = null;
            while (c.m_Routine.Count > 0)
            {
                IEnumerator top = c.m_Routine.Peek();
                if (!top.MoveNext()) { c.m_Routine.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator inner) { c.m_Routine.Push(inner); continue; }
                c.m_WakeFrame = s_Frame + 1;
                c.m_WakeTime = y is WaitForSeconds w ? Time.time + w.m_Seconds : 0;
                c.m_Www = y as WWW;
                return;
            }
            c.m_Stopped = true;
        }
        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (Coroutine c in s_Coroutines) { if (match(c)) { c.m_Stopped = true; } }
        }
        internal static void Invoke(MonoBehaviour owner, string method, float time)
        {
            s_Invokes.Add(Tuple.Create(owner, method, Time.time + time));
        }
        #endregion

        #region activation and destruction
        /// <summary>Applies a change and calls OnEnable/OnDisable where activeInHierarchy changed; deactivation stops coroutines.</summary>
        internal static void ChangeActivation(Transform root, Action change)
        {
            List<Behaviour> all = new List<Behaviour>();
            Collect(root, all);
            List<bool> before = all.Select(b => b.gameObject.activeInHierarchy).ToList();
            change();
            for (int i = 0; i < all.Count; i++)
            {
                MonoBehaviour b = all[i] as MonoBehaviour;
                bool now = b != null && b.gameObject.activeInHierarchy;
                if (b == null || now == before[i] || !b.gameObject.InScene || !b.enabled) { continue; }
                if (now) { Call(b, "OnEnable"); }
                else { StopCoroutines(c => c.m_Owner == b); Call(b, "OnDisable"); }
            }
        }
        static void Collect(Transform t, List<Behaviour> list)
        {
            list.AddRange(t.gameObject.m_Components.OfType<Behaviour>());
            foreach (Transform c in t.m_Children) { Collect(c, list); }
        }

        internal static void DestroyLater(Object o) { if (o != null) { s_ToDestroy.Add(o); } }
        static void DestroyNow(Object o)
        {
            if (o == null) { return; }
            GameObject go = o as GameObject;
            if (go == null)
            {
                Component comp = o as Component;
                // Destroying a component only detaches it and marks it destroyed, with no
                // OnDisable or OnDestroy call. Unity calls both on an enabled MonoBehaviour that
                // is destroyed.
                if (comp != null) { comp.m_GameObject.m_Components.Remove(comp); comp.m_Destroyed = true; }
                else { o.m_Destroyed = true; }
                return;
            }
            // Destroying an active GameObject calls OnDisable through ChangeActivation, but
            // OnDestroy is never called, while Unity calls it on each of the object's
            // MonoBehaviours.
            if (go.activeInHierarchy) { ChangeActivation(go.transform, () => go.m_ActiveSelf = false); }
            Transform t = go.transform;
            if (t.m_Parent != null) { t.m_Parent.m_Children.Remove(t); t.m_Parent = null; }
            MarkDestroyed(t);
            s_Objects.RemoveAll(g => g.m_Destroyed);
        }
        static void MarkDestroyed(Transform t)
        {
            t.gameObject.m_Destroyed = true;
            foreach (Component c in t.gameObject.m_Components)
            {
                c.m_Destroyed = true;
                if (c is MonoBehaviour b) { StopCoroutines(x => x.m_Owner == b); s_Invokes.RemoveAll(i => i.Item1 == b); }
            }
            foreach (Transform c in t.m_Children) { MarkDestroyed(c); }
        }
        #endregion

        #region components, cloning and prefab-like building
        internal static Component CreateComponent(GameObject go, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            c.name = go.name;
            go.m_Components.Add(c);
            return c;
        }

        /// <summary>Instantiate: clones the whole hierarchy of a GameObject or of a component's object.</summary>
        internal static Object Clone(Object original)
        {
            Component comp = original as Component;
            GameObject source = comp != null ? comp.gameObject : (GameObject)original;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneObject(source.transform, null, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component from) { CopyFields(from, pair.Value, from.GetType(), map); }
            }
            foreach (MonoBehaviour b in AllBehaviours(copy.transform))
            {
                if (b.gameObject.activeInHierarchy) { Call(b, "Awake"); if (b.enabled) { Call(b, "OnEnable"); } }
            }
            return comp != null ? (Object)map[comp] : copy;
        }
        static IEnumerable<MonoBehaviour> AllBehaviours(Transform t)
        {
            List<Behaviour> list = new List<Behaviour>();
            Collect(t, list);
            return list.OfType<MonoBehaviour>();
        }
        static GameObject CloneObject(Transform from, Transform parent, Dictionary<object, object> map)
        {
            GameObject src = from.gameObject;
            GameObject go = new GameObject(src.name, true) { layer = src.layer, m_ActiveSelf = src.m_ActiveSelf };
            map[src] = go;
            foreach (Component c in src.m_Components) { map[c] = CreateComponent(go, c.GetType()); }
            Transform t = go.transform;
            t.m_Parent = parent;
            if (parent != null) { parent.m_Children.Add(t); }
            foreach (Transform child in from.m_Children) { CloneObject(child, t, map); }
            return go;
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) { return false; }
            // The engine's own types keep all their state; the game's keep public and [SerializeField] fields.
            return f.DeclaringType.Assembly == typeof(Engine).Assembly || f.IsPublic || f.IsDefined(typeof(SerializeField));
        }
        static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (Serialized(f)) { f.SetValue(to, CopyValue(f.GetValue(from), map)); }
                }
            }
        }
        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType) { return v; }
            object mapped;
            if (v is Object) { return map.TryGetValue(v, out mapped) ? mapped : v; }
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { copy.SetValue(CopyValue(a.GetValue(i), map), i); }
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) { copy.Add(CopyValue(e, map)); }
                return copy;
            }
            if (v.GetType().IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = Activator.CreateInstance(v.GetType(), true);
                CopyFields(v, copy, v.GetType(), map);
                return copy;
            }
            // A Dictionary, or an object of a class without [Serializable], is returned as it is,
            // so the clone shares it with the original. Unity does not copy such fields, so its
            // clone keeps the value its own field initializer gives.
            return v;
        }

        /// <summary>
        /// Builds an object as a prefab would arrive: a GameObject with the component, whose unset
        /// serialized references to engine objects (Image, Text, RawImage, RectTransform, InputField,
        /// GameObject, Sprite, ...) are filled with blank ones, each on its own child. References to
        /// the game's classes and arrays are left for the caller.
        /// </summary>
        public static T Build<T>(string name = null, Transform parent = null) where T : Component
        {
            GameObject go = new GameObject(name ?? typeof(T).Name);
            if (parent != null) { go.transform.SetParent(parent, false); }
            T c = go.GetComponent<T>() ?? go.AddComponent<T>();
            for (Type t = typeof(T); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Serialized(f) || f.GetValue(c) != null) { continue; }
                    object blank = Blank(f.FieldType, f.Name, go.transform);
                    if (blank != null) { f.SetValue(c, blank); }
                }
            }
            return c;
        }
        static object Blank(Type type, string name, Transform parent)
        {
            if (type == typeof(Sprite)) { return BlankSprite(name, 8, 8); }
            if (type == typeof(Texture2D)) { return new Texture2D(8, 8) { name = name }; }
            if (type == typeof(GameObject)) { return Child(name, parent); }
            if (type == typeof(Transform) || type == typeof(RectTransform)) { return Child(name, parent).transform; }
            if (typeof(Component).IsAssignableFrom(type) && type.Assembly == typeof(Engine).Assembly && !type.IsAbstract)
            {
                GameObject go = Child(name, parent);
                Component c = go.GetComponent(type) ?? go.AddComponent(type);
                if (c is UI.InputField input) { input.textComponent = go.AddComponent<UI.Text>(); }
                return c;
            }
            return null;
        }
        static GameObject Child(string name, Transform parent)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent, false);
            return go;
        }
        /// <summary>A blank sprite (a transparent texture) of the given size: placeholder art.</summary>
        public static Sprite BlankSprite(string name, int width, int height)
        {
            Sprite s = Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
            s.name = name;
            return s;
        }
        #endregion
    }
}

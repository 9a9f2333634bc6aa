// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and RectTransform. The world they live in is Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        [NonSerialized] internal bool m_Destroyed;

        /// <summary>As in Unity, a destroyed object equals null and is false.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.m_Destroyed, bn = ReferenceEquals(b, null) || b.m_Destroyed;
            if (an || bn) { return an && bn; }
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object u ? this == u : o == null && m_Destroyed; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }
        public static Object Instantiate(Object original) { return Engine.Clone(original); }
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object o, float t = 0f) { Engine.DestroyLater(o); }
    }

    public class GameObject : Object
    {
        [NonSerialized] internal List<Component> m_Components = new List<Component>();
        [NonSerialized] internal bool m_IsAsset;
        internal bool m_ActiveSelf = true;
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            // Every new object here starts with a RectTransform, unlike Unity, where a GameObject
            // made by its constructor gets a plain Transform.
            AddComponent<RectTransform>();
            Engine.s_Objects.Add(this);
        }
        /// <summary>Used by Instantiate, which adds the transform itself.</summary>
        internal GameObject(string name, bool bare) { this.name = name; Engine.s_Objects.Add(this); }

        public Transform transform { get { return (Transform)m_Components[0]; } }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.m_Parent) { if (!t.gameObject.m_ActiveSelf) { return false; } }
                return true;
            }
        }
        internal bool InScene { get { return !m_Destroyed && !m_IsAsset; } }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) { return; }
            Engine.ChangeActivation(transform, () => m_ActiveSelf = value);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = Engine.CreateComponent(this, type);
            if (c is MonoBehaviour b && activeInHierarchy && InScene) { Engine.Call(b, "Awake"); Engine.Call(b, "OnEnable"); }
            return c;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return m_Components.Find(c => type.IsInstanceOfType(c)); }
        public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }
        public T[] GetComponents<T>() { return m_Components.OfType<T>().ToArray(); }

        /// <summary>Finds an active scene object by name.</summary>
        public static GameObject Find(string name)
        {
            // The name is compared whole, so a name containing '/' finds only an object named
            // exactly that, unlike Unity, which reads it as a path down the hierarchy.
            return Engine.s_Objects.Find(g => g.InScene && g.name == name && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;
        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() { return transform.FindInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal string m_Name;
        internal Stack<IEnumerator> m_Routine = new Stack<IEnumerator>();
        internal float m_WakeTime;
        internal int m_WakeFrame;
        internal WWW m_Www;
        internal bool m_Stopped;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_Started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName)
        {
            return Engine.StartCoroutine(this, (IEnumerator)Engine.Call(this, methodName), methodName);
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) { routine.m_Stopped = true; } }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(c => c.m_Owner == this && c.m_Name == methodName); }
        public void StopAllCoroutines() { Engine.StopCoroutines(c => c.m_Owner == this); }
        public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition;
        internal Vector3 m_LocalEuler;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return m_Parent; } set { SetParent(value); } }
        public int childCount { get { return m_Children.Count; } }
        public Transform GetChild(int index) { return m_Children[index]; }
        public int GetSiblingIndex() { return m_Parent == null ? 0 : m_Parent.m_Children.IndexOf(this); }
        public void SetAsFirstSibling() { if (m_Parent != null) { m_Parent.m_Children.Remove(this); m_Parent.m_Children.Insert(0, this); } }
        public void SetAsLastSibling() { if (m_Parent != null) { m_Parent.m_Children.Remove(this); m_Parent.m_Children.Add(this); } }
        public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }

        public void SetParent(Transform parent) { SetParent(parent, true); }
        /// <summary>With worldPositionStays the world position is kept, else the local one.</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            Engine.ChangeActivation(this, () =>
            {
                if (m_Parent != null) { m_Parent.m_Children.Remove(this); }
                m_Parent = parent;
                if (parent != null) { parent.m_Children.Add(this); }
            });
            // Only the world position is restored. Unity's SetParent with worldPositionStays also
            // keeps the world rotation and scale, while here the local euler angles and the scale
            // stay as they were.
            if (worldPositionStays) { position = world; }
        }

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        /// <summary>World position: the sum of local positions up the hierarchy (no rotation or scale).</summary>
        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.position + m_LocalPosition; }
            set { m_LocalPosition = m_Parent == null ? value : value - m_Parent.position; }
        }
        public Vector3 localEulerAngles { get { return m_LocalEuler; } set { m_LocalEuler = value; } }
        public Vector3 eulerAngles
        {
            // Angles are added and read back as stored, never wrapped into 0 to 360 as Unity
            // reports them: a parent at 0 and a local z of -72 read -72 here but 288 in Unity.
            get { return m_Parent == null ? m_LocalEuler : m_Parent.eulerAngles + m_LocalEuler; }
            set { m_LocalEuler = m_Parent == null ? value : value - m_Parent.eulerAngles; }
        }
        public Quaternion rotation { get { return Quaternion.Euler(eulerAngles); } set { eulerAngles = value.eulerAngles; } }
        public Quaternion localRotation { get { return Quaternion.Euler(m_LocalEuler); } set { m_LocalEuler = value.eulerAngles; } }

        public Transform Find(string name) { return m_Children.Find(c => c.gameObject.name == name); }

        /// <summary>Depth first, this object first; inactive objects are skipped as in Unity.</summary>
        internal T FindInChildren<T>()
        {
            if (!gameObject.activeInHierarchy) { return default(T); }
            T c = gameObject.GetComponent<T>();
            if (c != null) { return c; }
            foreach (Transform child in m_Children)
            {
                c = child.FindInChildren<T>();
                if (c != null) { return c; }
            }
            return default(T);
        }
    }

    /// <summary>Anchors and pivot are taken as centred: anchoredPosition is the local position's x and y.</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition
        {
            get { return new Vector2(m_LocalPosition.x, m_LocalPosition.y); }
            set { m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z); }
        }
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
    }
}

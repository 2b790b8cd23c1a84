// Stand-in for the Unity engine (UnityEngine), which can't be had here: the object model that the
// game's scripts call (objects, components, behaviours, transforms, prefabs and Instantiate), and
// no more. It is not the engine; Host.cs plays the engine's frame loop.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.m_destroyed; }

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
                return !(a ?? b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj, float t = 0f) { Host.DestroyLater(obj, t); }
        public static void DestroyObject(Object obj, float t = 0f) { Host.DestroyLater(obj, t); }

        /// <summary>
        /// Casting to GameObject means a component passed here throws InvalidCastException, unlike
        /// Unity, which copies the component's game object and returns the copied component.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            Transform source = ((GameObject)original).transform;
            return Instantiate(original, source.position, source.rotation);
        }

        /// <summary>
        /// Copies the object with its components and children into the scene. Public fields of the
        /// scripts, and the engine components' own state, are copied; references to the original's
        /// objects point at the copy's counterparts. Awake runs on the copy's active behaviours.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var pairs = new List<Component[]>();
            GameObject copy = Copy((GameObject)original, map, pairs);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component[] pair in pairs)
                CopyFields(pair[0], pair[1], map);
            foreach (Component[] pair in pairs)
                if (pair[1] is MonoBehaviour behaviour && Host.IsActive(behaviour))
                    Host.Awake(behaviour);
            return copy;
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map, List<Component[]> pairs)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.m_activeSelf = source.m_activeSelf;
            // Rotation isn't copied, so a child keeps identity rotation in the copy, unlike Unity,
            // which keeps each child's rotation.
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.m_components)
            {
                if (component is Transform)
                    continue;
                Component added = (Component)Activator.CreateInstance(component.GetType(), true);
                added.m_gameObject = copy;
                copy.m_components.Add(added);
                map[component] = added;
                pairs.Add(new[] { component, added });
            }
            foreach (Transform child in source.transform.m_children.ToArray())
            {
                Transform childCopy = Copy(child.gameObject, map, pairs).transform;
                Vector3 local = childCopy.localPosition;
                childCopy.parent = copy.transform;
                childCopy.localPosition = local;
            }
            return copy;
        }

        static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            for (Type type = source.GetType(); type != typeof(Component); type = type.BaseType)
            {
                bool engine = type.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields of scripts are skipped here, unlike Unity, which also copies
                    // those marked SerializeField; a public list ends up shared by both objects
                    // here, while Unity gives the copy its own.
                    if (field.IsPublic || (engine && field.Name != "m_awoken" && field.Name != "m_started"))
                        field.SetValue(target, Remap(field.GetValue(source), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj && map.TryGetValue(obj, out Object found))
                return found;
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }
    }

    public class GameObject : Object
    {
        internal bool m_activeSelf = true;
        internal bool m_isPrefab;
        internal List<Component> m_components = new List<Component>();
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.s_objects.Add(this);
        }

        public Transform transform { get; private set; }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public bool activeSelf { get { return m_activeSelf; } }

        /// <summary>
        /// Active up to its root, which is in the scene: a prefab and everything under it stays out
        /// of the scene until it is instantiated.
        /// </summary>
        public bool activeInHierarchy
        {
            get { return m_activeSelf && !m_destroyed && (transform.parent == null ? !m_isPrefab : transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
        /// behaviours.
        /// </summary>
        public void SetActive(bool value) { m_activeSelf = value; }

        /// <summary>
        /// No Awake runs here, unlike Unity, which calls Awake at once on a MonoBehaviour added to
        /// an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.m_gameObject = this;
            m_components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component component in m_components)
                if (component is T found)
                    return found;
            return null;
        }

        public T[] GetComponents<T>() where T : class
        {
            return m_components.FindAll(c => c is T).ConvertAll(c => c as T).ToArray();
        }

        /// <summary>
        /// Inactive children are searched too here, unlike Unity, whose default call leaves out
        /// inactive objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : class
        {
            var found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found) where T : class
        {
            foreach (Component component in m_components)
                if (component is T match)
                    found.Add(match);
            foreach (Transform child in transform.m_children)
                child.gameObject.Collect(found);
        }

        /// <summary>
        /// The first active object of that name.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Array.Find(Host.Scene(), o => o.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Array.FindAll(Host.Scene(), o => o.tag == tag);
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }
        public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
        public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
        public Renderer renderer { get { return m_gameObject.renderer; } }
        public AudioSource audio { get { return m_gameObject.audio; } }
        public T GetComponent<T>() where T : class { return m_gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() where T : class { return m_gameObject.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_started;

        public void Invoke(string methodName, float time) { Host.InvokeLater(this, methodName, time); }
    }

    /// <summary>
    /// Position, scale and parent. A child keeps its offset from its parent, so it follows it;
    /// rotation is kept but turns nothing.
    /// </summary>
    public class Transform : Component
    {
        Transform m_parent;
        internal List<Transform> m_children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            // A parent's scale is ignored as well, unlike Unity, where a parent scaled by 2
            // doubles its child's world offset.
            get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
            set { localPosition = m_parent == null ? value : value - m_parent.position; }
        }

        /// <summary>
        /// Setting the parent keeps the world position, as in the engine.
        /// </summary>
        public Transform parent
        {
            get { return m_parent; }
            set
            {
                Vector3 world = position;
                if (m_parent != null)
                    m_parent.m_children.Remove(this);
                m_parent = value;
                if (value != null)
                    value.m_children.Add(this);
                position = world;
            }
        }

        public void Translate(Vector3 translation) { position = position + translation; }
    }
}

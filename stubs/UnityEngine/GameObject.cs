// Stand-in for the Unity engine's UnityEngine.GameObject: a named node of the scene hierarchy that
// holds a Transform and components, with activation driving the components' lifecycle.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_DontDestroyOnLoad;
        /// <summary>Destruction has begun (OnDisable/OnDestroy are being sent).</summary>
        internal bool m_Destroying;
        private int m_Layer;
        private string m_Tag = "Untagged";
        private string m_Name;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            m_Name = name;
            AttachTransform(new Transform());
            Lifecycle.AddRoot(m_Transform);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            if (components != null)
            {
                foreach (Type type in components)
                {
                    AddComponent(type);
                }
            }
        }

        /// <summary>
        /// For copies: a root GameObject with the given Transform type and activity, not yet
        /// activated (the caller runs the lifecycle once the copy is complete).
        /// </summary>
        internal GameObject(string name, Type transformType, bool activeSelf)
        {
            m_Name = name;
            m_ActiveSelf = activeSelf;
            AttachTransform((Transform)Activator.CreateInstance(transformType, true));
            Lifecycle.AddRoot(m_Transform);
        }

        private void AttachTransform(Transform transform)
        {
            transform.m_GameObject = this;
            m_Transform = transform;
            m_Components.Insert(0, transform);
        }

        internal override string GetName() { return m_Name; }

        internal override void SetName(string value) { m_Name = value; }

        public Transform transform { get { return m_Transform; } }

        public int layer
        {
            get { return m_Layer; }
            // Any int is kept as the layer here; Unity accepts only 0 to 31 and logs an error for
            // other values.
            set { m_Layer = value; }
        }

        public string tag
        {
            get { return m_Tag; }
            // Any string is accepted as a tag here, and null becomes "Untagged"; Unity accepts
            // only tags defined in the project's tag list and reports an error for any other.
            set { m_Tag = value ?? "Untagged"; }
        }

        public bool CompareTag(string tag)
        {
            // This is a plain ordinal string comparison, so an undefined tag simply gives false
            // here; Unity reports an error when the tag is not defined in the project.
            return m_Tag == tag;
        }

        public bool activeSelf { get { return m_ActiveSelf; } }

        /// <summary>
        /// Active itself and all its parents (false once destroyed).
        /// </summary>
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
                {
                    GameObject go = t.m_GameObject;
                    if (!go.m_ActiveSelf || go.m_Destroyed)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Activates or deactivates the object; children follow through activeInHierarchy, and the
        /// components get Awake/OnEnable or OnDisable accordingly.
        /// </summary>
        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed)
            {
                return;
            }
            m_ActiveSelf = value;
            Lifecycle.SyncHierarchy(m_Transform);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds a component of the type (after the components its [RequireComponent] attributes
        /// name). A Transform type replaces the current Transform, keeping the hierarchy.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent: '" + componentType + "' is not a component type that can be added.");
                return null;
            }
            if (m_Destroyed)
            {
                Debug.LogError("AddComponent on a destroyed GameObject '" + m_Name + "'.");
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType.IsInstanceOfType(m_Transform))
                {
                    return m_Transform;
                }
                return ReplaceTransform(componentType);
            }
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (require.m_Type0 != null && GetComponent(require.m_Type0) == null)
                {
                    AddComponent(require.m_Type0);
                }
            }
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component.m_GameObject = this;
            m_Components.Add(component);
            Lifecycle.ComponentAdded(component);
            return component;
        }

        private Transform ReplaceTransform(Type transformType)
        {
            Transform old = m_Transform;
            Transform replacement = (Transform)Activator.CreateInstance(transformType, true);
            replacement.m_GameObject = this;
            replacement.TakeOverFrom(old);
            m_Components[0] = replacement;
            m_Transform = replacement;
            old.m_Destroyed = true;
            return replacement;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in m_Components)
            {
                if (type.IsInstanceOfType(component))
                {
                    return component;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            Component component = GetComponent(typeof(T));
            return (object)component == null ? default(T) : (T)(object)component;
        }

        public T[] GetComponents<T>()
        {
            List<T> results = new List<T>();
            foreach (Component component in m_Components)
            {
                if (component is T match)
                {
                    results.Add(match);
                }
            }
            return results.ToArray();
        }

        /// <summary>
        /// Depth first over this object and its children; inactive objects only with includeInactive.
        /// </summary>
        private Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return null;
            }
            Component own = GetComponent(type);
            if ((object)own != null)
            {
                return own;
            }
            foreach (Transform child in m_Transform.m_Children)
            {
                Component found = child.m_GameObject.GetComponentInChildren(type, includeInactive);
                if ((object)found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            Component component = GetComponentInChildren(typeof(T), includeInactive);
            return (object)component == null ? default(T) : (T)(object)component;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> results = new List<T>();
            GetComponentsInChildren(includeInactive, results);
            return results.ToArray();
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            List<Component> found = new List<Component>();
            CollectInChildren(typeof(T), includeInactive, found);
            foreach (Component component in found)
            {
                results.Add((T)(object)component);
            }
        }

        private void CollectInChildren(Type type, bool includeInactive, List<Component> results)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            foreach (Component component in m_Components)
            {
                if (type.IsInstanceOfType(component))
                {
                    results.Add(component);
                }
            }
            foreach (Transform child in m_Transform.m_Children)
            {
                child.m_GameObject.CollectInChildren(type, includeInactive, results);
            }
        }

        /// <summary>
        /// This object first, then each parent; inactive objects only with includeInactive.
        /// </summary>
        private Component GetComponentInParent(Type type, bool includeInactive)
        {
            for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
            {
                GameObject go = t.m_GameObject;
                if (!includeInactive && !go.activeInHierarchy)
                {
                    continue;
                }
                Component component = go.GetComponent(type);
                if ((object)component != null)
                {
                    return component;
                }
            }
            return null;
        }

        public T GetComponentInParent<T>()
        {
            Component component = GetComponentInParent(typeof(T), false);
            return (object)component == null ? default(T) : (T)(object)component;
        }

        /// <summary>
        /// The first active GameObject with this name; a name with '/' is a path ("/" first: from a root).
        /// </summary>
        public static GameObject Find(string name)
        {
            if (name == null)
            {
                return null;
            }
            bool fromRoot = name.StartsWith("/", StringComparison.Ordinal);
            string path = fromRoot ? name.Substring(1) : name;
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            string rest = slash < 0 ? null : path.Substring(slash + 1);
            foreach (Transform candidate in Lifecycle.AllTransforms())
            {
                if ((fromRoot && (object)candidate.m_Parent != null) || candidate.m_GameObject.m_Name != first)
                {
                    continue;
                }
                Transform target = rest == null ? candidate : candidate.Find(rest);
                if ((object)target != null && target.m_GameObject.activeInHierarchy)
                {
                    return target.m_GameObject;
                }
            }
            return null;
        }

        /// <summary>
        /// Every active GameObject with this tag.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that no object carries, defined or not, gives an empty array here; Unity
            // throws a UnityException for a tag that is not defined in the project.
            List<GameObject> results = new List<GameObject>();
            foreach (Transform t in Lifecycle.AllTransforms())
            {
                GameObject go = t.m_GameObject;
                if (go.m_Tag == tag && go.activeInHierarchy)
                {
                    results.Add(go);
                }
            }
            return results.ToArray();
        }
    }
}

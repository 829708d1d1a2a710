// Stand-in for Unity's UnityEngine.GameObject: components, activation, tags, layers, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [EngineLink] internal Transform m_transform;
        [EngineLink] internal readonly List<Component> m_components = new List<Component>();
        [EngineLink] internal bool m_activeSelf = true;
        [EngineLink] internal bool m_prefabRoot;
        string m_tag = "Untagged";
        /// <summary>
        /// A plain field with no range check, unlike Unity's layer property, which rejects values
        /// outside 0 to 31.
        /// </summary>
        public int layer;

        public GameObject(string name) : this(name, false, false) { }
        public GameObject(string name, params Type[] components) : this(name, false, false)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool rect, bool prefab)
        {
            this.name = name;
            m_prefabRoot = prefab;
            m_transform = rect ? new RectTransform() : new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            Host.Register(this);
        }

        public Transform transform { get { return m_transform; } }
        public bool activeSelf { get { return m_activeSelf; } }
        public bool activeInHierarchy
        {
            get { return m_activeSelf && (m_transform.m_parent == null || m_transform.m_parent.m_gameObject.activeInHierarchy); }
        }

        public string tag
        {
            get { return m_tag; }
            // Any string is taken and null or empty becomes "Untagged", while Unity throws for a
            // tag that is not defined in the Tag Manager.
            set { m_tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        public bool CompareTag(string tag) { return m_tag == tag; }

        // Prefab parts (Host.CreatePrefab and what hangs under it) get no messages and are not found.
        internal bool IsPrefabPart
        {
            get
            {
                Transform t = m_transform;
                while (t.m_parent != null) t = t.m_parent;
                return t.m_gameObject.m_prefabRoot;
            }
        }

        internal bool IsActiveScene { get { return !m_destroyed && activeInHierarchy && !IsPrefabPart; } }
        internal bool IsLive { get { return !Host.s_holding && IsActiveScene; } }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value || m_destroyed) return;
            m_activeSelf = value;
            Host.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
            {
                if (!(m_transform is RectTransform)) m_transform.ReplaceWith(new RectTransform());
                return m_transform;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            m_components.Add(c);
            Cloner.FillNullSerialized(c);
            Host.OnComponentAdded(c);
            Host.RefreshObject(this);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
                if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>() { var r = new List<T>(); Collect(typeof(T), r, false, false); return r.ToArray(); }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }
        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            var r = new List<Component>();
            Collect(type, r, true, includeInactive, true);
            return r.Count > 0 ? r[0] : null;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var r = new List<T>();
            Collect(typeof(T), r, true, includeInactive);
            return r.ToArray();
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
        public Component GetComponentInParent(Type type)
        {
            for (Transform t = m_transform; t != null; t = t.m_parent)
            {
                if (!t.m_gameObject.activeInHierarchy) continue;
                Component c = t.m_gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        void Collect<T>(Type type, List<T> result, bool children, bool includeInactive, bool firstOnly = false)
        {
            if (!includeInactive && children && !activeInHierarchy) return;
            foreach (Component c in m_components)
            {
                if (c.m_destroyed || !type.IsInstanceOfType(c)) continue;
                result.Add((T)(object)c);
                if (firstOnly) return;
            }
            if (!children) return;
            foreach (Transform child in m_transform.m_children)
            {
                child.m_gameObject.Collect(type, result, true, includeInactive, firstOnly);
                if (firstOnly && result.Count > 0) return;
            }
        }

        public static GameObject Find(string name)
        {
            // Matches the whole name only; Unity also reads a name containing '/' as a path down
            // the hierarchy.
            foreach (GameObject go in Host.LiveObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }
}

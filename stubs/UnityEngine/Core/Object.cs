// Stand-in for Unity's UnityEngine.Object: the null rule, Destroy, Instantiate, DontDestroyOnLoad.
namespace UnityEngine
{
    public class Object
    {
        static int s_nextId;
        [EngineLink] readonly int m_id = ++s_nextId;
        [EngineLink] internal bool m_destroyed;
        [EngineLink] string m_name = "";

        public string name
        {
            get { return this is Component c && !ReferenceEquals(c.m_gameObject, null) ? c.m_gameObject.m_name : m_name; }
            set
            {
                if (this is Component c && !ReferenceEquals(c.m_gameObject, null)) c.m_gameObject.m_name = value;
                else m_name = value;
            }
        }

        public int GetInstanceID() { return m_id; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
        public override int GetHashCode() { return m_id; }
        public override string ToString() { return IsNull(this) ? "null" : name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Host.ScheduleDestroy(obj, t); }
        /// <summary>
        /// This stub does nothing here, unlike Unity, which keeps the object alive when a new scene
        /// is loaded.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) { }

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Clone(original, null, position, rotation);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent, position, rotation);
        }
    }
}

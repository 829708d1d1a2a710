// Stand-in for Unity's Instantiate copy (its serializer): fresh instances, then serialized fields copied.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Assembly s_stubs = typeof(Object).Assembly;
        static readonly Dictionary<Type, List<(FieldInfo field, bool standIn)>> s_fields = new Dictionary<Type, List<(FieldInfo, bool)>>();
        const int MaxDepth = 10;

        // With a parent and no position the clone keeps its local place under the parent (worldPositionStays false).
        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject source = original as GameObject ?? (original as Component)?.m_gameObject;
            if (source == null)
            {
                Object copy = (Object)NewInstance(original.GetType());
                map[original] = copy;
                CopyFields(original, copy, map, 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            bool held = Host.s_holding;
            Host.s_holding = true;
            GameObject root;
            try
            {
                root = CloneTree(source, null, map);
                foreach (var pair in new List<KeyValuePair<object, object>>(map))
                    if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map, 0);
                root.name = source.name + "(Clone)";
                Transform t = root.m_transform, st = source.m_transform;
                if (position.HasValue)
                {
                    t.SetParent(parent, false);
                    t.position = position.Value;
                    t.rotation = rotation.Value;
                }
                else if (parent != null) t.SetParent(parent, false);
                else
                {
                    t.localPosition = st.position;
                    t.localRotation = st.rotation;
                }
            }
            finally { Host.s_holding = held; }
            Host.RefreshTree(root);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, GameObject parent, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name, src.m_transform is RectTransform, false);
            map[src] = g;
            map[src.m_transform] = g.m_transform;
            g.m_activeSelf = src.m_activeSelf;
            g.tag = src.tag;
            g.layer = src.layer;
            foreach (Component c in src.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                var nc = (Component)NewInstance(c.GetType());
                nc.m_gameObject = g;
                g.m_components.Add(nc);
                map[c] = nc;
                Host.OnComponentAdded(nc);
            }
            if (parent != null)
            {
                g.m_transform.m_parent = parent.m_transform;
                parent.m_transform.m_children.Add(g.m_transform);
            }
            foreach (Transform child in src.m_transform.m_children) CloneTree(child.m_gameObject, g, map);
            return g;
        }

        static object NewInstance(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        // Stand-in types (Stubs assembly): every instance field but the engine links. Script types: what Unity serializes.
        static List<(FieldInfo field, bool standIn)> FieldsOf(Type type)
        {
            if (s_fields.TryGetValue(type, out var list)) return list;
            list = new List<(FieldInfo, bool)>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                bool standIn = t.Assembly == s_stubs;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(EngineLinkAttribute))) continue;
                    if (standIn || IsSerialized(f)) list.Add((f, standIn));
                }
            }
            s_fields[type] = list;
            return list;
        }

        static bool IsSerialized(FieldInfo f)
        {
            return (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && IsSerializableType(f.FieldType, true);
        }

        static bool IsSerializableType(Type t, bool allowCollection)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsPointer) return false;
            if (t.IsArray) return allowCollection && t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), false);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return allowCollection && IsSerializableType(t.GetGenericArguments()[0], false);
            if (t.Assembly == s_stubs) return !typeof(YieldInstruction).IsAssignableFrom(t);
            return t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System");
        }

        static bool IsFillable(Type t)
        {
            return t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)
                || t.IsClass && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t);
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            foreach (var (f, standIn) in FieldsOf(src.GetType()))
            {
                object v = CopyValue(f.GetValue(src), standIn, map, depth);
                if (v == null && !standIn) v = MakeEmpty(f.FieldType, depth);
                f.SetValue(dst, v);
            }
        }

        static object CopyValue(object v, bool standIn, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            if (v is Delegate) return standIn ? v : null;
            // Past depth 10 the value is dropped silently here, while Unity also logs a
            // serialization depth warning.
            if (depth >= MaxDepth) return null;
            if (v is Array a)
            {
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), standIn, map, depth + 1), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) nl.Add(CopyValue(e, standIn, map, depth + 1));
                return nl;
            }
            if (t.Assembly == s_stubs && t.IsValueType) return v;
            if (IsSerializableType(t, false))
            {
                // This copies by the value's runtime type. Unity's serializer uses the field's
                // declared type, so a subclass held in a base-class field loses its type in Unity
                // but keeps it here.
                object copy = NewInstance(t);
                CopyFields(v, copy, map, depth + 1);
                return copy;
            }
            return v;
        }

        static object MakeEmpty(Type t, int depth)
        {
            if (!IsFillable(t) || depth >= MaxDepth) return null;
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            object o = NewInstance(t);
            if (!(o is IList)) Fill(o, depth + 1);
            return o;
        }

        static void Fill(object o, int depth)
        {
            foreach (var (f, standIn) in FieldsOf(o.GetType()))
                if (!standIn && f.GetValue(o) == null) f.SetValue(o, MakeEmpty(f.FieldType, depth));
        }

        // After AddComponent: a null serialized list, array or [Serializable] field gets an empty one, as Unity does.
        internal static void FillNullSerialized(Component c) { Fill(c, 0); }
    }
}

// Stand-in for the Unity engine (not the real engine): Instantiate, cloning a hierarchy the way the engine's serializer does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Action<GameObject> place)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            // Only GameObjects are cloned here. Unity's Instantiate also takes a component, which
            // clones its whole object and returns the copy's component, and other objects such as
            // ScriptableObjects.
            if (!(original is GameObject src)) throw new ArgumentException("Only GameObjects are instantiated here.");

            var map = new Dictionary<Object, Object>();
            var pairs = new List<Component>();
            GameObject root = CloneTree(src.transform, null, map, pairs);
            root.m_Name = src.name + "(Clone)";
            foreach (Component c in pairs) CopyFields(c, map[c], c.GetType(), map, 0);
            root.transform.position = src.transform.position;
            root.transform.rotation = src.transform.rotation;
            place?.Invoke(root);
            EngineHost.RefreshTree(root);
            return root;
        }

        static GameObject CloneTree(Transform src, Transform parent, Dictionary<Object, Object> map, List<Component> pairs)
        {
            GameObject s = src.gameObject;
            var go = new GameObject(s.name, true) { tag = s.tag, m_ActiveSelf = s.m_ActiveSelf };
            map[s] = go;
            foreach (Component c in s.m_Components)
            {
                if (c.m_Destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = go;
                go.m_Components.Add(copy);
                map[c] = copy;
                pairs.Add(c);
            }
            Transform t = go.transform;
            t.m_Parent = parent;
            parent?.m_Children.Add(t);
            foreach (Transform child in src.m_Children) CloneTree(child, t, map, pairs);
            return go;
        }

        /// <summary>Engine types keep all their non-[NonSerialized] fields; scripts their public or [SerializeField] ones.</summary>
        static bool IsEngine(Type t)
        {
            return t.Assembly == typeof(Object).Assembly && t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true) && !IsEngine(f.DeclaringType)) return false;
            return IsSerializableType(f.FieldType);
        }

        static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
            // Jagged arrays and nested lists count as serialized here and are copied, unlike
            // Unity, whose serializer skips nested containers.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            if (IsEngine(t)) return true;
            return t.IsDefined(typeof(SerializableAttribute), false) && t.Namespace?.StartsWith("System") != true;
        }

        /// <summary>A new script's serialized fields left null get what the serializer gives them: "", empty arrays and lists, new [Serializable] objects.</summary>
        internal static void FillNulls(object target, int depth)
        {
            for (Type t = target.GetType(); t != null && t != typeof(object) && !IsEngine(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    if (!IsSerialized(f) || f.GetValue(target) != null || typeof(Object).IsAssignableFrom(ft) || ft.IsValueType) continue;
                    if (ft == typeof(string)) f.SetValue(target, "");
                    else if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (depth < 7)
                    {
                        object value = NewInstance(ft);
                        if (!ft.IsGenericType) FillNulls(value, depth + 1);
                        f.SetValue(target, value);
                    }
                }
        }

        static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f)) f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v is null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object c) ? c : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || (t.IsValueType && IsEngine(t))) return v;
            if (v is Array a)
            {
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                return na;
            }
            if (v is IList list && t.IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (object item in list) nl.Add(CopyValue(item, map, depth));
                return nl;
            }
            if (depth >= 10) return null;
            // The copy keeps the value's runtime type, so a derived [Serializable] object in a
            // base-typed field stays derived. Unity's plain serializer stores it as the field's
            // declared type instead.
            object copy = NewInstance(t);
            CopyFields(v, copy, t, map, depth + 1);
            return copy;
        }

        /// <summary>By its parameterless constructor when it has one; else with no constructor run.</summary>
        static object NewInstance(Type t)
        {
            return t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : RuntimeHelpers.GetUninitializedObject(t);
        }
    }
}

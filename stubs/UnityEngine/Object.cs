// Stand-in for the Unity engine (not the real engine): Object with destroyed-equals-null, Destroy, Instantiate, lookups.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal string m_Name = "";
        [NonSerialized] internal bool m_Destroyed;
        [NonSerialized] internal int m_InstanceID = ++s_LastID;
        static int s_LastID;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return m_Name; }
        internal virtual void SetName(string value) { m_Name = value; }

        internal static bool IsNull(Object o) { return o is null || o.m_Destroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        /// <summary>Destroyed at the end of the current frame (or of the next one, outside a frame).</summary>
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj) && !EngineHost.pendingDestroy.Contains(obj)) EngineHost.pendingDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj) { EngineHost.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            // A component passed here is ignored, where Unity keeps its GameObject; for a child
            // object this marks its root, where Unity only warns and keeps nothing.
            if (target is GameObject go && !IsNull(go)) go.transform.root.gameObject.m_KeepOnLoad = true;
        }

        /// <summary>Components of type T on active scene objects.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only components are gathered, so asking for GameObject gives an empty array here,
            // unlike Unity, which returns the active GameObjects.
            var result = new List<T>();
            foreach (GameObject go in EngineHost.objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components)
                    if (c is T t) result.Add(t);
            }
            return result.ToArray();
        }

        public static Object Instantiate(Object original) { return Cloner.Clone(original, null); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, go => { go.transform.position = position; go.transform.rotation = rotation; });
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null); }
    }
}

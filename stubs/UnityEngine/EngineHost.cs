// Stand-in for the Unity engine (not the real engine): the host's part — frame loop, messages by reflection, triggers, destroying, level loading.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>What the program hosting the scripts calls: frames, a fresh world, input, assets.</summary>
    public static class EngineHost
    {
        internal class Invocation
        {
            internal MonoBehaviour target;
            internal string method;
            internal float due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();
        internal static bool inFrame;
        internal static string pendingLevel;

        /// <summary>Runs one frame: Start, Update, Invokes, coroutines, animators, LateUpdate, bodies, triggers, IK, destroys.</summary>
        public static void RunFrame(float deltaTime)
        {
            Time.BeginFrame(deltaTime);
            Input.BeginFrame();
            inFrame = true;
            foreach (AsyncOperation op in loads.ToArray()) op.Step();

            foreach (MonoBehaviour mb in LiveBehaviours())
                if (!mb.m_Started && mb.m_Live)
                {
                    mb.m_Started = true;
                    Messages.Call(mb, "Start", null, false);
                }
            foreach (MonoBehaviour mb in LiveBehaviours())
                if (mb.m_Started && mb.m_Live) Messages.Call(mb, "Update", null, false);

            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.target.m_Destroyed) invokes.Remove(inv);
                else if (Time.time >= inv.due && invokes.Remove(inv) && !Messages.Call(inv.target, inv.method, null, false))
                    Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
            }

            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.m_Owner.m_Destroyed || !co.m_Owner.m_GameObject.activeInHierarchy) coroutines.Remove(co);
                else if (Time.frameCount >= co.m_ResumeFrame && !(co.m_Wait is AsyncOperation op && !op.isDone)) StepCoroutine(co);
            }

            foreach (Animator a in LiveComponents<Animator>()) a.Advance(Time.deltaTime);

            foreach (MonoBehaviour mb in LiveBehaviours())
                if (mb.m_Started && mb.m_Live) Messages.Call(mb, "LateUpdate", null, false);

            // Bodies only move by velocity times scaled deltaTime, once a frame after LateUpdate.
            // There is no gravity, no collision response and no FixedUpdate call, unlike Unity's
            // fixed-step physics.
            foreach (Rigidbody rb in LiveComponents<Rigidbody>()) rb.transform.position += rb.velocity * Time.deltaTime;

            CheckTriggers();

            // OnAnimatorIK gets layer 0 once a frame on every live script beside an enabled
            // Animator, whereas Unity calls it once per layer and only for layers with the IK pass
            // turned on.
            foreach (Animator a in LiveComponents<Animator>())
                foreach (MonoBehaviour mb in a.GetComponents<MonoBehaviour>())
                    if (mb.m_Live) Messages.Call(mb, "OnAnimatorIK", 0, true);

            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            inFrame = false;
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadLevelNow(level);
            }
            Input.EndFrame();
        }

        /// <summary>Destroys every object (OnDisable and OnDestroy run, as when the player quits) and resets time, input, PlayerPrefs, assets and scene state.</summary>
        public static void ClearWorld()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.m_Parent is null) DestroyNow(go);
            foreach (GameObject go in objects) Kill(go);
            foreach (Object o in assets.Values)
                if (o is GameObject go) foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) Kill(t.gameObject);
                else o.m_Destroyed = true;
            objects.Clear();
            assets.Clear();
            pendingDestroy.Clear();
            invokes.Clear();
            coroutines.Clear();
            loads.Clear();
            contacts.Clear();
            pendingLevel = null;
            inFrame = false;
            Time.Reset();
            Input.EndFrame();
            Input.pendingKeys.Clear();
            Input.pendingButtons.Clear();
            PlayerPrefs.DeleteAll();
            Application.loadedLevelName = "";
            SceneManagement.SceneManager.Reset();
        }

        static void Kill(GameObject go)
        {
            go.m_Destroyed = true;
            foreach (Component c in go.m_Components) c.m_Destroyed = true;
        }

        /// <summary>The key counts as pressed down during the next frame.</summary>
        public static void PressKey(KeyCode key) { Input.pendingKeys.Add(key); }

        public static void PressMouseButton(int button) { Input.pendingButtons.Add(button); }

        /// <summary>What Resources.Load(path) returns. A GameObject becomes a prefab: it leaves the scene.</summary>
        public static void RegisterAsset(string path, Object asset)
        {
            assets[path] = asset;
            if (asset is GameObject go)
            {
                go.m_IsAsset = true;
                foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) objects.Remove(t.gameObject);
            }
        }

        static List<MonoBehaviour> LiveBehaviours() { return LiveComponents<MonoBehaviour>(); }

        static List<T> LiveComponents<T>() where T : Component
        {
            var list = new List<T>();
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components)
                    if (c is T t && !c.m_Destroyed && (!(c is Behaviour b) || b.enabled)) list.Add(t);
            }
            return list;
        }

        internal static void StepCoroutine(Coroutine co)
        {
            bool more;
            try { more = co.m_Routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more)
            {
                coroutines.Remove(co);
                return;
            }
            co.m_ResumeFrame = Time.frameCount + 1;
            co.m_Wait = co.m_Routine.Current;
        }

        /// <summary>Awake/OnEnable/OnDisable for a subtree after its activity may have changed.</summary>
        internal static void RefreshTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb) mb.RefreshState();
            foreach (Transform child in go.transform.m_Children.ToArray()) RefreshTree(child.gameObject);
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject go)
            {
                var tree = new List<GameObject>();
                foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) tree.Add(t.gameObject);
                foreach (GameObject g in tree)
                    foreach (Component c in g.m_Components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_Live)
                        {
                            mb.m_Live = false;
                            Messages.Call(mb, "OnDisable", null, false);
                        }
                foreach (GameObject g in tree)
                    foreach (Component c in g.m_Components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_Awoken) Messages.Call(mb, "OnDestroy", null, false);
                foreach (GameObject g in tree)
                {
                    Kill(g);
                    objects.Remove(g);
                }
                go.transform.m_Parent?.m_Children.Remove(go.transform);
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (obj is Component comp)
            {
                if (comp is MonoBehaviour mb)
                {
                    if (mb.m_Live)
                    {
                        mb.m_Live = false;
                        Messages.Call(mb, "OnDisable", null, false);
                    }
                    if (mb.m_Awoken) Messages.Call(mb, "OnDestroy", null, false);
                }
                comp.m_Destroyed = true;
                comp.m_GameObject.m_Components.Remove(comp);
            }
            else obj.m_Destroyed = true;
        }

        /// <summary>Loads at the end of the running frame, or at once outside a frame.</summary>
        internal static void LoadLevel(string name)
        {
            if (inFrame) pendingLevel = name;
            else LoadLevelNow(name);
        }

        internal static void LoadLevelNow(string name)
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.m_Parent is null && !go.m_KeepOnLoad) DestroyNow(go);
            Application.loadedLevelName = name;
            SceneManagement.SceneManager.RaiseLoaded(name);
        }

        static void CheckTriggers()
        {
            // Only BoxColliders take part in triggers here; no other collider type ever raises a
            // trigger message.
            List<BoxCollider> boxes = LiveComponents<BoxCollider>().FindAll(b => b.enabled);
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    // A pair counts even with no Rigidbody on either side, unlike Unity, which
                    // needs one on at least one of the two colliders.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Overlaps(b))
                        now.Add(a.m_InstanceID < b.m_InstanceID ? (a, b) : (b, a));
                }
            // Only Enter and Exit are sent. No OnTriggerStay follows while a pair stays in
            // contact, as Unity would send on each physics step.
            foreach ((BoxCollider a, BoxCollider b) in now)
                if (!contacts.Contains((a, b))) TriggerMessage("OnTriggerEnter", a, b);
            foreach ((BoxCollider a, BoxCollider b) in contacts)
                if (!now.Contains((a, b)) && boxes.Contains(a) && boxes.Contains(b)) TriggerMessage("OnTriggerExit", a, b);
            contacts = now;
        }

        static void TriggerMessage(string message, BoxCollider a, BoxCollider b)
        {
            foreach ((Collider self, Collider other) in new[] { ((Collider)a, (Collider)b), (b, a) })
            {
                if (Object.IsNull(self) || !self.gameObject.activeInHierarchy) continue;
                self.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
                Rigidbody body = self.attachedRigidbody;
                if (body != null && body.gameObject != self.gameObject)
                    body.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>Finds and calls script methods by name, private or public, in the class and its bases.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), List<MethodInfo>> cache = new Dictionary<(Type, string), List<MethodInfo>>();

        static List<MethodInfo> Candidates(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out List<MethodInfo> list)) return list;
            list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters) list.Add(m);
            cache[(type, name)] = list;
            return list;
        }

        /// <summary>Calls the method (with the argument when it takes one); false when there is none.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg, bool hasArg)
        {
            List<MethodInfo> list = Candidates(mb.GetType(), name);
            if (list.Count == 0) return false;
            MethodInfo method = null;
            if (hasArg)
                method = list.Find(m => m.GetParameters().Length == 1 &&
                    (arg == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)));
            method = method ?? list.Find(m => m.GetParameters().Length == 0);
            if (method == null)
            {
                Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + ": the parameter does not match.");
                return true;
            }
            try { method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }

        internal static void Send(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
        {
            if (!go.activeInHierarchy) return;
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed) received |= Call(mb, name, arg, hasArg);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }
    }
}

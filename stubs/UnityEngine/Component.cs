// Stand-in for the Unity engine (not the real engine): Component, Behaviour, MonoBehaviour (messages state, Invoke, coroutines).
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }

        internal override string GetName() { return m_GameObject.name; }
        internal override void SetName(string value) { m_GameObject.name = value; }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }

        public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, options); }
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb) mb.RefreshState();
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_Awoken, m_Started;
        /// <summary>Between OnEnable and OnDisable: enabled on an active object.</summary>
        [NonSerialized] internal bool m_Live;

        /// <summary>Runs Awake on the first activation, then OnEnable/OnDisable when liveness changes.</summary>
        internal void RefreshState()
        {
            if (m_Destroyed) return;
            if (!m_Awoken)
            {
                if (!m_GameObject.activeInHierarchy) return;
                m_Awoken = true;
                Messages.Call(this, "Awake", null, false);
                if (m_Destroyed) return;
            }
            bool live = enabled && m_GameObject.activeInHierarchy;
            if (live == m_Live) return;
            m_Live = live;
            Messages.Call(this, live ? "OnEnable" : "OnDisable", null, false);
        }

        /// <summary>Calls the method after the given seconds of scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            EngineHost.invokes.Add(new EngineHost.Invocation { target = this, method = methodName, due = Time.time + time });
        }

        /// <summary>
        /// This stub has no StopCoroutine or StopAllCoroutines as Unity has. A coroutine ends only
        /// by finishing, by throwing, or when its owner is destroyed or its object becomes
        /// inactive.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = this, m_Routine = routine };
            EngineHost.coroutines.Add(co);
            EngineHost.StepCoroutine(co);
            return co;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal object m_Wait;
        internal int m_ResumeFrame;
    }
}

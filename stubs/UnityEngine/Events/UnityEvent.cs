// Stand-in for the Unity engine (not the real engine): UnityAction delegates and UnityEvent.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>Listeners added at run time; Invoke calls them in order of adding.</summary>
    [Serializable]
    public class UnityEvent
    {
        List<UnityAction> calls;

        public void AddListener(UnityAction call)
        {
            if (calls == null) calls = new List<UnityAction>();
            calls.Add(call);
        }

        public void RemoveListener(UnityAction call) { if (calls != null) calls.Remove(call); }

        public void Invoke()
        {
            if (calls == null) return;
            foreach (UnityAction call in calls.ToArray()) call();
        }
    }
}

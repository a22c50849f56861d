// Stand-in for the Unity engine's UnityEvent/UnityAction: listeners kept in a list and invoked in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// Each event keeps its runtime listeners in a list, and Invoke calls a copy of it in order, so
    /// changes made during a call apply next time.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    public abstract class UnityEventBase
    {
        public abstract int ListenerCount { get; }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> _l = new List<UnityAction>();
        public void AddListener(UnityAction call) { _l.Add(call); }
        public void RemoveListener(UnityAction call) { _l.Remove(call); }
        public void RemoveAllListeners() { _l.Clear(); }
        public void Invoke() { foreach (var a in _l.ToArray()) a(); }
        public override int ListenerCount { get { return _l.Count; } }
    }
    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> _l = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { _l.Add(call); }
        public void Invoke(T0 a0) { foreach (var a in _l.ToArray()) a(a0); }
        public override int ListenerCount { get { return _l.Count; } }
    }
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        readonly List<UnityAction<T0, T1>> _l = new List<UnityAction<T0, T1>>();
        public override int ListenerCount { get { return _l.Count; } }
    }
}

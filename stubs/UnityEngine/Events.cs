// Stand-in for Unity's engine (UnityEngine.Events): events the UI raises and the host invokes.
// Written from the game's calls; not Unity's code.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction a) => listeners.Add(a);
        public void RemoveListener(UnityAction a) => listeners.Remove(a);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke() { foreach (var a in listeners.ToArray()) a(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> a) => listeners.Add(a);
        public void RemoveListener(UnityAction<T0> a) => listeners.Remove(a);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke(T0 v) { foreach (var a in listeners.ToArray()) a(v); }
    }
}

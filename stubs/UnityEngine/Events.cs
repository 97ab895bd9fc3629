// Stand-in for Unity's engine (UnityEngine.Events): events the UI raises and the host invokes.
// Written from the game's calls; not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    // Instantiate gives a copy its own events, whose listeners on objects inside the copied
    // hierarchy call the copies (as a prefab's persistent listeners do).
    internal interface IEventCopy { object Copy(Func<object, object> map); }

    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent : IEventCopy
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction a) => listeners.Add(a);
        // A listener on a destroyed object is skipped, as Unity skips a call whose target is gone.
        internal static bool Live(object target) => !(target is UnityEngine.Object o) || o;
        public void Invoke() { foreach (var a in listeners.ToArray()) if (Live(a.Target)) a(); }
        object IEventCopy.Copy(Func<object, object> map)
        {
            var e = (UnityEvent)Activator.CreateInstance(GetType(), true);
            foreach (var a in listeners) e.listeners.Add(map(a.Target) == a.Target ? a : (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), map(a.Target), a.Method));
            return e;
        }
    }

    public class UnityEvent<T0> : IEventCopy
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> a) => listeners.Add(a);
        public void Invoke(T0 v) { foreach (var a in listeners.ToArray()) if (UnityEvent.Live(a.Target)) a(v); }
        object IEventCopy.Copy(Func<object, object> map)
        {
            var e = (UnityEvent<T0>)Activator.CreateInstance(GetType(), true);
            foreach (var a in listeners) e.listeners.Add(map(a.Target) == a.Target ? a : (UnityAction<T0>)Delegate.CreateDelegate(typeof(UnityAction<T0>), map(a.Target), a.Method));
            return e;
        }
    }
}

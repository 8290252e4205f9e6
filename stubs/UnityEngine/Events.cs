// Stand-in for UnityEngine.Events: events with runtime listeners and editor-wired (persistent)
// calls, a target object and a method name with an optional fixed argument.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        private List<(Object target, string method, object argument)> persistent = new List<(Object, string, object)>();

        /// <summary>What the editor wires: target.method(argument), or target.method(value) when
        /// no argument is given and the method takes one.</summary>
        public void AddPersistentListener(Object target, string method, object argument = null) { persistent.Add((target, method, argument)); }

        protected void InvokePersistent(object[] dynamicArgs)
        {
            foreach (var call in persistent.ToList())
            {
                if (call.target == null) continue;
                MethodInfo m = call.target.GetType().GetMethods().First(x => x.Name == call.method && (call.argument == null || x.GetParameters().Length == 1));
                ParameterInfo[] ps = m.GetParameters();
                object[] args = ps.Length == 0 ? null : call.argument != null ? new[] { Convert.ChangeType(call.argument, ps[0].ParameterType) } : dynamicArgs;
                try { m.Invoke(call.target, args); }
                catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
        }

        internal UnityEventBase CopyWith(Func<Object, Object> map)
        {
            UnityEventBase copy = (UnityEventBase)MemberwiseClone();
            copy.persistent = persistent.Select(p => (map(p.target), p.method, p.argument)).ToList();
            // The copy keeps the runtime listeners, in a list of its own, unlike Unity, where
            // Instantiate does not carry listeners added by AddListener over to the copy.
            copy.CopyListeners();
            return copy;
        }

        protected abstract void CopyListeners();
    }

    public class UnityEvent : UnityEventBase
    {
        private List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke()
        {
            InvokePersistent(null);
            foreach (UnityAction call in listeners.ToList()) call();
        }
        protected override void CopyListeners() { listeners = new List<UnityAction>(listeners); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        private List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
            foreach (UnityAction<T0> call in listeners.ToList()) call(arg0);
        }
        protected override void CopyListeners() { listeners = new List<UnityAction<T0>>(listeners); }
    }
}

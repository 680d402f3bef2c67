// Stand-in for Unity's UnityEngine.Events: UnityAction delegates and UnityEvent with persistent (inspector) calls.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    // One call wired in the inspector: a method without arguments on a target object.
    [Serializable]
    public class PersistentCall
    {
        [SerializeField]
        internal Object target;
        [SerializeField]
        internal string methodName;
    }

    [Serializable]
    public class UnityEvent
    {
        [SerializeField]
        private List<PersistentCall> persistentCalls = new List<PersistentCall>();

        // Runtime listeners are not serialized: a copy made by Instantiate starts without them.
        [NonSerialized]
        private List<UnityAction> listeners = new List<UnityAction>();

        // Stands in for a call wired in Unity's inspector (used by the host's scene builders).
        public void AddPersistentListener(Object target, string methodName)
        {
            persistentCalls.Add(new PersistentCall { target = target, methodName = methodName });
        }

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            listeners.Remove(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            foreach (PersistentCall call in persistentCalls.ToArray())
            {
                if (call.target == null)
                {
                    continue;
                }
                MethodInfo method = null;
                for (Type type = call.target.GetType(); type != null && method == null; type = type.BaseType)
                {
                    method = type.GetMethod(call.methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                if (method == null)
                {
                    throw new MissingMethodException(call.target.GetType().Name, call.methodName);
                }
                try
                {
                    method.Invoke(call.target, null);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
            foreach (UnityAction listener in listeners.ToArray())
            {
                listener();
            }
        }
    }
}

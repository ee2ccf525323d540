// Stand-in for the Unity engine's Component and Behaviour: the link to the GameObject and the lifecycle messages sent by reflection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        GameObject owner;

        // As in the engine, a destroyed component's object can't be reached any more.
        public GameObject gameObject
        {
            get => destroyed ? throw new InvalidOperationException(GetType().Name + " was destroyed, but a script still uses it") : owner;
            internal set => owner = value;
        }

        public Transform transform => gameObject.transform;

        public string tag
        {
            get => gameObject.tag;
            set => gameObject.tag = value;
        }

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

        internal virtual void Refresh(bool dying = false)
        {
        }
    }

    public class Behaviour : Component
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();

        internal bool awoken, live, started;

        public bool isActiveAndEnabled => !destroyed && gameObject.activeInHierarchy;

        // Awake once when first active in hierarchy, then OnEnable/OnDisable whenever that changes.
        internal override void Refresh(bool dying = false)
        {
            if (destroyed)
                return;
            if (!dying && !awoken && gameObject.activeInHierarchy)
            {
                awoken = true;
                Send("Awake");
            }
            bool enable = !dying && gameObject.activeInHierarchy;
            if (enable && !live)
            {
                live = true;
                Send("OnEnable");
            }
            else if (!enable && live)
            {
                live = false;
                Send("OnDisable");
            }
        }

        // Calls the named method of any access level, if the script has one; an exception is logged, as the engine does.
        internal void Send(string method, object argument = null)
        {
            int count = argument == null ? 0 : 1;
            var key = (GetType(), method, count);
            if (!messages.TryGetValue(key, out var info))
            {
                for (var type = GetType(); info == null && type != typeof(Behaviour); type = type.BaseType)
                    info = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == count);
                messages[key] = info;
            }
            try
            {
                info?.Invoke(this, count == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }
}

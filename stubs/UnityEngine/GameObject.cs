// Stand-in for the Unity engine's GameObject: components, activation (Awake/OnEnable/OnDisable), tags and lookups.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name, params Type[] types)
            : this(name, types.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform), true)
        {
            foreach (var type in types)
                if (!typeof(Transform).IsAssignableFrom(type))
                    AddComponent(type);
        }

        internal GameObject(string name, Type transformType, bool active)
        {
            this.name = name;
            activeSelf = active;
            transform = (Transform)Attach(transformType);
            EngineLoop.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when a tag is set that isn't
        /// defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            activeSelf = value;
            RefreshTree();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponentAttribute required in type.GetCustomAttributes(typeof(RequireComponentAttribute), true))
                if (!components.Any(required.type.IsInstanceOfType))
                    AddComponent(required.type);
            var component = Attach(type);
            component.Refresh();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            transform.Tree(!includeInactive).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();

        internal Component Attach(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            if (component is Behaviour behaviour)
                EngineLoop.behaviours.Add(behaviour);
            return component;
        }

        internal void RefreshTree()
        {
            foreach (var t in transform.Tree().ToList())
                foreach (var component in t.gameObject.components.ToList())
                    component.Refresh();
        }
    }
}

// Stand-in for the Unity engine's Object: names, null checks on destroyed objects, Instantiate (tree clone with remapped references) and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object obj) => !Dead(obj);

        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || Dead(a) && Dead(b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => $"{name} ({GetType().FullName})";

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(source.transform, map);
            foreach (var pair in map)
                if (pair.Key is Component)
                    CopyFields(pair.Key, pair.Value, map);
            clone.gameObject.name = source.name + "(Clone)";
            clone.SetParent(parent, false);
            return (T)map[original];
        }

        public static void Destroy(Object obj)
        {
            if (obj)
                EngineLoop.doomed.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj)
                return;
            var gameObject = obj as GameObject;
            var parts = gameObject != null
                ? gameObject.transform.Tree().SelectMany(t => t.gameObject.components).ToList()
                : new List<Component> { (Component)obj };
            foreach (var part in parts)
                part.Refresh(true);
            foreach (var part in parts)
                if (part is Behaviour { awoken: true } behaviour)
                    behaviour.Send("OnDestroy");
            if (gameObject != null)
            {
                gameObject.transform.Link(null);
                foreach (var t in gameObject.transform.Tree().ToList())
                {
                    t.gameObject.destroyed = true;
                    EngineLoop.objects.Remove(t.gameObject);
                }
            }
            else
            {
                // Destroying a Transform component removes it here like any other component, while
                // Unity refuses and logs an error asking for the game object to be destroyed
                // instead.
                parts[0].gameObject.components.Remove(parts[0]);
            }
            foreach (var part in parts)
            {
                part.destroyed = true;
                if (part is Behaviour behaviour)
                    EngineLoop.behaviours.Remove(behaviour);
            }
        }

        static bool Dead(Object obj) => obj is null || obj.destroyed;

        static Transform CloneTree(Transform source, Dictionary<Object, Object> map)
        {
            var original = source.gameObject;
            var copy = new GameObject(original.name, source.GetType(), original.activeSelf) { tag = original.tag };
            map[original] = copy;
            map[source] = copy.transform;
            foreach (var part in original.components.Skip(1))
                map[part] = copy.Attach(part.GetType());
            for (int i = 0; i < source.childCount; i++)
                CloneTree(source.GetChild(i), map).Link(copy.transform);
            return copy.transform;
        }

        // Copies the fields Unity would serialize: public or [SerializeField], not static, readonly, [NonSerialized] or delegates.
        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (var type = source.GetType(); type != typeof(Object) && type != typeof(object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeFieldAttribute))) && !field.IsDefined(typeof(NonSerializedAttribute)) && !field.IsInitOnly
                        && !typeof(Delegate).IsAssignableFrom(field.FieldType) && Serializable(field.FieldType))
                        field.SetValue(target, CopyValue(field.GetValue(source), map));
                }
            }
        }

        static bool Serializable(Type type) =>
            type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || typeof(Delegate).IsAssignableFrom(type)
            || type.IsArray && Serializable(type.GetElementType())
            || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && Serializable(type.GetGenericArguments()[0])
            || type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly;

        // References into the original's tree point into the clone; a listener bound to an object of the tree is bound to its counterpart.
        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                // A null field of a [Serializable] class type stays null in the clone here, while
                // Unity's serializer turns it into a new default instance.
                case null:
                case string:
                case ValueType:
                    return value;
                case Object reference:
                    return map.TryGetValue(reference, out var copy) ? copy : reference;
                case Delegate call:
                    return call.Target is Object owner && map.TryGetValue(owner, out var newOwner)
                        ? Delegate.CreateDelegate(call.GetType(), newOwner, call.Method)
                        : call;
                case Array array:
                    var newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                        newArray.SetValue(CopyValue(array.GetValue(i), map), i);
                    return newArray;
                case IList list:
                    var newList = (IList)Activator.CreateInstance(list.GetType());
                    foreach (var item in list)
                        newList.Add(CopyValue(item, map));
                    return newList;
                default:
                    // The copy takes the value's runtime type, so a subclass instance in a field
                    // declared as its base keeps its subclass and fields; Unity, without
                    // [SerializeReference], copies by the declared type.
                    var instance = Activator.CreateInstance(value.GetType(), true);
                    CopyFields(value, instance, map);
                    return instance;
            }
        }
    }
}

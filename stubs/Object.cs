// Stand-in for the Unity engine's object model: UnityEngine.Object with its fake null, Destroy,
// Instantiate (a copy of the whole hierarchy and its serialized fields) and the object searches.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string m_Name;

        public virtual string name { get => m_Name; set => m_Name = value; }

        /// <summary>A destroyed object compares equal to null, as in the engine.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        /// <summary>
        /// Gives just the name, where Unity's ToString appends the type in parentheses, as in "Cube
        /// (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name;

        /// <summary>Takes effect at the end of the current frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null) Engine.pendingDestroy.Add(obj);
        }

        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            if (copy.activeInHierarchy) Engine.Wake(copy);
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = Instantiate(original);
            copy.transform.position = position;
            copy.transform.localRotation = rotation;
            return copy;
        }

        /// <summary>Active objects only; the array is of the asked type.</summary>
        public static Object[] FindObjectsOfType(Type type) =>
            Engine.Found(type, Engine.All().Where(c => c.gameObject.activeInHierarchy));

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name, original.transform.GetType());
            copy.m_Active = original.m_Active;
            map[original] = copy;
            foreach (var component in original.components)
            {
                var made = component is Transform ? copy.transform : copy.Attach((Component)Activator.CreateInstance(component.GetType(), true));
                map[component] = made;
            }
            if (parent != null) copy.transform.SetParent(parent, false);
            foreach (var child in original.transform.m_Children.ToList())
                CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>
        /// Public and [SerializeField] fields are copied, references into the copied hierarchy point
        /// at the copies; other fields keep what their initializers gave.
        /// </summary>
        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (var type = source.GetType(); type != null && type != typeof(Object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsNotSerialized || field.IsInitOnly) continue;
                    if (!field.IsPublic && !field.IsDefined(typeof(SerializeField))) continue;
                    if (CopyValue(field.GetValue(source), field.FieldType, map, out var value)) field.SetValue(target, value);
                }
            }
        }

        static bool CopyValue(object value, Type type, Dictionary<Object, Object> map, out object copy)
        {
            copy = value;
            if (value is Object obj) { copy = map.TryGetValue(obj, out var mapped) ? mapped : obj; return true; }
            if (value is Array array)
            {
                var element = array.GetType().GetElementType();
                var made = Array.CreateInstance(element, array.Length);
                for (int i = 0; i < array.Length; i++)
                    if (CopyValue(array.GetValue(i), element, map, out var item)) made.SetValue(item, i);
                copy = made;
                return true;
            }
            if (value == null) return typeof(Object).IsAssignableFrom(type) || type.IsArray || type == typeof(string);
            var valueType = value.GetType();
            if (valueType.IsValueType || value is string) return true;
            if (!valueType.IsDefined(typeof(SerializableAttribute), false)) return false;
            copy = Activator.CreateInstance(valueType, true);
            CopyFields(value, copy, map);
            return true;
        }
    }

    /// <summary>
    /// Found searches components only, so FindObjectsOfTypeAll(typeof(GameObject)) gives an empty
    /// array here, where Unity returns the GameObjects.
    /// </summary>
    public static class Resources
    {
        /// <summary>Inactive objects and templates too; the array is of the asked type.</summary>
        public static Object[] FindObjectsOfTypeAll(Type type) => Engine.Found(type, Engine.All());
    }

    public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }
}

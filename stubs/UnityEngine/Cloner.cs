// Stand-in for Unity's Instantiate serialisation: clones a hierarchy, copies serialised fields and points references into the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

#pragma warning disable SYSLIB0050 // [Serializable]/[NonSerialized] are what Unity's serialiser reads

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly object Skip = new object();
        const BindingFlags DeclaredFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, bool placed, Vector3 position, Quaternion rotation)
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject;
            if (source == null && original is Component component)
            {
                source = component.gameObject;
            }
            if (source == null)
            {
                Object copy = original.ShallowCopy();
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, map);
            clone.m_Name = source.m_Name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    CopyFields(from, pair.Value, map, 0);
                }
            }
            foreach (Object made in map.Values)
            {
                if (made is Component c)
                {
                    c.OnCloned();
                }
            }

            Transform src = source.m_Transform;
            Transform dst = clone.m_Transform;
            if (placed)
            {
                dst.SetParentInternal(parent, false);
                dst.position = position;
                dst.rotation = rotation;
            }
            else if (parent != null && !worldPositionStays)
            {
                dst.SetParentInternal(parent, false);
            }
            else
            {
                dst.m_LocalPosition = src.position;
                dst.m_LocalRotation = src.rotation;
                dst.m_LocalScale = parent != null ? src.lossyScale : src.m_LocalScale;
                dst.SetParentInternal(parent, true);
            }
            Engine.RefreshTree(clone);
            return original is GameObject ? clone : map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(source.m_Name);
            if (source.m_Transform is RectTransform srcRect)
            {
                clone.EnsureRectTransform();
                ((RectTransform)clone.m_Transform).m_SizeDelta = srcRect.m_SizeDelta;
            }
            clone.m_ActiveSelf = source.m_ActiveSelf;
            clone.tag = source.tag;
            clone.layer = source.layer;
            clone.m_Transform.m_LocalPosition = source.m_Transform.m_LocalPosition;
            clone.m_Transform.m_LocalRotation = source.m_Transform.m_LocalRotation;
            clone.m_Transform.m_LocalScale = source.m_Transform.m_LocalScale;
            map[source] = clone;
            map[source.m_Transform] = clone.m_Transform;
            foreach (Component c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                {
                    continue;
                }
                Component made = clone.CreateComponent(c.GetType());
                Engine.Attach(clone, made, false);
                map[c] = made;
            }
            foreach (Transform child in source.m_Transform.m_Children)
            {
                GameObject childClone = CloneTree(child.m_GameObject, map);
                childClone.m_Transform.SetParentInternal(clone.m_Transform, false);
            }
            return clone;
        }

        /// <summary>
        /// Game types: public and [SerializeField] fields. Stand-in types: all their fields
        /// (they are the engine's serialised state) except [NonSerialized] ones.
        /// </summary>
        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(DeclaredFields))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized)
                    {
                        continue;
                    }
                    if (!engineType && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
                    {
                        continue;
                    }
                    object value = CloneValue(f.GetValue(from), map, depth);
                    if (value != Skip)
                    {
                        f.SetValue(to, value);
                    }
                }
            }
        }

        static object CloneValue(object value, Dictionary<Object, Object> map, int depth)
        {
            // A null field stays null in the clone. Unity's serialiser instead gives a serialised
            // array, list or [Serializable] class field an empty instance, so in Unity's clone
            // such a field holds an empty array, list or object.
            if (value == null)
            {
                return null;
            }
            if (value is Object obj)
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            if (value is Delegate)
            {
                return Skip;
            }
            Type type = value.GetType();
            // Structs are returned whole, with nothing inside them copied or remapped. In Unity a
            // [Serializable] struct holding a list or a reference into the cloned tree gets its
            // own list and a reference into the clone, while here the clone shares both with the
            // original. Structs without [Serializable] are copied here, where Unity leaves them at
            // their default.
            if (type.IsValueType || value is string)
            {
                return value;
            }
            if (value is UnityEventBase unityEvent)
            {
                return unityEvent.CloneForInstantiate(map);
            }
            if (depth > 8)
            {
                return Skip;
            }
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                if (type.GetArrayRank() != 1 || !IsSerializable(element))
                {
                    return Skip;
                }
                Array source = (Array)value;
                Array copy = Array.CreateInstance(element, source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    object item = CloneValue(source.GetValue(i), map, depth + 1);
                    copy.SetValue(item == Skip ? null : item, i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                if (!IsSerializable(type.GetGenericArguments()[0]))
                {
                    return Skip;
                }
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    object cloned = CloneValue(item, map, depth + 1);
                    copy.Add(cloned == Skip ? null : cloned);
                }
                return copy;
            }
            if (IsSerializableClass(type))
            {
                object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true)
                    : RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, copy, map, depth + 1);
                return copy;
            }
            return Skip;
        }

        static bool IsSerializable(Type t)
        {
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || typeof(UnityEventBase).IsAssignableFrom(t) || IsSerializableClass(t);
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && (t.Attributes & TypeAttributes.Serializable) != 0
                && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t)
                && t.Assembly != typeof(object).Assembly
                && (t.Namespace == null || !t.Namespace.StartsWith("System", StringComparison.Ordinal));
        }
    }
}

// Stand-in for the Unity engine's object copy behind UnityEngine.Object.Instantiate (internal, not a Unity API).
// A GameObject is copied with its children and components; each component gets a new instance whose
// serialized fields are copied from the original: public or [SerializeField] fields (for the engine's
// own stand-in components, every field that is not readonly). References to objects inside the copied
// hierarchy point to their copies; arrays and lists are copied; [Serializable] classes are copied
// field by field; delegates and other classes are not serialized and keep the new instance's value.
// The copy then gets Awake/OnEnable as a new object does. Any other Object is copied member by member.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

// Unity's serialization rules are those of [Serializable] / [NonSerialized], read from the metadata flags.
#pragma warning disable SYSLIB0050

namespace UnityEngine
{
    internal static class ObjectCloner
    {
        private const int MaxDepth = 10;

        private const BindingFlags FieldFlags =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly object Skip = new object();

        internal static Object Clone(Object original, Transform parent, bool instantiateInWorldSpace, bool setPose, Vector3 position, Quaternion rotation)
        {
            if ((object)original == null || original.m_Destroyed)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject sourceGo = original as GameObject;
            Component sourceComponent = original as Component;
            if ((object)sourceGo == null && (object)sourceComponent == null)
            {
                // Unlike Unity, this stub makes a member-by-member shallow copy, so any list,
                // array or other reference held by the original's fields is shared by the copy.
                // Unity instead copies an asset's serialized fields, as it does for components,
                // which gives the copy its own lists and arrays.
                Object copy = original.CloneShallow();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            if ((object)sourceGo == null)
            {
                sourceGo = sourceComponent.m_GameObject;
            }

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject cloneRoot = CopyHierarchy(sourceGo, null, map, pairs);
            cloneRoot.name = sourceGo.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map, 0);
                Behaviour sourceBehaviour = pair.Key as Behaviour;
                if (sourceBehaviour != null)
                {
                    ((Behaviour)pair.Value).m_Enabled = sourceBehaviour.m_Enabled;
                }
            }

            Transform cloneTransform = cloneRoot.m_Transform;
            if ((object)parent != null)
            {
                Lifecycle.RemoveRoot(cloneTransform);
                cloneTransform.m_Parent = parent;
                parent.m_Children.Add(cloneTransform);
            }
            Transform sourceTransform = sourceGo.m_Transform;
            if (setPose)
            {
                cloneTransform.position = position;
                cloneTransform.rotation = rotation;
            }
            else if ((object)parent != null && instantiateInWorldSpace)
            {
                cloneTransform.rotation = sourceTransform.rotation;
                cloneTransform.position = sourceTransform.position;
                cloneTransform.m_LocalScale = Vector3.Scale(sourceTransform.lossyScale, Inverse(parent.lossyScale));
            }

            List<Transform> subtree = new List<Transform>();
            Lifecycle.CollectSubtree(cloneTransform, subtree);
            foreach (Transform t in subtree)
            {
                foreach (Component component in t.m_GameObject.m_Components.ToArray())
                {
                    if (!(component is Transform) && !component.m_Destroyed)
                    {
                        Lifecycle.ComponentAdded(component);
                    }
                }
            }
            return (object)sourceComponent == null ? cloneRoot : (Object)map[sourceComponent];
        }

        private static Vector3 Inverse(Vector3 s)
        {
            return new Vector3(s.x == 0f ? 0f : 1f / s.x, s.y == 0f ? 0f : 1f / s.y, s.z == 0f ? 0f : 1f / s.z);
        }

        private static GameObject CopyHierarchy(GameObject source, GameObject parentClone, Dictionary<object, object> map,
            List<KeyValuePair<Component, Component>> pairs)
        {
            Transform sourceTransform = source.m_Transform;
            GameObject clone = new GameObject(source.name, sourceTransform.GetType(), source.m_ActiveSelf);
            clone.layer = source.layer;
            clone.tag = source.tag;
            Transform cloneTransform = clone.m_Transform;
            map[source] = clone;
            map[sourceTransform] = cloneTransform;
            if ((object)parentClone != null)
            {
                Lifecycle.RemoveRoot(cloneTransform);
                cloneTransform.m_Parent = parentClone.m_Transform;
                parentClone.m_Transform.m_Children.Add(cloneTransform);
            }
            cloneTransform.m_LocalPosition = sourceTransform.m_LocalPosition;
            cloneTransform.m_LocalRotation = sourceTransform.m_LocalRotation;
            cloneTransform.m_LocalScale = sourceTransform.m_LocalScale;
            RectTransform sourceRect = sourceTransform as RectTransform;
            if ((object)sourceRect != null)
            {
                RectTransform cloneRect = (RectTransform)cloneTransform;
                cloneRect.anchorMin = sourceRect.anchorMin;
                cloneRect.anchorMax = sourceRect.anchorMax;
                cloneRect.pivot = sourceRect.pivot;
                cloneRect.sizeDelta = sourceRect.sizeDelta;
                cloneRect.anchoredPosition = sourceRect.anchoredPosition;
            }
            foreach (Component component in source.m_Components)
            {
                if (component is Transform)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.m_GameObject = clone;
                clone.m_Components.Add(copy);
                map[component] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(component, copy));
            }
            foreach (Transform child in sourceTransform.m_Children)
            {
                CopyHierarchy(child.m_GameObject, clone, map, pairs);
            }
            return clone;
        }

        private static bool IsEngineType(Type type)
        {
            return type.Assembly == typeof(Object).Assembly;
        }

        /// <summary>
        /// Copies the serialized fields declared on type and its bases (below the engine's base classes).
        /// </summary>
        private static void CopyFields(object source, object target, Type type, Dictionary<object, object> map, int depth)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                 && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                bool engine = IsEngineType(t);
                foreach (FieldInfo field in t.GetFields(FieldFlags))
                {
                    if (field.IsInitOnly || field.IsLiteral || (field.Attributes & FieldAttributes.NotSerialized) != 0)
                    {
                        continue;
                    }
                    if (!field.IsPublic && !engine && !field.IsDefined(typeof(SerializeField), true))
                    {
                        continue;
                    }
                    object value = CopyValue(field.GetValue(source), field.FieldType, map, depth);
                    if (value != Skip)
                    {
                        field.SetValue(target, value);
                    }
                }
            }
        }

        private static bool IsSerializableClass(Type type)
        {
            return type.IsClass && !typeof(Delegate).IsAssignableFrom(type) && (type.Attributes & TypeAttributes.Serializable) != 0
                && !typeof(IDictionary).IsAssignableFrom(type);
        }

        private static bool IsCopyableElement(Type type)
        {
            return type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || IsSerializableClass(type);
        }

        private static object CopyValue(object value, Type declaredType, Dictionary<object, object> map, int depth)
        {
            if (typeof(Delegate).IsAssignableFrom(declaredType))
            {
                return Skip;
            }
            if (value == null)
            {
                return null;
            }
            Type type = value.GetType();
            if (type.IsValueType || value is string)
            {
                return value;
            }
            if (value is Object unityObject)
            {
                object mapped;
                return map.TryGetValue(unityObject, out mapped) ? mapped : unityObject;
            }
            if (depth >= MaxDepth)
            {
                return Skip;
            }
            if (type.IsArray)
            {
                Type elementType = type.GetElementType();
                if (type.GetArrayRank() != 1 || !IsCopyableElement(elementType))
                {
                    return Skip;
                }
                Array source = (Array)value;
                Array copy = Array.CreateInstance(elementType, source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    object element = CopyValue(source.GetValue(i), elementType, map, depth + 1);
                    copy.SetValue(element == Skip ? null : element, i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type elementType = type.GetGenericArguments()[0];
                if (!IsCopyableElement(elementType))
                {
                    return Skip;
                }
                IList source = (IList)value;
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in source)
                {
                    object element = CopyValue(item, elementType, map, depth + 1);
                    copy.Add(element == Skip ? null : element);
                }
                return copy;
            }
            if (IsSerializableClass(type))
            {
                object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true)
                    : RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, copy, type, map, depth + 1);
                return copy;
            }
            return Skip;
        }
    }
}

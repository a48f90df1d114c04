// Stand-in for the Unity engine (UnityEngine): how Instantiate copies a component's fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// The game's classes get Unity's rule: the public instance fields that Unity serializes (not static, readonly or
    /// [NonSerialized]; of a primitive, enum, string, engine value type, engine object, [Serializable] class, or a
    /// one-dimensional array or List of these) are copied; other fields keep what the new component's constructor gave.
    /// The stand-ins' own classes (this assembly, NGUI, Sdk), which mark nothing, have all their fields copied except
    /// delegates, readonly, [NonSerialized] fields and dictionaries/sets. In both, a reference to an object inside the
    /// copied hierarchy points at its copy, and arrays and lists are new; [Serializable] classes of the game are copied
    /// deeply, as Unity does.
    /// </summary>
    public partial class Object
    {
        private static readonly Dictionary<Type, FieldInfo[]> s_CopyFields = new Dictionary<Type, FieldInfo[]>();
        private const int MaxCopyDepth = 7;

        private static bool IsStandIn(Assembly assembly)
        {
            string n = assembly.GetName().Name;
            return assembly == typeof(Object).Assembly || n == "NGUI" || n == "Sdk";
        }

        private static bool IsCoreType(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform);
        }

        private static FieldInfo[] FieldsToCopy(Type type)
        {
            FieldInfo[] fields;
            if (s_CopyFields.TryGetValue(type, out fields)) return fields;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && !IsCoreType(t) && t != typeof(object); t = t.BaseType)
            {
                bool standIn = IsStandIn(t.Assembly);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(ft)) continue;
                    if (standIn ? IsDictionaryLike(ft) : !f.IsPublic || !IsSerialized(ft, 0)) continue;
                    list.Add(f);
                }
            }
            fields = list.ToArray();
            s_CopyFields[type] = fields;
            return fields;
        }

        private static bool IsDictionaryLike(Type ft)
        {
            if (typeof(IDictionary).IsAssignableFrom(ft)) return true;
            return ft.IsGenericType && ft.Namespace == "System.Collections.Generic" && ft.GetGenericTypeDefinition() != typeof(List<>);
        }

        private static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        private static bool IsCustomSerializable(Type t)
        {
            return t.IsSerializable && !t.IsAbstract && !t.IsGenericType && !t.IsPrimitive && !t.IsEnum && t != typeof(string)
                && !typeof(Delegate).IsAssignableFrom(t) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }

        private static bool IsSerialized(Type t, int depth)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsValueType && t.Assembly == typeof(Object).Assembly) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && !IsList(t.GetElementType()) && IsSerialized(t.GetElementType(), depth);
            if (IsList(t)) { Type e = t.GetGenericArguments()[0]; return !e.IsArray && !IsList(e) && IsSerialized(e, depth); }
            return depth < MaxCopyDepth && IsCustomSerializable(t);
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in FieldsToCopy(from.GetType()))
            {
                f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null) return null;
            Object o = value as Object;
            if (o is not null)
            {
                Object copy;
                return map.TryGetValue(o, out copy) ? copy : value;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string) return value;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                if (array.Rank == 1 && !type.GetElementType().IsPrimitive)
                {
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(copy.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            if (IsList(type))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) list.Add(CopyValue(item, map, depth + 1));
                return list;
            }
            if (!type.IsValueType && depth < MaxCopyDepth && !IsStandIn(type.Assembly) && IsCustomSerializable(type))
            {
                object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsPublic && !f.IsNotSerialized && !f.IsInitOnly && IsSerialized(f.FieldType, depth + 1))
                        {
                            f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
                        }
                    }
                }
                return copy;
            }
            return value;
        }
    }
}

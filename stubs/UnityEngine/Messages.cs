// Stand-in for the Unity engine (not Unity): sends messages to scripts by name, and copies objects for Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int argCount)
        {
            (Type, string, int) key = (type, name, argCount);
            MethodInfo found;
            if (cache.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name == name && m.GetParameters().Length == argCount) { found = m; break; }
                }
            }
            cache[key] = found;
            return found;
        }

        /// <summary>Calls the message if the script has it; an exception is logged, as Unity's console does.</summary>
        internal static bool Send(MonoBehaviour target, string name, object[] args)
        {
            // A method is found only when its parameter count equals the argument count, so an
            // OnCollisionEnter2D written without its parameter is not called here, while Unity
            // calls it either way.
            MethodInfo m = Find(target.GetType(), name, args.Length);
            if (m == null) return false;
            Invoke(target, m, args);
            return true;
        }

        /// <summary>Calls a method by name, as Invoke and StartCoroutine(string) do; a missing one is logged.</summary>
        internal static object Call(MonoBehaviour target, string name)
        {
            MethodInfo m = Find(target.GetType(), name, 0);
            if (m == null)
            {
                Debug.Log("error: " + target.GetType().Name + " has no method " + name);
                return null;
            }
            return Invoke(target, m, new object[0]);
        }

        static object Invoke(MonoBehaviour target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                PlayerLoop.Fail(e.InnerException);
                return null;
            }
        }
    }

    /// <summary>
    /// What Unity's serializer gives the public fields of a script loaded with a scene or copied by
    /// Instantiate: no string, array, list or serializable class is left null.
    /// </summary>
    static class Serializer
    {
        internal static void Defaults(MonoBehaviour mb)
        {
            for (Type type = mb.GetType(); type.Assembly != typeof(Object).Assembly; type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    // Public readonly fields are filled here too, and a serializable class made
                    // here keeps null in its own string and list fields; Unity skips readonly
                    // fields and fills the nested ones as well.
                    if (f.GetValue(mb) != null || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    Type t = f.FieldType;
                    if (t == typeof(string)) f.SetValue(mb, "");
                    else if (t.IsArray) f.SetValue(mb, Array.CreateInstance(t.GetElementType(), 0));
                    else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(mb, Activator.CreateInstance(t));
                    else if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t))
                        f.SetValue(mb, Activator.CreateInstance(t));
                }
            }
        }
    }

    /// <summary>
    /// Instantiate: copies game objects, transforms and components. Scripts keep their public fields, as
    /// Unity's serializer does; the engine's own components keep all their state but the runtime links.
    /// </summary>
    static class Cloner
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original)
        {
            GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";

            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            }

            if (copy.activeInHierarchy) PlayerLoop.ActivationChanged(copy, true);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            if (!source.activeSelf) copy.SetActive(false);
            map[source] = copy;

            Transform t = copy.transform;
            if (parent != null)
            {
                t.parentTransform = parent;
                parent.children.Add(t);
            }
            t.localPos = source.transform.localPos;
            t.localRotZ = source.transform.localRotZ;
            t.localScl = source.transform.localScl;
            map[source.transform] = t;

            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType());
                cc.owner = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }

            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, t, map);
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
            {
                bool engine = type.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in type.GetFields(Flags))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    // A script's private fields are never copied here, even with SerializeField,
                    // and a public field of a type Unity does not serialize, such as a dictionary,
                    // is copied; Unity's copy leaves such a field as the constructor set it.
                    if (!engine && !f.IsPublic) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            Object uo = value as Object;
            if (!ReferenceEquals(uo, null))
            {
                Object mapped;
                return map.TryGetValue(uo, out mapped) ? mapped : uo;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array a = (Array)array.Clone();
                for (int i = 0; i < a.Length; i++) a.SetValue(CopyValue(a.GetValue(i), map), i);
                return a;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                IList l = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) l.Add(CopyValue(item, map));
                return l;
            }
            // Any other class instance is shared by the original and the copy here, where Unity
            // gives the copy its own instance of a serializable class.
            return value;
        }

        sealed class ReferenceComparer : IEqualityComparer<Object>
        {
            internal static readonly ReferenceComparer Instance = new ReferenceComparer();

            public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
        }
    }
}

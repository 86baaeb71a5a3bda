// Part of the Unity engine stand-in (Unity engine, not available here): Object.Instantiate's copying of a
// hierarchy, its components and their serialized fields, with references into the original re-pointed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine;

internal static class Cloner
{
    static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
    static readonly Assembly s_Stubs = typeof(Object).Assembly;

    internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
    {
        if (original is null || original.m_Destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
        var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        switch (original)
        {
            case GameObject go:
                return CloneTree(go, parent, worldStays, pos, rot, map);
            case Component c:
                CloneTree(c.gameObject, parent, worldStays, pos, rot, map);
                return (Object)map[c];
            case ScriptableObject so:
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                map[so] = copy;
                CopyFields(so, copy, map);
                copy.name = so.name + "(Clone)";
                Engine.RegisterScriptable(copy);
                return copy;
            }
            default:
            {
                var copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
        }
    }

    static GameObject CloneTree(GameObject src, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot, Dictionary<object, object> map)
    {
        var pairs = new List<(Component, Component)>();
        var root = Shell(src, null, map, pairs);
        foreach (var (o, c) in pairs) CopyFields(o, c, map);
        root.name = src.name + "(Clone)";
        var t = root.transform;
        if (parent != null)
        {
            t.SetParentRaw(parent);
            if (worldStays) { t.position = src.transform.position; t.rotation = src.transform.rotation; }
        }
        else if (src.transform.m_Parent != null)
        {
            t.m_LocalPosition = src.transform.position;
            t.m_LocalRotation = src.transform.rotation;
        }
        if (pos.HasValue) { t.position = pos.Value; t.rotation = rot.Value; }
        if (root.activeInHierarchy) Engine.Activate(root);
        return root;
    }

    static GameObject Shell(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
    {
        var g = new GameObject(src.name, true, src.transform is RectTransform)
        {
            m_ActiveSelf = src.m_ActiveSelf, tag = src.tag, layer = src.layer
        };
        map[src] = g;
        map[src.transform] = g.transform;
        g.transform.CopyValues(src.transform);
        if (parent != null) g.transform.SetParentRaw(parent);
        foreach (var c in src.m_Components)
        {
            if (c is Transform || c.m_Destroyed) continue;
            var cc = Engine.CreateComponent(c.GetType(), g);
            if (c is Behaviour b) ((Behaviour)cc).m_Enabled = b.m_Enabled;
            g.m_Components.Add(cc);
            map[c] = cc;
            pairs.Add((c, cc));
        }
        foreach (var child in src.transform.m_Children.ToArray())
            if (!child.m_Destroyed) Shell(child.gameObject, g.transform, map, pairs);
        return g;
    }

    static FieldInfo[] Fields(Type type)
    {
        if (s_Fields.TryGetValue(type, out var fs)) return fs;
        var list = new List<FieldInfo>();
        for (var t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
             && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
        {
            bool ours = t.Assembly == s_Stubs;
            foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (ours) { list.Add(f); continue; }
                if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) list.Add(f);
            }
        }
        return s_Fields[type] = list.ToArray();
    }

    // Unity calls OnAfterDeserialize on each serialized field that takes the callback once it is loaded.
    internal static void AfterDeserialize(object o)
    {
        foreach (var f in Fields(o.GetType()))
            if (f.GetValue(o) is ISerializationCallbackReceiver r) r.OnAfterDeserialize();
    }

    static void CopyFields(object src, object dst, Dictionary<object, object> map)
    {
        foreach (var f in Fields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map));
    }

    static object CopyValue(object v, Dictionary<object, object> map)
    {
        if (v == null) return null;
        if (v is Object o) return map.TryGetValue(o, out var c) ? c : o;
        var type = v.GetType();
        if (type.IsPrimitive || type.IsEnum || v is string || v is decimal) return v;
        if (type.IsValueType)
        {
            if (type.Assembly == s_Stubs || type.Assembly == typeof(object).Assembly || !type.IsDefined(typeof(SerializableAttribute), false)) return v;
            CopyFields(v, v, map); // v is already a boxed copy
            return v;
        }
        // Shared references stay shared through the map and a null field stays null; Unity's
        // serializer, without SerializeReference, gives each field its own copy and turns a null
        // serializable class field into a new instance.
        if (map.TryGetValue(v, out var done)) return done;
        if (v is Delegate d) return Repoint(d, map);
        if (v is Array a)
        {
            var na = Array.CreateInstance(type.GetElementType(), a.Length);
            map[v] = na;
            for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
            return na;
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            var nl = (IList)Activator.CreateInstance(type);
            map[v] = nl;
            foreach (var e in (IList)v) nl.Add(CopyValue(e, map));
            return nl;
        }
        if (type.IsDefined(typeof(SerializableAttribute), false) && !(v is IEnumerable) && (type.Assembly != typeof(object).Assembly))
        {
            object n = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
            map[v] = n;
            CopyFields(v, n, map);
            return n;
        }
        // Any other object, such as a Dictionary in a public field, is handed back as is, so
        // original and clone share it; Unity does not serialize such fields, so the clone keeps
        // what its field initializer made.
        return v;
    }

    static Delegate Repoint(Delegate d, Dictionary<object, object> map)
    {
        Delegate result = null;
        foreach (var part in d.GetInvocationList())
        {
            var p = part;
            if (part.Target != null && map.TryGetValue(part.Target, out var nt))
                p = Delegate.CreateDelegate(part.GetType(), nt, part.Method);
            result = Delegate.Combine(result, p);
        }
        return result;
    }
}

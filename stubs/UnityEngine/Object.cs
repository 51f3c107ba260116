// Stand-in for the Unity engine (UnityEngine.Object): names, Unity's null check, Destroy, DontDestroyOnLoad and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // Unity's comparison: a destroyed object equals null, two live objects are equal only when they are the same.
        public static bool operator ==(Object a, Object b)
        {
            if (a is null && b is null) return true;
            if (b is null) return a.destroyed;
            if (a is null) return b.destroyed;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) => Engine.DestroyNow(obj);

        public static void Destroy(Object obj, float t)
        {
            if (t <= 0) Engine.DestroyNow(obj);
            else if (!(obj is null)) Engine.destroys.Add((obj, Time.frameCount + Engine.FramesFor(t)));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            if (!(go is null)) go.keep = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent);

        // Copies the original's hierarchy (or, for a component, its object's hierarchy) as Unity does.
        static Object Clone(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original is Component oc ? oc.gameObject : original as GameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyObject(source, map);
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            root.name = source.name + "(Clone)";
            root.self = true;
            if (parent is null)
            {
                root.transform.localPosition = source.transform.position;
                root.transform.localRotation = source.transform.rotation;
            }
            else root.transform.SetParent(parent, false);
            Engine.Activate(root);
            return map[original];
        }

        static GameObject CopyObject(GameObject from, Dictionary<Object, Object> map)
        {
            var go = new GameObject(from.name) { self = from.self };
            map[from] = go;
            Transform ft = from.transform, t = go.transform;
            map[ft] = t;
            t.localPosition = ft.localPosition;
            t.localRotation = ft.localRotation;
            t.localScale = ft.localScale;
            ((RectTransform)t).sizeDelta = ((RectTransform)ft).sizeDelta;
            foreach (var c in from.components)
                if (!(c is Transform)) map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (Transform child in ft)
            {
                GameObject cc = CopyObject(child.gameObject, map);
                cc.transform.parentT = t;
                t.children.Add(cc.transform);
            }
            return go;
        }

        // Every instance field below Component, public or private; references into the copy point at the copy.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Every instance field is copied here, including private fields that are not
            // serialized. Unity copies only serialized fields, meaning public ones or those marked
            // SerializeField, and leaves the rest at their defaults in the copy.
            for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out var copy) ? copy : o;
                // A UnityEvent comes back empty in this stub. Unity's copy of a serialized event
                // keeps its persistent listeners.
                case UnityEventBase e:
                    return Activator.CreateInstance(e.GetType());
                case Array a when typeof(Object).IsAssignableFrom(a.GetType().GetElementType()):
                    var array = (Array)a.Clone();
                    for (int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), map), i);
                    return array;
                case IList l when l.GetType().IsGenericType && l.GetType().GetGenericTypeDefinition() == typeof(List<>)
                                  && typeof(Object).IsAssignableFrom(l.GetType().GetGenericArguments()[0]):
                    var list = (IList)Activator.CreateInstance(l.GetType());
                    foreach (var item in l) list.Add(Remap(item, map));
                    return list;
                // Any other reference, such as an instance of a plain serializable class, is
                // shared with the original here. Unity gives the copy its own instance of such a
                // serialized field.
                default:
                    return value;
            }
        }
    }
}

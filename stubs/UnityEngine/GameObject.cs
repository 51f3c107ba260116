// Stand-in for the Unity engine (UnityEngine.GameObject): the scene object with its components, activation and lookups.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Scene objects that add themselves to Engine's lists and wake their scripts through Engine.
    /// Unlike Unity, each new object gets a RectTransform, where Unity gives a plain Transform.
    /// Activation and AddComponent never call OnEnable here.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool self = true;   // activeSelf
        internal bool keep;          // DontDestroyOnLoad
        internal bool dying;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(new RectTransform());
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.parentT is null || transform.parentT.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (self == value || destroyed) return;
            bool before = activeInHierarchy;
            self = value;
            if (before != activeInHierarchy) Engine.ActiveChanged(this);
        }

        // Active objects only; "A/B" matches an object B whose parent is A, "/A" a root object A.
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (var go in Engine.HierarchyOrder())
            {
                if (!go.activeInHierarchy) continue;
                Transform t = go.transform;
                int i = parts.Length - 1;
                while (i >= 0 && !(t is null) && t.name == parts[i]) { t = t.parentT; i--; }
                if (i < 0 && (!name.StartsWith("/") || t is null)) return go;
            }
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default;
        }

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.components.OfType<T>());
            foreach (var child in go.transform.children.ToArray()) Collect(child.gameObject, includeInactive, found);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType)) return transform;
            var c = Attach((Component)Activator.CreateInstance(componentType, true));
            if (!Engine.Building && activeInHierarchy && c is MonoBehaviour mb) Engine.Wake(mb);
            return c;
        }

        internal Component Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb) Engine.scripts.Add(mb);
            return c;
        }

        // Unity's SendMessage: the named method on every MonoBehaviour, with the value when it takes one.
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (var mb in components.OfType<MonoBehaviour>().ToArray())
            {
                MethodInfo none = Engine.FindMethod(mb.GetType(), methodName, p => p.Length == 0);
                MethodInfo one = Engine.FindMethod(mb.GetType(), methodName, p => p.Length == 1
                    && (value is null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(value)));
                MethodInfo m = value is null ? none ?? one : one ?? none;
                if (m is null || mb.destroyed) continue;
                received = true;
                Engine.Run(mb, m, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            if (!received) Engine.Report(new MissingMethodException("SendMessage " + methodName + " has no receiver!"));
        }
    }
}

// Stand-in for the Unity engine: the player loop and the host's API (frames, taps, drags, reset).
// Script messages (Awake, Start, Update, ...) are found by reflection, public or private, up to MonoBehaviour.
// As in Unity, an exception thrown by a script that the engine called is logged and the frame goes on;
// it is also kept in Engine.Errors.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public int due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, int due)> destroys = new List<(Object, int)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // What the game asked of the phone's activity, as "method(arg1, arg2)".
        public static List<string> ActivityCalls { get; } = new List<string>();

        // Exceptions thrown by scripts that the engine called (Unity logs them and goes on).
        public static List<Exception> Errors { get; } = new List<Exception>();

        // True while a scene builder runs: Awake waits until the builder has returned.
        public static bool Building { get; internal set; }

        public static List<GameObject> RootObjects => objects.Where(o => !o.destroyed && o.transform.parentT is null).ToList();

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        public static void Frame()
        {
            // 1. A scene load asked for since the last frame.
            SceneManager.SwitchIfDue();

            // 2. A mouse press: OnMouseDown on the scripts of the object under the pointer.
            Camera cam = Camera.main;
            if (Input.GetMouseButtonDown(0) && cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
                foreach (var mb in hit.collider.GetComponents<MonoBehaviour>())
                    if (!mb.destroyed) Call(mb, "OnMouseDown");

            // 3. Start, once, for scripts that are awake, enabled and active.
            for (int i = 0; i < scripts.Count; i++)
            {
                MonoBehaviour mb = scripts[i];
                if (mb.destroyed || !mb.awoken || mb.started || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                Call(mb, "Start");
            }

            // 4, 5. Update, then LateUpdate, in creation order; scripts added meanwhile wait for the next frame.
            MonoBehaviour[] running = scripts.ToArray();
            foreach (string message in new[] { "Update", "LateUpdate" })
                foreach (var mb in running)
                    if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Call(mb, message);

            // 6. Invokes that are due, on inactive objects too.
            foreach (var inv in invokes.Where(i => i.due <= Time.frameCount).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(inv);
                if (!inv.target.destroyed) Call(inv.target, inv.method);
            }

            // 7. One step of each coroutine that is due; those of inactive or destroyed objects end.
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
                else if (Time.frameCount >= c.resume) Step(c);
            }

            // 8. Delayed destroys that are due.
            foreach (var d in destroys.Where(d => d.due <= Time.frameCount).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }

            // 9. Time moves on; one-frame input ends.
            Time.frameCount++;
            Input.NextFrame();
            scripts.RemoveAll(mb => mb.destroyed);
            coroutines.RemoveAll(c => c.done);
        }

        // A tap on a UI button: refused (false) unless the object is shown and its Button is enabled.
        public static bool Click(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            Button button = go.GetComponent<Button>();
            if (button == null || !button.enabled) return false;
            var data = Pointer(go);
            foreach (var c in go.components.ToArray())
            {
                if (c is Button b) Guard(b.onClick.Invoke);
                else if (c is IPointerClickHandler h && Receives(c)) Guard(() => h.OnPointerClick(data));
            }
            return true;
        }

        // A drag on a UI object from its screen point (its world x, y under an overlay canvas) by delta.
        public static bool Drag(GameObject go, Vector2 delta)
        {
            if (go == null || !go.activeInHierarchy) return false;
            var data = Pointer(go);
            foreach (var h in Handlers<IBeginDragHandler>(go)) Guard(() => h.OnBeginDrag(data));
            data.position = data.pressPosition + delta;
            data.delta = delta;
            foreach (var h in Handlers<IDragHandler>(go)) Guard(() => h.OnDrag(data));
            foreach (var h in Handlers<IEndDragHandler>(go)) Guard(() => h.OnEndDrag(data));
            return true;
        }

        static PointerEventData Pointer(GameObject go)
        {
            Vector2 at = go.transform.position;
            return new PointerEventData { position = at, pressPosition = at, delta = Vector2.zero };
        }

        static IEnumerable<T> Handlers<T>(GameObject go) => go.components.Where(c => c is T && Receives(c)).Cast<T>().ToArray();

        static bool Receives(Component c) => !c.destroyed && (!(c is Behaviour b) || b.isActiveAndEnabled);

        // For tests: destroys every object and forgets all run state; scene registrations are kept.
        public static void Reset()
        {
            foreach (var go in RootObjects)
                try { DestroyNow(go); } catch (Exception) { }
            objects.Clear();
            scripts.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
            ActivityCalls.Clear();
            Errors.Clear();
            PlayerPrefs.DeleteAll();
            SceneManager.ResetState();
            Input.ResetState();
            Time.frameCount = 0;
            Random.InitState(0);
            Screen.width = 1920;
            Screen.height = 1080;
            Application.systemLanguage = SystemLanguage.English;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Building = false;
        }

        // ---- lifecycle ----

        internal static IEnumerable<GameObject> HierarchyOrder()
        {
            foreach (var root in RootObjects)
                foreach (var go in Subtree(root)) yield return go;
        }

        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToArray())
                foreach (var d in Subtree(child.gameObject)) yield return d;
        }

        // Awake (once) for a script whose object is active.
        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
        }

        // Wakes the active scripts of a new or newly active hierarchy (not while a scene is being built).
        internal static void Activate(GameObject root)
        {
            if (Building) return;
            foreach (var go in Subtree(root).ToArray())
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                    if (!mb.destroyed && go.activeInHierarchy) Wake(mb);
        }

        internal static void ActiveChanged(GameObject root)
        {
            if (root.activeInHierarchy)
            {
                Activate(root);
                return;
            }
            foreach (var go in Subtree(root).ToArray())
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    foreach (var c in coroutines) if (ReferenceEquals(c.owner, mb)) c.done = true;
                }
        }

        // After a scene builder has returned: Awake for the active scripts in creation order.
        internal static void WakeAll()
        {
            for (int i = 0; i < scripts.Count; i++)
                if (!scripts[i].destroyed && !scripts[i].awoken && scripts[i].gameObject.activeInHierarchy) Wake(scripts[i]);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.dying) return;
                go.dying = true;
                go.SetActive(false);
                GameObject[] all = Subtree(go).ToArray();
                foreach (var g in all)
                    foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray())
                        if (mb.awoken) Call(mb, "OnDestroy");
                foreach (var g in all)
                {
                    g.destroyed = true;
                    foreach (var c in g.components) c.destroyed = true;
                }
                go.transform.parentT?.children.Remove(go.transform);
                objects.RemoveAll(o => o.destroyed);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.awoken) Call(mb, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        // ---- script calls ----

        internal static int FramesFor(float seconds) => Math.Max(0, (int)Math.Ceiling(seconds / 0.02 - 1e-3));

        internal static MethodInfo FindMethod(Type type, string name, Func<ParameterInfo[], bool> fits)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && fits(m.GetParameters())) return m;
            return null;
        }

        static void Call(MonoBehaviour mb, string message)
        {
            if (!messages.TryGetValue((mb.GetType(), message), out MethodInfo m))
                messages[(mb.GetType(), message)] = m = FindMethod(mb.GetType(), message, p => p.Length == 0);
            if (m != null) Run(mb, m, null);
        }

        // Calls a script method; one that returns IEnumerator is started as a coroutine, as Unity does for messages.
        internal static void Run(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            object result;
            try { result = m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); return; }
            if (result is IEnumerator routine) mb.StartCoroutine(routine);
        }

        // One step of a coroutine, up to its next yield; every yield waits a frame.
        internal static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more)
            {
                c.done = true;
                return;
            }
            c.resume = Time.frameCount + 1;
        }

        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Report(e); }
        }

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Debug.LogException(e);
        }
    }
}

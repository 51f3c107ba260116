// Stand-in for the Unity engine (UnityEngine.Component, Behaviour, MonoBehaviour): components and the script API.
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Components reach their object through go and pass lookups on to it; unlike Unity, changing
    /// enabled here calls neither OnEnable nor OnDisable.
    /// </summary>
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started;   // Awake ran; Start ran

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }

        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;

        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
            }
        }

        public bool isActiveAndEnabled => enabledValue && !(go is null) && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            // Unity times Invoke in game seconds; this stub counts 0.02-second frames instead, so
            // a delay of 0.1 falls due five frames later.
            if (Engine.FindMethod(GetType(), methodName, p => p.Length == 0) is null)
                Engine.Report(new MissingMethodException("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called."));
            else
                Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, due = Time.frameCount + Engine.FramesFor(time) });
        }

        // Runs the routine at once up to its first yield, then one step a frame (see Engine.Frame).
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Engine.Report(new InvalidOperationException("Coroutine couldn't be started because the game object '" + name + "' is inactive!"));
                return null;
            }
            var c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            Engine.Step(c);
            return c;
        }
    }
}

// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes are built by builders that the host registers.
// A load happens at the next Engine.Frame(): every object not kept by DontDestroyOnLoad is destroyed,
// the builder runs (Awake waits), then the new scene's active scripts wake in creation order.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public Scene(string name) { this.name = name; }
        public string name { get; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string pending, active = "";
        static AsyncOperation pendingOp;

        // Host API: the builder makes the scene's objects with new GameObject, AddComponent, SetParent and fields.
        public static void Register(string name, Action build) => builders[name] = build;

        public static Scene GetActiveScene() => new Scene(active);

        public static void LoadScene(string sceneName)
        {
            if (!Known(sceneName)) return;
            pending = sceneName;
            pendingOp = null;
        }

        // The scene is loaded at once: progress reads 0.9 until allowSceneActivation is true, then it switches at the next frame.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Known(sceneName)) return null;
            pending = sceneName;
            return pendingOp = new AsyncOperation();
        }

        static bool Known(string sceneName)
        {
            if (builders.ContainsKey(sceneName)) return true;
            Engine.Report(new ArgumentException("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings."));
            return false;
        }

        internal static void SwitchIfDue()
        {
            if (pending == null || (pendingOp != null && !pendingOp.allowSceneActivation)) return;
            string name = pending;
            AsyncOperation op = pendingOp;
            pending = null;
            pendingOp = null;
            foreach (var go in Engine.RootObjects)
                if (!go.keep) Object.Destroy(go);
            active = name;
            Engine.Building = true;
            try { builders[name](); }
            finally { Engine.Building = false; }
            Engine.WakeAll();
            if (op != null) op.isDone = true;
        }

        internal static void ResetState()
        {
            pending = null;
            pendingOp = null;
            active = "";
        }
    }
}

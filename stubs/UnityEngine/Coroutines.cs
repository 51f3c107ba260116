// Stand-in for the Unity engine (UnityEngine.Coroutine, WaitFor..., AsyncOperation).
// Engine.Frame steps each coroutine once a frame; any yield waits one frame.
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int resume;       // the frame of the next step
        internal bool done;
    }

    public sealed class WaitForEndOfFrame { }

    public sealed class WaitForFixedUpdate { }

    // A scene load (see SceneManager.LoadSceneAsync).
    public class AsyncOperation
    {
        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get; internal set; }
        public float progress => isDone ? 1f : 0.9f;
    }
}

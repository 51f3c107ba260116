// Stand-in for the Unity engine (UnityEngine.YieldInstruction, Coroutine, WaitFor..., AsyncOperation).
// Engine.Frame steps each coroutine once a frame; any yield waits one frame, WaitForSeconds as many frames of 0.02 s.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int resume;       // the frame of the next step
        internal object waitFor;   // a Coroutine or AsyncOperation to finish first
        internal bool done;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // A scene load (see SceneManager.LoadSceneAsync).
    public class AsyncOperation : YieldInstruction
    {
        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get; internal set; }
        public float progress => isDone ? 1f : 0.9f;
    }
}

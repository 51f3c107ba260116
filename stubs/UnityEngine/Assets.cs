// Stand-in for the Unity engine (UnityEngine.Animator, AudioSource, AudioClip, Sprite, TextAsset).
// No animation clip or sound runs: the animator keeps the state it was told to play, the audio source its clip.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Stand-in only: the state last played, for the host and tests.
        public string CurrentState { get; private set; } = "";

        public void Play(string stateName) => CurrentState = stateName;
    }

    public struct AnimatorStateInfo
    {
    }

    public class AudioSource : Behaviour
    {
        bool playing;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }

        // A source plays while it is enabled on an active object, until Stop.
        public bool isPlaying => playing && isActiveAndEnabled;

        public void Play() => playing = clip != null && isActiveAndEnabled;
        public void Stop() => playing = false;
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; }

        public override string ToString() => text;
    }
}

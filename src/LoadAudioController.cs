/// <summary>
/// The start screen's click sounds: an AudioController with nothing of its own.
/// </summary>
public class LoadAudioController : AudioController
{
}

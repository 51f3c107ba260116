using UnityEngine;

/// <summary>
/// Plays the cat's special animations; special_state is 1 while one runs (TaskItem sets it back).
/// </summary>
public class AnimationController : MonoBehaviour
{
	public Animator cat;
	public int special_state;

	public void play(string anim)
	{
		cat.Play(anim);
		special_state = 1;
	}
}

using UnityEngine;

/// <summary>
/// Slides the toy toolbar out of sight (MoveDown) and back in (MoveUp).
/// </summary>
public class toolbarmove : MonoBehaviour
{
	public float movedistance = 300f;
	public float speed = 1500f;
	private Vector3 showposition;
	private Vector3 target;

	void Awake()
	{
		showposition = transform.localPosition;
		target = showposition;
	}

	public void MoveDown()
	{
		target = showposition + Vector3.down * movedistance;
	}

	public void MoveUp()
	{
		target = showposition;
	}

	void Update()
	{
		transform.localPosition = Vector3.MoveTowards(transform.localPosition, target, speed * Time.deltaTime);
	}
}

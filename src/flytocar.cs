/*
 * After StartMove, moves the local position from the given start to the fixed point (-846,-268)
 * over one second. Lerp clamps at t=1, so the object ends exactly on the target and Update stops
 * moving it.
 */
using UnityEngine;

public class flytocar : MonoBehaviour {

	private Vector2 _from;
	private Vector2 _target = new Vector2(-846,-268);
	private float _timeCount;
	private float _moveTime = 1.0f;

	private bool canmove;

	/// <summary>
	/// 起点位置
	/// </summary>
	/// <param name="formposition">Formposition.</param>
	public void StartMove(Vector2 formposition){
		_from = formposition;
		canmove = true;
	}


	// Update is called once per frame
	void Update () {
		
		if (canmove && gameObject.transform.localPosition != (Vector3)_target) {
			_timeCount += Time.deltaTime;
			gameObject.transform.localPosition =  Vector2.Lerp (_from, _target, _timeCount / _moveTime);
		}

	}
}

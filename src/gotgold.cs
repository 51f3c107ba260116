/*
 * Animates a collectible coin. ShowGold places it and drifts it toward a middle point. TouchGold
 * runs either on a click whose ray hits the coin or when a 3-second timer runs out, and it starts
 * an arc toward the living room "end" marker. ball_path bends that arc by a random vertical
 * offset, shrinks the coin and, on arrival, calls GameRoot.SyncCoins and destroys the coin.
 * Collection also plays the gold-counter animation and effect, with a sound 0.8 seconds later.
 */
using UnityEngine;

public class gotgold : MonoBehaviour {

	private Transform endposition;
	private bool isshowgold;
	private bool isgotgoldmid;
	private bool istouched;
	private Vector3 midposition;
	private Ray ray;
	private RaycastHit hit;
	public GameObject effecttuowei;
	private Transform _UIRoot;
	private Vector3 gotgoldmid;
	private int centory; 
	private float gotgoldtime;
	private bool isgotgold;
	void Awake () {
		istouched = false;
		_UIRoot = GameObject.Find ("Canvas").transform;
		endposition = GameObject.Find ("MainGame").transform.Find ("AllGameObject/living_room/end");
	}

	void ShowEffectGot () {
		_UIRoot.Find ("MainUI/gold/Image").GetComponent<Animator> ().Play ("scaleturn");
		_UIRoot.Find ("MainUI/gold/effect").gameObject.SetActive (true);
		Invoke ("goldeffectclose", 2);
	}
	void goldeffectclose()
	{
		_UIRoot.Find ("MainUI/gold/effect").gameObject.SetActive (false);
	}

	public void ShowGold(Vector3 GoldPosition,Vector3 MidGoldPosition)
	{
		effecttuowei.gameObject.SetActive (false);
		gameObject.transform.position = GoldPosition;
		midposition = MidGoldPosition;
		isshowgold = true;
		istouched = false;
		gotgoldtime = 3;
		isgotgold = true;
	}
	public void TouchGold()
	{
		// istouched lets collection happen once per ShowGold, and disabling the collider makes
		// later clicks miss the coin.
		if (istouched) {
			return;
		}
		istouched = true;
		isgotgoldmid = true;
		effecttuowei.gameObject.SetActive (true);
		ShowEffectGot ();
		gameObject.GetComponent<Collider> ().enabled = false;
		// Integer Random.Range excludes the maximum, so the result is -5 to 4; ball_path turns 0
		// into 2.
		centory = Random.Range (-5, 5); 
		isgotgold = false;
	}
	// Update is called once per frame
	void Update () {
		
		if (isgotgold) {
			// The countdown starts at 3 seconds, and when it ends the coin collects itself just as
			// a click would.
			if (gotgoldtime > 0) {
				gotgoldtime -= Time.deltaTime;
			} else {
				isshowgold = false;
				Invoke ("GotGoldSound", 0.8f);
				TouchGold ();
				isgotgold = false;
			}
		}
		// A click whose ray hits this coin's collider collects it.
		if (Input.GetMouseButtonDown(0))//单击,计算射线碰撞
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, Mathf.Infinity))
			{
				if (hit.collider.gameObject == gameObject) {
					isshowgold = false;
					Invoke ("GotGoldSound", 0.8f);
					TouchGold ();
				}				

			}
		}


		if (isshowgold) {
			effecttuowei.gameObject.SetActive (true);
			// The coin moves 0.06 units per frame, so its speed depends on frame rate; the trail
			// stays on until it reaches midposition.
			gameObject.transform.position = Vector3.MoveTowards (gameObject.transform.position, midposition, 0.06f);
			if (gameObject.transform.position == midposition) {
				effecttuowei.gameObject.SetActive (false);
			}
			gameObject.transform.Rotate (Vector3.up * 5, Space.World);
		}

		if (isgotgoldmid) {
			gameObject.transform.Rotate (Vector3.up * 5, Space.World);
			ball_path (endposition.position);
		}
	}
	void ball_path(Vector3 mubiao){

		// Slerping around a centre offset from the halfway point bends the path into an arc. For
		// example, centory 3 puts the centre 3 units below the halfway point, and -3 puts it
		// above.
		Vector3 mid = (gameObject.transform.position + mubiao) * 0.5f;

		if (centory == 0) {
			centory = 2;
		}
		mid -= new Vector3(0,centory,0);

		Vector3 Center_Start = gameObject.transform.position - mid;
		Vector3 Center_End = mubiao - mid;

		// Each frame covers a Time.deltaTime*6 fraction of the remaining arc. Arrival relies on
		// Unity's approximate Vector3 equality, so a tiny remainder still counts.
		gameObject.transform.position = Vector3.Slerp (Center_Start, Center_End, Time.deltaTime*6);
		gameObject.transform.position += mid;

		if (gameObject.transform.position == mubiao) {
			isgotgoldmid = false;
			GameObject.Find ("GameData").GetComponent<GameRoot> ().SyncCoins();
			goldeffectclose ();
			Destroy (this.gameObject);
		}
		// The coin shrinks by 0.1 per second on each axis until it is about 0.3.
		if (gameObject.transform.localScale.x > 0.3f) {
			gameObject.transform.localScale -= new Vector3 (0.1f, 0.1f, 0.1f) * Time.deltaTime;
		}

	}
	void GotGoldSound()
	{
		GameObject.Find ("GameData").GetComponent<AudioController> ().PlayGameSound (15, 5, false);
	}
}

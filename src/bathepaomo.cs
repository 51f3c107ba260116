/*
 * Runs the foam bubbles on one body part during a bath. Every child starts hidden. A trigger hit
 * from an object named "zaojin" shows up to two hidden bubbles and raises GameRoot's bubble
 * counters, and a particle collision from "Particle System" hides one visible bubble and lowers
 * them. Update pulses the visible bubbles and, after ClearPaoPao, shrinks them to 0.7 and hides
 * them. Only the object named "paomop_" changes PaoPaoHead on show and hit, and the
 * "batheroom/Text" label shows both counters after each change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class bathepaomo : MonoBehaviour {

	bool isshow;
	bool isclose;
	bool isclear;
	GameObject _GameData;
	private Transform _MainGame;
	List<GameObject> paomos = new List<GameObject>();
	GameObject paopao;
	// Use this for initialization
	void Awake () {
		_GameData = GameObject.Find ("GameData");
		_MainGame = GameObject.Find ("MainGame").transform;
		// This shared foam object is hidden on particle hits and shown as new bubbles appear.
		paopao = _MainGame.Find ("AllGameObject/bath_room/weishengjian/yupen/paopao").gameObject;
		foreach (Transform it in this.transform) {
			paomos.Add (it.gameObject);
			it.gameObject.SetActive (false);
		}
	}
		
	void OnParticleCollision(GameObject other)
	{
		// isclose stops the Update pulse until the next trigger entry sets it back to false.
		isclose = true;
		if (other.name == "Particle System") {
			int count = 0;
			for (int i = 0; i < paomos.Count; i++) {
				paopao.gameObject.SetActive (false);
				if (paomos [i].gameObject.activeSelf) {
					count++;		
					paomos [i].gameObject.SetActive (false);
					// The counters drop and Cat_Bathe_Value rises only while PaoPaoCount is
					// positive; the bubble is hidden either way.
					if (_GameData.GetComponent<GameRoot>().PaoPaoCount > 0) {
						_GameData.GetComponent<GameRoot> ().PaoPaoCount--;
						_GameData.GetComponent<GameRoot>().Cat_Bathe_Value +=1;
						if (this.gameObject.name == "paomop_") {
							_GameData.GetComponent<GameRoot> ().PaoPaoHead--;
						}
					} else {
						paopao.gameObject.SetActive (false);
					}
					// Breaking at 1 removes at most one bubble per collision; when no bubble is
					// visible, the loop only hides paopao.
					if (count == 1) {
						break;
					}
				}
			}
			GameObject.Find ("Canvas").transform.Find ("batheroom/Text").GetComponent<Text>().text = _GameData.GetComponent<GameRoot> ().PaoPaoCount + "头部泡泡：" +  _GameData.GetComponent<GameRoot> ().PaoPaoHead;
		}								       
	}
	/// <summary>
	/// 把头发上的泡泡去掉
	/// </summary>
	public void DestroyPaoPao()
	{
		// This hides every bubble without touching GameRoot's counters.
		for (int i = 0; i < paomos.Count; i++) {
			paomos [i].gameObject.SetActive (false);
		}
	}
	public void ClearPaoPao()
	{
		if (this.gameObject.name == "paomop_") {
			isclear = true;
		}
	}
	void OnTriggerEnter(Collider other)
	{
		int counts = 0;
		isshow = true;
		isclose = false;
		if (other.name == "zaojin") {
			
			for (int i = 0; i < paomos.Count; i++) {
				if (paomos [i].gameObject.activeSelf == false) {
					counts++;
					paomos [i].gameObject.SetActive (true);
					_GameData.GetComponent<AudioController> ().PlayGameSound (19, 5, false);
					// New bubbles start at 0.7 scale so that Update can grow them.
					paomos [i].transform.localScale = new Vector3 (0.7f, 0.7f, 0.7f);
					_GameData.GetComponent<GameRoot> ().PaoPaoCount++;
					if (this.gameObject.name == "paomop_") {
						_GameData.GetComponent<GameRoot> ().PaoPaoHead++;
					}
					// Below 50, each new bubble adds 1 to Cat_Bathe_Value; from 50 on,
					// GotBatheReward is called for each new bubble instead. For example, a count
					// going from 49 to 50 calls it.
					if (_GameData.GetComponent<GameRoot> ().PaoPaoCount < 50) {
						_GameData.GetComponent<GameRoot> ().Cat_Bathe_Value +=1;
					} else {
						_GameData.GetComponent<GameRoot> ().GotBatheReward ();
					}
					// The break caps each entry at two new bubbles and skips the paopao check
					// below, so that check runs only after a first new bubble.
					if (counts == 2) {
						break;
					}
					if (paopao.activeSelf == false) {
						paopao.gameObject.SetActive (true);
					}
				}
			}
			GameObject.Find ("Canvas").transform.Find ("batheroom/Text").GetComponent<Text>().text = _GameData.GetComponent<GameRoot> ().PaoPaoCount + "头部泡泡：" +  _GameData.GetComponent<GameRoot> ().PaoPaoHead;
		}
		}
		void Update()
		{
			// Bubbles grow at 0.6 per second until any one reaches 1.2, then ease back down to
			// 1.0; clearing stops the pulse.
			if (isclose == false && isclear == false) {
				if (isshow == true) {
					for (int i = 0; i < paomos.Count; i++) {
						if (paomos [i].gameObject.activeSelf == true) {
							if (paomos [i].transform.localScale.x < 1.2f) {
								paomos [i].transform.localScale = new Vector3 (paomos [i].transform.localScale.x + 0.6f * Time.deltaTime, paomos [i].transform.localScale.y + 0.6f * Time.deltaTime, paomos [i].transform.localScale.z + 0.6f * Time.deltaTime);
							} else {
								isshow = false;
							}
						}
					}
				} else {
					// Bubbles shrink only while they are above 1.0; growth resumes only when the
					// next trigger entry sets isshow again.
					for (int i = 0; i < paomos.Count; i++) {
						if (paomos [i].gameObject.activeSelf == true) {
							if (paomos [i].transform.localScale.x > 1.0f) {
								paomos [i].transform.localScale = new Vector3 (paomos [i].transform.localScale.x - 0.6f * Time.deltaTime, paomos [i].transform.localScale.y - 0.6f * Time.deltaTime, paomos [i].transform.localScale.z - 0.6f * Time.deltaTime);
							}
						}
					}
				}
			}
			// Clearing shrinks each visible bubble at 0.6 per second, and one at 0.7 or below is
			// hidden with both counters dropping by one. countw ends as the number of bubbles
			// still visible, so clearing stops on the first frame where none remain.
			if (isclear) {
				int countw = 0;
				for (int i = 0; i < paomos.Count; i++) {
					if (paomos [i].gameObject.activeSelf == true) {
						countw++;
						if (paomos [i].transform.localScale.x > 0.7f) {
							paomos [i].transform.localScale = new Vector3 (paomos [i].transform.localScale.x - 0.6f * Time.deltaTime, paomos [i].transform.localScale.y - 0.6f * Time.deltaTime, paomos [i].transform.localScale.z - 0.6f * Time.deltaTime);
						} else {
							countw--;
							paomos [i].gameObject.SetActive (false);
							_GameData.GetComponent<GameRoot> ().PaoPaoCount--;
							_GameData.GetComponent<GameRoot> ().PaoPaoHead--;
						}
					}
				}				
				if (countw <= 0) {
					isclear = false;
				}
			}

		}
}

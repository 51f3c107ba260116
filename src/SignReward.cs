/*
 * Drives a seven-day sign-in reward panel under the Canvas. StartSignReward must run first. It
 * looks up each day slot's image, "Got" shade, "sevenday" effect and count text, plus the cn and
 * en claim buttons, and wires both buttons to GotReward, which hands the claim to
 * GameRoot.GetSignBtn. SyncSign then fills the slots from Res.SignRewardInfos and calls
 * ShowSignReward, which redraws shades, effect, buttons and language group from the stored
 * claimed-day count.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SignReward : MonoBehaviour {
	private GameObject SignRewardUI;
	private Transform UI_Root;
	private GameRoot _GameRoot;
	private Button GotBtn;
	private Button GotBtn_e;
	private GameObject GotBtned;
	private GameObject GotBtned_e;

	/// <summary>
	/// Indexes 0 to 6 hold Day1 to Day7, and the four arrays share this indexing, so slot i of each
	/// belongs to the same day.
	/// </summary>
	private Image[] rewards = new Image[7];
	private GameObject[] shades = new GameObject[7];
	private GameObject[] effects = new GameObject[7];
	private Text[] texts = new Text[7];
	/// <summary>
	/// Set by SyncSign. When true, today's reward can still be claimed, and ShowSignReward shows
	/// the claim buttons instead of the claimed ones.
	/// </summary>
	private bool IsBtn = false;

	public void StartSignReward(){
		UI_Root = GameObject.Find("Canvas").transform;
		_GameRoot = GameObject.Find("GameData").GetComponent<GameRoot>();
		SignRewardUI = UI_Root.Find("SignReward").gameObject;

		rewards [0] = UI_Root.Find("SignReward/Day1").GetComponent<Image> ();
		rewards [1] = UI_Root.Find("SignReward/Day2").GetComponent<Image> ();
		rewards [2] = UI_Root.Find("SignReward/Day3").GetComponent<Image> ();
		rewards [3] = UI_Root.Find("SignReward/Day4").GetComponent<Image> ();
		rewards [4] = UI_Root.Find("SignReward/Day5").GetComponent<Image> ();
		rewards [5] = UI_Root.Find("SignReward/Day6").GetComponent<Image> ();
		rewards [6] = UI_Root.Find("SignReward/Day7").GetComponent<Image> ();

		shades [0] = UI_Root.Find("SignReward/Day1/Got").gameObject;
		shades [1] = UI_Root.Find("SignReward/Day2/Got").gameObject;
		shades [2] = UI_Root.Find("SignReward/Day3/Got").gameObject;
		shades [3] = UI_Root.Find("SignReward/Day4/Got").gameObject;
		shades [4] = UI_Root.Find("SignReward/Day5/Got").gameObject;
		shades [5] = UI_Root.Find("SignReward/Day6/Got").gameObject;
		shades [6] = UI_Root.Find("SignReward/Day7/Got").gameObject;

		effects [0] = UI_Root.Find("SignReward/Day1/sevenday").gameObject;
		effects [1] = UI_Root.Find("SignReward/Day2/sevenday").gameObject;
		effects [2] = UI_Root.Find("SignReward/Day3/sevenday").gameObject;
		effects [3] = UI_Root.Find("SignReward/Day4/sevenday").gameObject;
		effects [4] = UI_Root.Find("SignReward/Day5/sevenday").gameObject;
		effects [5] = UI_Root.Find("SignReward/Day6/sevenday").gameObject;
		effects [6] = UI_Root.Find("SignReward/Day7/sevenday").gameObject;

		texts [0] = UI_Root.Find("SignReward/Day1/Text").GetComponent<Text> ();
		texts [1] = UI_Root.Find("SignReward/Day2/Text").GetComponent<Text> ();
		texts [2] = UI_Root.Find("SignReward/Day3/Text").GetComponent<Text> ();
		texts [3] = UI_Root.Find("SignReward/Day4/Text").GetComponent<Text> ();
		texts [4] = UI_Root.Find("SignReward/Day5/Text").GetComponent<Text> ();
		texts [5] = UI_Root.Find("SignReward/Day6/Text").GetComponent<Text> ();
		texts [6] = UI_Root.Find("SignReward/Day7/Text").GetComponent<Text> ();

		GotBtn = UI_Root.Find ("SignReward/cn/GotBtn").gameObject.GetComponent<Button> ();
		GotBtn_e = UI_Root.Find ("SignReward/en/GotBtn_e").gameObject.GetComponent<Button> ();
		GotBtned = UI_Root.Find("SignReward/cn/GotBtned").gameObject;
		GotBtned_e=  UI_Root.Find("SignReward/en/GotBtned_e").gameObject;


		// Both language variants call the same handler, so only their visibility differs.
		GotBtn.onClick.AddListener (GotReward);
		GotBtn_e.onClick.AddListener (GotReward);
	}

	public void SyncSign(bool gotbtn){
		IsBtn = gotbtn;
		rewards [0].sprite = Resources.Load<Sprite> ("Props/prop_"+1);
		for (int i = 0; i < 7; i++) {
			// Each day's value under cat1_signreward_day plus the 1-based day number is a row
			// index into Res.SignRewardInfos, and a missing key reads 0, the first row. For
			// example, if day 3 stores 4, Day3 shows row 4's item sprite and "X" plus its Number.
			rewards [i].sprite = Resources.Load<Sprite> ("Props/prop_"+Res.SignRewardInfos[CryptoPrefs.GetInt ("cat1_signreward_day" + (i + 1),0)].ItemId);
			texts [i].text = "X" + Res.SignRewardInfos [CryptoPrefs.GetInt ("cat1_signreward_day" + (i + 1),0)].Number;
		}
		ShowSignReward ();
	}

	public void ShowSignReward(){
		// Everything is cleared first so that only the states set below stay visible.
		for (int i = 0; i < shades.Length; i++) {
			shades [i].gameObject.SetActive (false);
		}

		for (int i = 0; i < effects.Length; i++) {
			effects [i].gameObject.SetActive (false);
		}

		if ( CryptoPrefs.HasKey("cat1_signreward_got")) {
			// cat1_signreward_got counts the days already claimed: a value of 3 shades Day1 to
			// Day3.
			for (int i = 0; i < CryptoPrefs.GetInt ("cat1_signreward_got",0); i++) {
				shades [i].gameObject.SetActive (true);
			}
		}

		if (IsBtn) {
			GotBtn.gameObject.SetActive (true);
			GotBtn_e.gameObject.SetActive (true);
			GotBtned.gameObject.SetActive (false);
			GotBtned_e.gameObject.SetActive (false);
			// The effect marks the next unclaimed day: with 3 claimed, index 3 (Day4) is lit.
			effects [CryptoPrefs.GetInt ("cat1_signreward_got",0)].gameObject.SetActive (true);
		}else{
			GotBtn.gameObject.SetActive (false);
			GotBtn_e.gameObject.SetActive (false);
			GotBtned.gameObject.SetActive (true);
			GotBtned_e.gameObject.SetActive (true);
			// In the claimed state, the effect on the last claimed day (index got minus 1) is
			// switched off.
			effects [CryptoPrefs.GetInt ("cat1_signreward_got",0)-1].gameObject.SetActive (false);
		}

		// Only the language group matching GameRoot.IsChinese stays active, so only one of the two
		// claim buttons can be clicked.
		if (_GameRoot.IsChinese) {
			UI_Root.Find("SignReward/cn").gameObject.SetActive (true);
			UI_Root.Find("SignReward/en").gameObject.SetActive (false);
		}else{
			UI_Root.Find("SignReward/cn").gameObject.SetActive (false);
			UI_Root.Find("SignReward/en").gameObject.SetActive (true);
		}
	}

	void GotReward(){
		_GameRoot.GetSignBtn ();
	}
}

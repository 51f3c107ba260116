/*
 * Represents one toy slot. ShowToy binds a ToyInfo, shows its count from the CryptoPrefs key
 * "cat1_items_" plus ItemId and loads its icon from Resources at "Props/prop_" plus ItemId;
 * SyncToy refreshes only the count. SelectToy spends one toy once the tutorial gates pass, or
 * opens the toy shop when none are left. ShowToy must run first, because SyncToy and SelectToy
 * read the cur_toy and _GameData it sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToyItem : MonoBehaviour {
	
	public Image toy_icon;
	public Text toy_count;

	private GameObject _GameData;
	private ToyInfo cur_toy;


	public void ShowToy(ToyInfo toyinfo)
	{
		cur_toy = toyinfo;
		// A missing key is created with 0, so once a toy has been shown its count key always
		// exists.
		if (CryptoPrefs.HasKey("cat1_items_" + toyinfo.ItemId)) {
			toy_count.text = CryptoPrefs.GetInt ("cat1_items_" + toyinfo.ItemId, 0).ToString ();
		} else {
			toy_count.text = "0";
			CryptoPrefs.SetInt ("cat1_items_" + toyinfo.ItemId, 0);
		}
		toy_icon.sprite = Resources.Load<Sprite> ("Props/prop_" + toyinfo.ItemId);
		_GameData = GameObject.Find ("GameData");
	}
	public void SyncToy(){
		if (CryptoPrefs.HasKey ("cat1_items_" + cur_toy.ItemId)) {
			toy_count.text = CryptoPrefs.GetInt ("cat1_items_" + cur_toy.ItemId, 0).ToString ();
		} else {
			toy_count.text = "0";
			CryptoPrefs.SetInt ("cat1_items_" + cur_toy.ItemId, 0);
		}
	}
	public void SelectToy()
	{
		// Toys do nothing until the stored step reaches 20, and nothing happens while
		// CatStateAnima is nonzero.
		if (CryptoPrefs.GetInt ("cat1_newplay_step", 0) < 20) {
			return;
		}
//		玩道具
		if (_GameData.GetComponent<CatController> ().CatStateAnima != 0) {
			return;
		}

		if (CryptoPrefs.GetInt ("cat1_items_"+cur_toy.ItemId, 0) > 0) {
			if (_GameData.GetComponent<CatController> ().CatStateAnima == 0) {
				// Each current task is notified with IsFinish(5) before the cat plays with the
				// toy.
				for (int i=0; i < _GameData.GetComponent<GameRoot> ().cur_tasks.Count; i++) {
					_GameData.GetComponent<GameRoot> ().cur_tasks [i].GetComponent<TaskItem> ().IsFinish (5);
				}
				_GameData.GetComponent<CatController> ().testplaytoy (cur_toy.Id);
				// The count drops by one, for example from 3 to 2, and ShowToy then re-reads it so
				// the label matches.
				CryptoPrefs.SetInt ("cat1_items_" + cur_toy.ItemId, CryptoPrefs.GetInt ("cat1_items_" + cur_toy.ItemId, 0) - 1);
				ShowToy (cur_toy);
				GameObject.Find ("Canvas").transform.Find ("toolbar").GetComponent<toolbarmove> ().MoveDown ();
				_GameData.GetComponent<AudioController> ().PlayGameSound (70, 5, false);
			}
		} else {
			_GameData.GetComponent<GameRoot> ().GoToToyShop ();
			// isfromplayroom is set only after GoToToyShop has already run.
			_GameData.GetComponent<GameRoot> ().isfromplayroom = true;  
		}
	}
	void puttoy()
	{
	}
	void showtoyeffect()
	{
	}
	void closeeffect()
	{
	}
	void cattoplay()
	{
	}
}

/*
 * Drives a modal hint box under the "Canvas" root. Awake caches the canvas, the GameData object
 * and its GameRoot. CreateTextHint picks one of two language children on each of the four button
 * groups, and ShowTextHint shows the box with a message and at most one button group chosen by a
 * type code. The close handlers hide the canvas child "TextHint" and play sound 70; the buy
 * variants first reset the UI and the cat animation state and then open a shop. CreateTextHint
 * only touches the language children, so whether each group is visible stays under ShowTextHint's
 * control.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextHintScript : MonoBehaviour {

	public Text boxtext;
	public GameObject OKBtn;
	public GameObject BuyGold;
	public GameObject PlayVideo;
	public GameObject BuyStone;

	private Transform UIRoot;
	private GameObject _GameData;
	private GameRoot _gameroot;

	/// <summary>
	/// The lookups are by name, so "Canvas" and a "GameData" object carrying GameRoot must exist
	/// when this component wakes; otherwise every later call fails on a null reference.
	/// </summary>
	void Awake () 
	{
		UIRoot = GameObject.Find ("Canvas").transform;
		_GameData = GameObject.Find ("GameData");
		_gameroot = _GameData.GetComponent<GameRoot> ();
	}
	public void CreateTextHint(bool IsChinese)
	{
		// Each group holds a plain-named child and an "_e" child, and the flag activates one and
		// hides the other. For example, true shows "OKBtn" and hides "OKBtn_e" in both OKBtn and
		// PlayVideo.
		if (IsChinese)
		{
			OKBtn.transform.Find ("OKBtn").gameObject.SetActive (true);
			OKBtn.transform.Find ("OKBtn_e").gameObject.SetActive (false);
			PlayVideo.transform.Find ("OKBtn").gameObject.SetActive (true);
			PlayVideo.transform.Find ("OKBtn_e").gameObject.SetActive (false);
			BuyGold.transform.Find ("BuyGoldBtn").gameObject.SetActive (true);
			BuyGold.transform.Find ("BuyGoldBtn_e").gameObject.SetActive (false);
			BuyStone.transform.Find ("BuyStoneBtn").gameObject.SetActive (true);
			BuyStone.transform.Find ("BuyStoneBtn_e").gameObject.SetActive (false);
		}
		else
		{
			OKBtn.transform.Find ("OKBtn").gameObject.SetActive (false);
			OKBtn.transform.Find ("OKBtn_e").gameObject.SetActive (true);
			PlayVideo.transform.Find ("OKBtn").gameObject.SetActive (false);
			PlayVideo.transform.Find ("OKBtn_e").gameObject.SetActive (true);
			BuyGold.transform.Find ("BuyGoldBtn").gameObject.SetActive (false);
			BuyGold.transform.Find ("BuyGoldBtn_e").gameObject.SetActive (true);
			BuyStone.transform.Find ("BuyStoneBtn").gameObject.SetActive (false);
			BuyStone.transform.Find ("BuyStoneBtn_e").gameObject.SetActive (true);
		}
	}
	/// <summary>
	/// 显示提示框
	/// </summary>
	/// <param name="content">内容</param>
	public void ShowTextHint(int type, string content)
	{
		gameObject.SetActive (true);
		// The text is put back at y=24 on every call, so a previous type 3 call, which raises it,
		// does not leave it raised.
		boxtext.transform.localPosition = new Vector3 (0, 24, 0);
		boxtext.text = content;
		// All four groups are hidden first so that only the one matching type is visible; a type
		// outside 0–3 leaves the text showing with no button at all.
		OKBtn.gameObject.SetActive (false);
		BuyGold.gameObject.SetActive (false);
		PlayVideo.gameObject.SetActive (false);
		BuyStone.gameObject.SetActive (false);
		switch (type)
		{
		case 0:
			OKBtn.gameObject.SetActive (true);
			break;
		case 1:
			BuyGold.gameObject.SetActive (true);
			break;
		case 2:
			BuyStone.gameObject.SetActive (true);
			break;
		case 3:
			PlayVideo.gameObject.SetActive (true);
			// Only type 3 moves the text to y=76, and the next call resets it.
			boxtext.transform.localPosition = new Vector3 (0, 76, 0);
			break;
		default:
			break; 
		}
	}

	/// <summary>
	/// 关闭提示框
	/// </summary>
	public void CloseSavePhoto()
	{
		// This hides the canvas child named "TextHint", which is this object only when the
		// component sits on that child.
		UIRoot.Find ("TextHint").gameObject.SetActive (false);
		_GameData.GetComponent<AudioController> ().PlayGameSound (70, 5, false);
	}
	/// <summary>
	/// "购买金币"时关闭TextHint
	/// </summary>
	public void CloseHintToBuyGold()
	{
		// Magic rewards are cleared only while the canvas child "MagicCat" is itself active
		// (activeSelf ignores its parents), and this happens before the UI is switched.
		if (UIRoot.Find ("MagicCat").gameObject.activeSelf) {
			_gameroot.DelMagicRewards ();
		}
		// ManagerUI(0) and setting CatStateAnima to 0 run before GoToGoldShop, so the shop is
		// opened from a reset UI with a zero cat animation state.
		_gameroot.ManagerUI (0);
		_GameData.GetComponent<CatController> ().CatStateAnima = 0;
		_gameroot.GoToGoldShop ();
		UIRoot.Find ("TextHint").gameObject.SetActive (false);
		_GameData.GetComponent<AudioController> ().PlayGameSound (70, 5, false); 
	}
	/// <summary>
	/// "购买体力"时关闭TextHint
	/// </summary>
	public void CloseHintToBuyStone()
	{
		// This is the same sequence as the gold path but without the MagicCat check, and it ends
		// in the stone shop.
		_gameroot.ManagerUI (0);
		_GameData.GetComponent<CatController> ().CatStateAnima = 0;
		_gameroot.GoToStoneShop ();
		UIRoot.Find ("TextHint").gameObject.SetActive (false);
		_GameData.GetComponent<AudioController> ().PlayGameSound (70, 5, false);
	}
}

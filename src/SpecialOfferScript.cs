/*
 * Shows and dismisses a special-offer panel with Chinese and English variants, hiding the banner
 * ad while it is open. ShowSpecialOff must be called before CloseSpecialOff or SpecialBuy, because
 * it caches the Canvas, GameData and GameRoot those methods use.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class SpecialOfferScript : MonoBehaviour {


	public GameObject CN;
	public GameObject EN;
	private Transform UIRoot;
	private GameObject _GameData;
	private GameRoot _gameroot;

	public void ShowSpecialOff(bool isChinese){
		UIRoot = GameObject.Find ("Canvas").transform;
		_GameData = GameObject.Find ("GameData");
		_gameroot = _GameData.GetComponent<GameRoot> ();
		if (isChinese) {
			CN.gameObject.SetActive (true);
			EN.gameObject.SetActive (false);
		}else{
			CN.gameObject.SetActive (false);
			EN.gameObject.SetActive (true);
		}
		OpenSpecialOff ();
	}

	void OpenSpecialOff(){
		this.gameObject.SetActive (true);
		// IsBannerAD mirrors whether the banner is up, so the hide call happens only when it is
		// shown and the flag is updated with it.
		if( _gameroot.IsBannerAD )
		{
			GamePay.GetInstance().HideBannerAD();
			_gameroot.IsBannerAD = false;
		}

	}
		
	public void CloseSpecialOff(){
		UIRoot.Find("SpecialOffer").gameObject.SetActive (false);
		this.gameObject.SetActive (false);
		_GameData.GetComponent<AudioController> ().PlayGameSound (11, 5f, false);
		if ( !_gameroot.IsBannerAD )
		{
			GamePay.GetInstance().MyShowToast();
			_gameroot.IsBannerAD = true;
		}
		Invoke ("DesSpecialOff", 2f);
	}

	public void SpecialBuy(){
		GamePay.GetInstance().PayGoogle("com.fenrelin.virtualcat.free.item8"); 
		_GameData.GetComponent<AudioController> ().PlayGameSound (70, 5f, false);
	}

	void DesSpecialOff(){
		Destroy (this.gameObject);
	}
}

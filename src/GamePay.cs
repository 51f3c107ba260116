using UnityEngine;

/// <summary>
/// Ads and billing: each call goes to the Android activity's method of that name.
/// </summary>
public class GamePay
{
	private static GamePay instance;

	public static GamePay GetInstance()
	{
		if (instance == null) {
			instance = new GamePay();
		}
		return instance;
	}

	public void HideBannerAD()
	{
		CallActivity("hideBannerAD");
	}

	public void MyShowToast()
	{
		CallActivity("MyShowToast");
	}

	public void PayGoogle(string product)
	{
		CallActivity("PayGoogle", product);
	}

	void CallActivity(string method, params object[] args)
	{
		AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
		jo1.Call(method, args);
	}
}

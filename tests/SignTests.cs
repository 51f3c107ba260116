/*
 * Drives the daily sign-in panel, which a new game shows in English over the main UI. The
 * cat1_signreward_day keys hold the Res.SignRewardInfos row for each day. Claiming a day adds that
 * row's Number to gold when the item is 1, and to the item's stock otherwise. cat1_signreward_got
 * counts the days claimed, and writing an older cat1_signreward_date before Restart lets the panel
 * open again.
 */
using UnityEngine;
using Xunit;

public class SignTests : GameTest
{
	[Fact]
	public void FirstSignGrantsDayOneAndTheSameDayDoesNotOpenAgain()
	{
		Play.NewGame();
		Assert.True(Play.Shown("Canvas/SignReward"));
		Assert.True(Play.Shown("Canvas/MainUI"));
		Assert.True(Play.Shown("Canvas/SignReward/en/GotBtn_e"));
		Assert.False(Play.Shown("Canvas/SignReward/cn"));
		Assert.True(Play.Shown("Canvas/SignReward/Day1/sevenday"));
		SignRewardInfo day1 = Res.SignRewardInfos[Play.Pref("cat1_signreward_day1")];
		// Gold is stored under cat1_coin_golds and every other item under cat1_items_ plus its id,
		// so the key checked follows the day's item.
		string stock = day1.ItemId == 1 ? "cat1_coin_golds" : "cat1_items_" + day1.ItemId;
		int before = CryptoPrefs.GetInt(stock, 0);
		Assert.Equal("Props/prop_" + day1.ItemId, Play.Find("Canvas/SignReward/Day1").GetComponent<UnityEngine.UI.Image>().sprite.name);

		Play.Tap("Canvas/SignReward/en/GotBtn_e");
		Assert.Equal(before + day1.Number, CryptoPrefs.GetInt(stock, 0));
		Assert.Equal(1, Play.Pref("cat1_signreward_got"));
		Assert.True(Play.Shown("Canvas/SignReward/Day1/Got"));
		Assert.False(Play.Shown("Canvas/SignReward/Day2/Got"));
		Assert.True(Play.Shown("Canvas/SignReward/en/GotBtned_e"));
		Assert.False(Play.Shown("Canvas/SignReward/en/GotBtn_e"));

		// On the same saved date the panel stays closed and the claimed count stays at 1.
		Play.Restart();
		Assert.False(Play.Shown("Canvas/SignReward"));
		Assert.Equal(1, Play.Pref("cat1_signreward_got"));
	}

	[Fact]
	public void ACompleteWeekStartsAgainAtDayOne()
	{
		Play.NewGame();
		// Six days claimed plus an older date make day 7 the current day. Its reward row 2 adds
		// one item to the toy_0 slot.
		CryptoPrefs.SetInt("cat1_signreward_got", 6);
		CryptoPrefs.SetInt("cat1_signreward_date", 20000101);
		CryptoPrefs.SetInt("cat1_signreward_day7", 2);
		Play.Restart();
		Assert.True(Play.Shown("Canvas/SignReward/Day7/sevenday"));
		Play.Tap("Canvas/SignReward/en/GotBtn_e");
		Assert.Equal(7, Play.Pref("cat1_signreward_got"));
		Assert.Equal("1", Play.Find("Canvas/toolbar/toy_0/count").GetComponent<UnityEngine.UI.Text>().text);
		// With all seven days claimed, a later date resets the count to 0. The week then restarts
		// at Day1, with no Got marks left.
		CryptoPrefs.SetInt("cat1_signreward_date", 20000102);
		Play.Restart();
		Assert.Equal(0, Play.Pref("cat1_signreward_got"));
		Assert.True(Play.Shown("Canvas/SignReward/Day1/sevenday"));
		Assert.False(Play.Shown("Canvas/SignReward/Day7/Got"));
	}
}

/*
 * Checks the special offer shown on a new English game. Showing it hides the banner. Close turns
 * the banner back on, hides the panel and destroys it 100 frames later. Buy makes a single billing
 * call and writes no save.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class OfferTests : GameTest
{
	[Fact]
	public void OfferHidesTheBannerAndCloseBringsItBack()
	{
		GameRoot root = Play.NewGame();
		Assert.True(Play.Shown("Canvas/SpecialOffer/EN"));
		Assert.False(Play.Shown("Canvas/SpecialOffer/CN"));
		Assert.Equal("hideBannerAD()", Engine.ActivityCalls.Last());
		Assert.False(root.IsBannerAD);
		Play.Tap("Canvas/SpecialOffer/close");
		Assert.Equal("MyShowToast()", Engine.ActivityCalls.Last());
		Assert.True(root.IsBannerAD);
		Assert.False(Play.Shown("Canvas/SpecialOffer"));
		Assert.NotNull(Play.Find("Canvas").transform.Find("SpecialOffer"));
		Engine.Frames(100);
		Assert.Null(Play.Find("Canvas").transform.Find("SpecialOffer"));
	}

	[Fact]
	public void BuyAsksBillingAndGrantsNothing()
	{
		Play.NewGame();
		int calls = Engine.ActivityCalls.Count;
		// Each key is joined to its value, so any pref the purchase writes or changes shows up as
		// a difference.
		string[] saves = PlayerPrefs.Keys.Select(key => key + PlayerPrefs.GetString(key)).ToArray();
		Play.Tap("Canvas/SpecialOffer/buy");
		Engine.Frames(50);
		Assert.StartsWith("PayGoogle(com.", Assert.Single(Engine.ActivityCalls.Skip(calls)));
		Assert.Equal(saves, PlayerPrefs.Keys.Select(key => key + PlayerPrefs.GetString(key)).ToArray());
	}
}

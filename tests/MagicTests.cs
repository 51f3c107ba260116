/*
 * Tests the card-flip panel opened by the magic button on the main UI. OpenMagic starts a new
 * game, presets the free flip count and the gold, then taps the button. A flip spends a free flip
 * while any remain, and 100 gold when none do. The drawn prize waits in root.Got_Prop_Buffer until
 * GotBtn pays it out and closes the panel. When gold is short, a hint offers the gold page of the
 * shop instead.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MagicTests : GameTest
{
	static Transform Card(int i)
	{
		return Play.Find("Canvas/MagicCat/card" + i).transform;
	}

	static string Count(int i)
	{
		return Card(i).Find("OpenBg/Count").GetComponent<Text>().text;
	}

	/// <summary>
	/// The prefs are written after NewGame and before the tap, so the panel reads these values when
	/// it opens.
	/// </summary>
	static GameRoot OpenMagic(int flips, int golds)
	{
		GameRoot root = Play.NewGame();
		CryptoPrefs.SetInt("cat1_magic_count", flips);
		CryptoPrefs.SetInt("cat1_coin_golds", golds);
		Play.Tap("Canvas/MainUI/magic");
		return root;
	}

	[Fact]
	public void AFreeFlipGrantsThePickedCardsPrize()
	{
		GameRoot root = OpenMagic(2, 0);
		// The three cards start 540 apart around the centre, at x -540, 0 and 540.
		Assert.Equal(new[] { -540f, 0f, 540f }, Enumerable.Range(0, 3).Select(i => Card(i).localPosition.x));
		Assert.Equal("Free flips: 2", Play.Find("Canvas/MagicCat/CountText").GetComponent<Text>().text);
		Assert.True(Play.Shown("Canvas/MagicCat/card0/OpenBg"));
		Assert.False(Play.Shown("Canvas/MagicCat/card0/IconTT"));
		// With free flips left the IconTT price mark is hidden. The OpenBg face of card0 is still
		// up at first and is hidden after 100 frames.
		Engine.Frames(100);
		Assert.False(Play.Shown("Canvas/MagicCat/card0/OpenBg"));

		// Slots 0, 1, 2 hold rewards 0, 1, 2 (50 gold, 3 food, 1 mouse), and the flip draws slot 0.
		for (int i = 0; i < 3; i++) {
			CryptoPrefs.SetInt("cat1_magic_reward" + i, i);
			CryptoPrefs.SetInt("cat1_magic_reward" + i + "_count", Res.RewardInfos[i].Count);
		}
		// Searches seeds from 1 upward for the first one whose first Range(0, 3) draw is 0, then
		// reseeds with it, so the flip that follows draws slot 0.
		int seed = 0;
		do {
			Random.InitState(++seed);
		} while (Random.Range(0, 3) != 0);
		Random.InitState(seed);
		Play.Tap("Canvas/MagicCat/card2");
		// The flip costs a free flip: the count drops from 2 to 1 and gold stays at 0.
		Assert.Equal(1, Play.Pref("cat1_magic_count"));
		Assert.Equal(0, Play.Pref("cat1_coin_golds"));
		Engine.Frames(200);
		Assert.True(Play.Shown("Canvas/MagicCat/GotBtn"));
		Assert.False(Play.Shown("Canvas/MagicCat/close"));
		// After 200 frames the tapped card2 has moved to the centre at x 0 and card1 has taken its
		// old place at 540, while card0 stays at -540.
		Assert.Equal(0f, Card(2).localPosition.x);
		Assert.Equal(540f, Card(1).localPosition.x);
		Assert.Equal(-540f, Card(0).localPosition.x);
		// One prize is pending. card2, the picked card, shows slot 0. The other two cards show the
		// remaining slots in order: card0 shows X3 from slot 1 and card1 shows X1 from slot 2.
		Assert.Equal("1&50", Assert.Single(root.Got_Prop_Buffer));
		Assert.Equal(new[] { "X3", "X1", "X50" }, Enumerable.Range(0, 3).Select(Count));

		// GotBtn pays the 50 gold into cat1_coin_golds, empties the buffer, hides the panel and
		// destroys its cards.
		Play.Tap("Canvas/MagicCat/GotBtn");
		Assert.Equal(50, Play.Pref("cat1_coin_golds"));
		Assert.False(Play.Shown("Canvas/MagicCat"));
		Assert.Null(Play.Find("Canvas").transform.Find("MagicCat/card2"));
		Assert.Empty(root.Got_Prop_Buffer);
		Engine.Frames(55);
		// A prize(Clone) object is placed on the Canvas. It sits at (-846, -268, 0) 55 frames
		// after the tap and is destroyed 10 frames later.
		Assert.Equal(new Vector3(-846, -268, 0), Play.Find("Canvas/prize(Clone)").transform.localPosition);
		Engine.Frames(10);
		Assert.Null(Play.Find("Canvas").transform.Find("prize(Clone)"));
	}

	[Fact]
	public void WithNoFreeFlipACardCostsAHundredGold()
	{
		// With no free flips and 150 gold, card1 shows the IconTT price mark. The tap takes 100
		// gold, leaving 50 in both the pref and the main UI text, and no hint appears.
		OpenMagic(0, 150);
		Assert.True(Play.Shown("Canvas/MagicCat/card1/IconTT"));
		Play.Tap("Canvas/MagicCat/card1");
		Assert.Equal(50, Play.Pref("cat1_coin_golds"));
		Assert.Equal("50", Play.Find("Canvas/MainUI/gold/Text").GetComponent<Text>().text);
		Assert.False(Play.Shown("Canvas/TextHint"));
	}

	[Fact]
	public void WithTooLittleGoldTheHintOffersToBuyGold()
	{
		// The single free flip goes on card0. The second tap, on card1, needs 100 gold but only 50
		// is there, so gold is left unchanged and the hint shows the buy-gold button without an OK
		// button.
		GameRoot root = OpenMagic(1, 50);
		Play.Tap("Canvas/MagicCat/card0");
		Engine.Frames(200);
		Assert.Single(root.Got_Prop_Buffer);
		Play.Tap("Canvas/MagicCat/card1");
		Assert.Equal(50, Play.Pref("cat1_coin_golds"));
		Assert.True(Play.Shown("Canvas/TextHint/BuyGold/BuyGoldBtn_e"));
		Assert.False(Play.Shown("Canvas/TextHint/OKBtn"));

		// Buying from the hint clears the pending prize, closes the hint and the panel, destroys
		// the cards and opens the Shop on the gold page only.
		Play.Tap("Canvas/TextHint/BuyGold/BuyGoldBtn_e");
		Assert.Empty(root.Got_Prop_Buffer);
		Assert.False(Play.Shown("Canvas/TextHint"));
		Assert.False(Play.Shown("Canvas/MagicCat"));
		Assert.Null(Play.Find("Canvas").transform.Find("MagicCat/card0"));
		Assert.True(Play.Shown("Canvas/Shop/gold"));
		Assert.False(Play.Shown("Canvas/Shop/toy"));

		// GoldLess followed by ShowTextHint(0, ...) brings up the OK form of the hint, and its OK
		// button closes the hint.
		root.GoldLess();
		Play.Find("Canvas/TextHint").GetComponent<TextHintScript>().ShowTextHint(0, "OK");
		Play.Tap("Canvas/TextHint/OKBtn/OKBtn_e");
		Assert.False(Play.Shown("Canvas/TextHint"));
	}
}

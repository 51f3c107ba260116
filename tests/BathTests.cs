using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BathTests : GameTest
{
	const string Bath = "MainGame/AllGameObject/bath_room/weishengjian/";

	static GameRoot ToBathtub()
	{
		GameRoot root = Play.NewGame();
		Play.Tap("Canvas/MainUI/task");
		Play.Tap("Canvas/Task/Content/task3/go_e");
		return root;
	}

	/// <summary>
	/// Counts the children of the given cat part whose own active flag is set, whatever their
	/// parents' state; each child counts as one bubble.
	/// </summary>
	static int Shown(string part)
	{
		int count = 0;
		foreach (Transform bubble in Play.Find(Bath + "cat/" + part).transform) {
			count += bubble.gameObject.activeSelf ? 1 : 0;
		}
		return count;
	}

	/// <summary>
	/// Each pass sends one OnTriggerEnter with the sponge's collider straight to the part, without
	/// moving anything, so the number of touches is exact.
	/// </summary>
	static void Sponge(string part, int times)
	{
		for (int i = 0; i < times; i++) {
			Play.Find(Bath + "cat/" + part).SendMessage("OnTriggerEnter", Play.Find(Bath + "zaojin").GetComponent<Collider>());
		}
	}

	[Fact]
	public void SpongeAddsBubblesAndWaterTakesThemOff()
	{
		GameRoot root = ToBathtub();
		Assert.Equal(3, root.roomid);
		Assert.True(Play.Shown("Canvas/batheroom"));
		Assert.True(Play.Shown(Bath + "linyu"));
		// After one touch on the body and one on the head, the body is expected to show 2 bubbles,
		// PaoPaoCount to be 4 and PaoPaoHead 2.
		Sponge("paomo_body", 1);
		Sponge("paomop_", 1);
		Assert.Equal(2, Shown("paomo_body"));
		Assert.Equal(4, root.PaoPaoCount);
		Assert.Equal(2, root.PaoPaoHead);
		Assert.Equal(24, root.Cat_Bathe_Value);
		Assert.True(Play.Shown(Bath + "yupen/paopao"));
		Assert.Equal("4头部泡泡：2", Play.Find("Canvas/batheroom/Text").GetComponent<Text>().text);

		Play.Find(Bath + "cat/paomop_").SendMessage("OnParticleCollision", Play.Find(Bath + "huasa/huasa/Particle System"));
		Assert.Equal(1, Shown("paomop_"));
		Assert.Equal(3, root.PaoPaoCount);
		Assert.Equal(1, root.PaoPaoHead);
		Assert.Equal(25, root.Cat_Bathe_Value);
		Assert.False(Play.Shown(Bath + "yupen/paopao"));

		// Sixty frames of the fixed 0.02 s give 1.2 s of game time between steps.
		Engine.Frames(60);
		GameObject.Find("GameData").GetComponent<CatController>().ClearAllPaoPao();
		Engine.Frames(60);
		Assert.Equal(0, Shown("paomop_"));
		Assert.Equal(2, Shown("paomo_body"));
		Assert.Equal(0, root.PaoPaoHead);

		Sponge("paomop_", 1);
		GameObject.Find("GameData").GetComponent<CatController>().ClearAllPaoPao();
		Engine.Frames(60);
		Assert.Equal(0, Shown("paomop_"));
		Assert.Equal(0, root.PaoPaoHead);
	}

	[Fact]
	public void AWashPastFiftyBubblesCountsOncePerBathtub()
	{
		GameRoot root = ToBathtub();
		// These 37 touches are expected to leave PaoPaoCount at 60 and to raise the stored count
		// by one only, though the total passes fifty more than once.
		Sponge("paomo_body", 25);
		Sponge("paomop_", 12);
		Assert.Equal(60, root.PaoPaoCount);
		Assert.Equal(1, Play.Pref("cat1_task_type3_count"));
		// A second trip to the bathtub is expected to count again: one rinse and one more touch
		// take the stored count to 2.
		root.GoToBathtub();
		Play.Find(Bath + "cat/paomo_body").SendMessage("OnParticleCollision", Play.Find(Bath + "huasa/huasa/Particle System"));
		Sponge("paomo_body", 1);
		Assert.Equal(2, Play.Pref("cat1_task_type3_count"));
		Assert.Equal(1, Play.Pref("cat1_task_finish3_count"));
	}

	[Fact]
	public void ShowerHeadAndSpongeFollowTheMouseWithinRange()
	{
		ToBathtub();
		AudioSource sound = GameObject.Find("GameData").GetComponent<AudioController>().sound;
		Transform shower = Play.Find(Bath + "linyu").transform;
		Vector3 rest = shower.position;
		// The mouse is placed on the shower head's screen point and pressed for one frame before
		// it moves, so the press starts on the head.
		Input.mousePosition = Camera.main.WorldToScreenPoint(rest);
		Input.SetMouseButton(true);
		Engine.Frame();
		// A move of (500, 80) pixels is 5 and 0.8 units, but the head is expected at (0.8, 0.763),
		// held at the edge of its range.
		Input.mousePosition += new Vector3(500, 80, 0);
		Engine.Frame();
		Assert.Equal(new Vector3(0.8f, 0.763f, shower.position.z), shower.position);
		Assert.True(Play.Shown(Bath + "huasa/huasa"));
		Assert.True(sound.isPlaying && sound.loop);
		// A move of 1000 pixels left is 10 units, and x is expected to stop at the other limit,
		// 0.35.
		Input.mousePosition -= new Vector3(1000, 0, 0);
		Engine.Frame();
		Assert.Equal(0.35f, shower.position.x, 4);
		Input.SetMouseButton(false);
		Engine.Frame();
		// Releasing the button is expected to send the head back to rest and to turn the water and
		// its sound off.
		Assert.Equal(rest, shower.position);
		Assert.False(Play.Shown(Bath + "huasa/huasa"));
		Assert.False(sound.isPlaying);

		Transform sponge = Play.Find(Bath + "zaojin").transform;
		rest = sponge.position;
		Input.mousePosition = Camera.main.WorldToScreenPoint(rest);
		Input.SetMouseButton(true);
		Engine.Frame();
		Input.mousePosition += new Vector3(100, 50, 0);
		Engine.Frame();
		// At 100 pixels a unit, (100, 50) pixels is (1, 0.5), and the sponge is expected to follow
		// the mouse exactly.
		Assert.Equal(rest.x + 1, sponge.position.x, 4);
		Assert.Equal(rest.y + 0.5f, sponge.position.y, 4);
		Input.SetMouseButton(false);
		Engine.Frame();
		Assert.Equal(rest, sponge.position);
	}
}

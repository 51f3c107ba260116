/*
 * Covers the toy toolbar, the swing game and UGUIDrag on a running Game scene. A toy tap spends
 * stock and counts a task only while CatStateAnima is 0, and with no stock it opens the toy shop
 * instead. The swing test sends the cat's animation events by hand and reads the camera height
 * after each one. The drag test checks that UGUIDrag keeps the pointer's offset from the object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ToyTests : GameTest
{
	[Fact]
	public void ChoosingAToyPlaysItOnceWhileTheCatIsIdle()
	{
		Play.NewGame();
		// Two of item 5 are saved before Restart, so the toolbar's toy_0 slot shows 2.
		CryptoPrefs.SetInt("cat1_items_5", 2);
		Play.Restart();
		CatController cat = GameObject.Find("GameData").GetComponent<CatController>();
		Assert.Equal("2", Play.Find("Canvas/toolbar/toy_0/count").GetComponent<Text>().text);
		// The tap spends one toy, counts task type 5 once, and sets CatStateAnima to 1 with the
		// cat in the toy1 state.
		Play.Tap("Canvas/toolbar/toy_0");
		Assert.Equal(1, Play.Pref("cat1_items_5"));
		Assert.Equal("1", Play.Find("Canvas/toolbar/toy_0/count").GetComponent<Text>().text);
		Assert.Equal(1, Play.Pref("cat1_task_type5_count"));
		Assert.Equal(1, cat.CatStateAnima);
		Assert.Equal("toy1", Play.Find("MainGame/AllGameObject/living_room/cat").GetComponent<Animator>().CurrentState);

		// While CatStateAnima is 1, a second tap spends nothing and counts nothing. After 200
		// frames the state is back to 0 and the toolbar sits at y -740.
		Play.Tap("Canvas/toolbar/toy_0");
		Assert.Equal(1, Play.Pref("cat1_items_5"));
		Assert.Equal(1, Play.Pref("cat1_task_type5_count"));
		Engine.Frames(200);
		Assert.Equal(0, cat.CatStateAnima);
		Assert.Equal(-740f, Play.Find("Canvas/toolbar").transform.localPosition.y);
	}

	[Fact]
	public void NoStockOpensTheToyShop()
	{
		GameRoot root = Play.NewGame();
		// A new game has no stock for toy_1, so the tap opens the toy page of the Shop, sets
		// isfromplayroom and leaves CatStateAnima at 0.
		Play.Tap("Canvas/toolbar/toy_1");
		Assert.True(Play.Shown("Canvas/Shop/toy"));
		Assert.False(Play.Shown("Canvas/Shop/gold"));
		Assert.True(root.isfromplayroom);
		Assert.Equal(0, GameObject.Find("GameData").GetComponent<CatController>().CatStateAnima);
	}
}

public class SwingTests : GameTest
{
	[Fact]
	public void SwingEventsMoveTheCameraAndCountTheGame()
	{
		Play.NewGame();
		Play.Tap("Canvas/MainUI/task");
		// Starting task2 opens Games, and the swing button puts the cat into the swing state.
		Play.Tap("Canvas/Task/Content/task2/go_e");
		Play.Tap("Canvas/Games/swing");
		GameObject cat = Play.Find("MainGame/AllGameObject/living_room/cat");
		Assert.Equal("swing", cat.GetComponent<Animator>().CurrentState);
		// Each event gets one frame before its check. EndSwing raises the camera to y 4.63 and
		// DownCamera brings it back to 4. EndToIdle returns the cat to idle, shows MainUI, clears
		// special_state and counts task type 2 once.
		cat.SendMessage("EndSwing");
		Engine.Frame();
		Assert.Equal(4.63f, Camera.main.transform.position.y, 4);
		cat.SendMessage("DownCamera");
		Engine.Frame();
		Assert.Equal(4f, Camera.main.transform.position.y, 4);
		cat.SendMessage("EndToIdle");
		Assert.Equal("idle", cat.GetComponent<Animator>().CurrentState);
		Assert.True(Play.Shown("Canvas/MainUI"));
		Assert.Equal(0, GameObject.Find("GameData").GetComponent<AnimationController>().special_state);
		Assert.Equal(1, Play.Pref("cat1_task_type2_count"));
	}

	[Fact]
	public void UIDragKeepsTheGrabOffset()
	{
		Play.NewGame();
		GameObject photo = Play.Find("Canvas/MainUI/photo");
		UGUIDrag drag = photo.GetComponent<UGUIDrag>();
		Vector3 start = photo.transform.position;
		// The grab is 10 left of and 20 below the object. OnDrag keeps that offset, so a pointer
		// at x+90 puts the object at x+100. The collider is off during the drag; OnEndDrag turns
		// it back on and also follows the final pointer, which lands the object 50 higher.
		drag.OnBeginDrag(new PointerEventData { position = new Vector2(start.x - 10, start.y - 20) });
		Assert.False(photo.GetComponent<Collider>().enabled);
		drag.OnDrag(new PointerEventData { position = new Vector2(start.x + 90, start.y - 20) });
		Assert.Equal(start + new Vector3(100, 0, 0), photo.transform.position);
		drag.OnEndDrag(new PointerEventData { position = new Vector2(start.x + 90, start.y + 30) });
		Assert.Equal(start + new Vector3(100, 50, 0), photo.transform.position);
		Assert.True(photo.GetComponent<Collider>().enabled);
	}
}

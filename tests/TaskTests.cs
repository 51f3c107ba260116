/*
 * Tests the task list under Canvas/Task/Content, whose child order Order reads. A task's go button
 * sends the cat to the room or game that task needs, but is refused when cat1_state_shit is 10.
 * Progress lives in cat1_task_type keys. A full task lights the point on the main task button and
 * moves to the top of the list. Claiming pays gold once and moves the task to the bottom. A
 * different saved task date resets the progress on the next load.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TaskTests : GameTest
{
	static string[] Order()
	{
		return Play.Find("Canvas/Task/Content").transform.Cast<Transform>().Select(task => task.name).ToArray();
	}

	[Fact]
	public void GoTakesTheCatWhereTheTaskIsDone()
	{
		GameRoot root = Play.NewGame();
		// A new game lists task1 through task6 in order, and task1 is named Feed.
		Assert.Equal(new[] { "task1", "task2", "task3", "task4", "task5", "task6" }, Order());
		Assert.Equal("Feed", Play.Find("Canvas/Task/Content/task1/name").GetComponent<UnityEngine.UI.Text>().text);
		Play.Tap("Canvas/MainUI/task");
		// Going to task1 moves to room 1, takes task 1, shows the state1 selector and closes the
		// list. task2 then goes to room 0 and opens Games with music playing.
		Play.Tap("Canvas/Task/Content/task1/go_e");
		Assert.Equal(1, root.roomid);
		Assert.Equal(1, root.TakedTaskId);
		Assert.True(Play.Shown("Canvas/MainUI/select/state1"));
		Assert.False(Play.Shown("Canvas/Task"));

		Play.Tap("Canvas/MainUI/task");
		Play.Tap("Canvas/Task/Content/task2/go_e");
		Assert.Equal(0, root.roomid);
		Assert.True(Play.Shown("Canvas/Games"));
		Assert.True(GameObject.Find("GameData").GetComponent<AudioController>().music.isPlaying);
	}

	[Fact]
	public void GamesAndToysAreRefusedWhileTheCatIsLow()
	{
		GameRoot root = Play.NewGame();
		AnimationController anim = GameObject.Find("GameData").GetComponent<AnimationController>();
		// With cat1_state_shit at 10 the cat plays nottoeat and special_state becomes 1. No task
		// is taken and the Games panel stays closed.
		CryptoPrefs.SetInt("cat1_state_shit", 10);
		Play.Tap("Canvas/MainUI/task");
		Play.Tap("Canvas/Task/Content/task2/go_e");
		Assert.Equal("nottoeat", anim.cat.CurrentState);
		Assert.Equal(1, anim.special_state);
		Assert.False(Play.Shown("Canvas/Games"));
		Assert.Equal(0, root.TakedTaskId);
		// The list is still open after the refusal, since Tap needs task5's button shown. The room
		// is still 0 after 60 frames, and special_state is back to 0 after 150 more.
		Play.Tap("Canvas/Task/Content/task5/go_e");
		Engine.Frames(60);
		Assert.Equal(0, root.roomid);
		Engine.Frames(150);
		Assert.Equal(0, anim.special_state);
	}

	[Fact]
	public void AFullTaskIsClaimedOnceAndSortedLast()
	{
		GameRoot root = Play.NewGame();
		Assert.False(Play.Shown("Canvas/MainUI/task/point"));
		// SwingReturn counts one swing, so task2 reads 1/1 and finish2 becomes 1. task2 moves to
		// the top and the task point appears.
		root.SwingReturn();
		Engine.Frame();
		Assert.Equal(1, Play.Pref("cat1_task_finish2_count"));
		Assert.True(Play.Shown("Canvas/MainUI/task/point"));
		Assert.Equal("task2", Order()[0]);
		Assert.Equal("1/1", Play.Find("Canvas/Task/Content/task2/count").GetComponent<UnityEngine.UI.Text>().text);

		Play.Tap("Canvas/MainUI/task");
		// Claiming pays 30 gold, sets finish2 to 2 and moves task2 to the bottom with its finish
		// mark. A second GetTaskReward and another swing change neither the gold nor type2's count
		// of 1.
		Play.Tap("Canvas/Task/Content/task2/got_e");
		Assert.Equal(30, Play.Pref("cat1_coin_golds"));
		Assert.Equal(2, Play.Pref("cat1_task_finish2_count"));
		Assert.Equal("task2", Order().Last());
		Assert.False(Play.Shown("Canvas/MainUI/task/point"));
		Assert.True(Play.Shown("Canvas/Task/Content/task2/finish"));
		Play.Find("Canvas/Task/Content/task2").GetComponent<TaskItem>().GetTaskReward();
		root.SwingReturn();
		Assert.Equal(30, Play.Pref("cat1_coin_golds"));
		Assert.Equal(1, Play.Pref("cat1_task_type2_count"));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TheRewardCoinFliesIntoTheCounter(bool click)
	{
		GameRoot root = Play.NewGame();
		CryptoPrefs.SetInt("cat1_coin_golds", 5);
		// GotItFinish spawns a jinbi coin that rises above y 1 within 10 frames. Whether or not it
		// is clicked, it is destroyed within 600 frames, the counter shows the 5 set above and
		// plays scaleturn.
		root.GotItFinish();
		Engine.Frames(10);
		GameObject coin = GameObject.Find("jinbi");
		Assert.True(coin.transform.position.y > 1);
		if (click) {
			// The mouse goes to the coin's screen point and is held down for a single frame, which
			// shows the gold effect.
			Input.mousePosition = Camera.main.WorldToScreenPoint(coin.transform.position);
			Input.SetMouseButton(true);
			Engine.Frame();
			Input.SetMouseButton(false);
			Assert.True(Play.Shown("Canvas/MainUI/gold/effect"));
		}
		for (int i = 0; i < 600 && GameObject.Find("jinbi") != null; i++) {
			Engine.Frame();
		}
		Assert.Null(GameObject.Find("jinbi"));
		Assert.Equal("5", Play.Find("Canvas/MainUI/gold/Text").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("scaleturn", Play.Find("Canvas/MainUI/gold/Image").GetComponent<Animator>().CurrentState);
	}

	[Fact]
	public void TasksResetOnANewDayOnly()
	{
		GameRoot root = Play.NewGame();
		root.SwingReturn();
		Play.Restart();
		Assert.Equal(1, Play.Pref("cat1_task_type2_count"));
		Assert.Equal("task2", Order()[0]);
		// A different cat1_task_date makes the next load reset the tasks. type2 and finish2 are
		// cleared, reward1_No goes from 0 to 30, and task2 is back to 0/1.
		CryptoPrefs.SetInt("cat1_task_date", 20000101);
		CryptoPrefs.SetInt("cat1_task_reward1_No", 0);
		Play.Restart();
		Assert.Equal(0, Play.Pref("cat1_task_type2_count"));
		Assert.Equal(0, Play.Pref("cat1_task_finish2_count"));
		Assert.Equal(30, Play.Pref("cat1_task_reward1_No"));
		Assert.Equal("0/1", Play.Find("Canvas/Task/Content/task2/count").GetComponent<UnityEngine.UI.Text>().text);
	}
}

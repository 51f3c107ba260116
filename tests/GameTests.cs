/*
 * Drives the game through Play.NewGame and checks that a fresh Game scene fills every Res config
 * table, shows the saved coin and money values, and has the guide step saved. Other tests call
 * GameRoot methods directly and list which children of a panel, room or shop root are active, so
 * each switch must leave exactly one of them shown. The sound test writes the setting keys into
 * CryptoPrefs just before each play call, and its asserts rely on AudioController reading them
 * when that call runs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : GameTest
{
	[Fact]
	public void ConfigReachesEveryTable()
	{
		// Each assert reads one row from a different Res table, so an empty or wrongly keyed table
		// fails here first. Play clears the tables before each load, so these values come from
		// this load.
		Play.NewGame();
		Assert.Equal("gold", Res.ItemInfos[1].Name);
		Assert.Equal(10, Res.StateInfos[1].Sleep);
		Assert.Equal(300, Res.PropertyInfos[2].Exp);
		Assert.Equal(2, Res.TaskInfos[5].Count);
		Assert.Equal(6, Res.ToyInfos[2].ItemId);
		Assert.Equal(2, Res.SignRewardInfos[1].ItemId);
		Assert.Equal(200, Res.RewardInfos[3].Count);
	}

	[Fact]
	public void GameSceneShowsTheSavedCoinsAndMarksTheGuideDone()
	{
		GameRoot root = Play.NewGame();
		Assert.False(root.IsChinese);
		Assert.True(CryptoPrefs.HasKey("cat1_newplay_step"));
		// A new game already has the guide step key, at 21. Play.Pref reads with a default of -1,
		// so a missing key would show as -1 rather than 0.
		Assert.Equal(21, Play.Pref("cat1_newplay_step"));
		CryptoPrefs.SetInt("cat1_coin_golds", 250);
		// Restart reloads the Game scene on the current saves, so the gold text shows the 250
		// written above while money keeps the starting 10 written when the cat was bought.
		Play.Restart();
		Assert.Equal("250", Play.Find("Canvas/MainUI/gold/Text").GetComponent<Text>().text);
		Assert.Equal("10", Play.Find("Canvas/MainUI/money/Text").GetComponent<Text>().text);
	}

	[Fact]
	public void ManagerUILeavesOnePanelShown()
	{
		GameRoot root = Play.NewGame();
		Play.Tap("Canvas/MainUI/task");
		// Only the non-null, active entries of root.UIs are listed, so the task button must leave
		// Task as the single panel shown.
		Assert.Equal(new[] { "Task" }, root.UIs.Where(ui => ui != null && ui.activeSelf).Select(ui => ui.name));
		// ManagerUI(12) hides Task and shows Games, so the argument selects the one panel that
		// stays open.
		root.ManagerUI(12);
		Assert.Equal(new[] { "Games" }, root.UIs.Where(ui => ui != null && ui.activeSelf).Select(ui => ui.name));
	}

	[Fact]
	public void RoomsShowOneAtATime()
	{
		GameRoot root = Play.NewGame();
		Transform all = Play.Find("MainGame/AllGameObject").transform;
		// A new game starts with living_room as the only active room under AllGameObject.
		Assert.Equal(new[] { "living_room" }, all.Cast<Transform>().Where(room => room.gameObject.activeSelf).Select(room => room.name));
		root.GoToSleepRoom();
		Assert.Equal(4, root.roomid);
		Assert.Equal(new[] { "sleep_room" }, all.Cast<Transform>().Where(room => room.gameObject.activeSelf).Select(room => room.name));
		// The switch is delayed: roomid is still 4 right after the call and only reads 2, with
		// play_room shown, after 30 frames.
		root.WaitGoToPlayRoom();
		Assert.Equal(4, root.roomid);
		Engine.Frames(30);
		Assert.Equal(2, root.roomid);
		Assert.True(Play.Shown("MainGame/AllGameObject/play_room"));
		root.ShowSelectState(3);
		Assert.Equal(new[] { "state3" }, Play.Find("Canvas/MainUI/select").transform.Cast<Transform>().Where(state => state.gameObject.activeSelf).Select(state => state.name));
		root.GoToGoldShop();
		Assert.Equal(new[] { "gold" }, Play.Find("Canvas/Shop").transform.Cast<Transform>().Where(page => page.gameObject.activeSelf).Select(page => page.name));
		Assert.True(Play.Shown("Canvas/Shop"));
	}

	[Fact]
	public void SoundsStaySilentWhileTheSettingIsOff()
	{
		Play.NewGame();
		AudioController audio = GameObject.Find("GameData").GetComponent<AudioController>();
		CryptoPrefs.SetInt("cat1_setting_sound", 1);
		CryptoPrefs.SetInt("cat1_setting_music", 1);
		// With both setting keys at 1, none of the three sources starts: not the game sound, not
		// the looped sound, and not the music.
		audio.PlayGameSound(70, 5f, false);
		audio.PlaySound(0, true);
		audio.PlayMusic(1, 1);
		Assert.False(audio.gamesound.isPlaying || audio.sound.isPlaying || audio.music.isPlaying);
		// Setting the sound key to 0 lets PlaySound start a looping sound, while music stays off
		// because its own key is still 1.
		CryptoPrefs.SetInt("cat1_setting_sound", 0);
		audio.PlaySound(0, true);
		Assert.True(audio.sound.isPlaying);
		Assert.True(audio.sound.loop);
		Assert.False(audio.music.isPlaying);
		audio.SoundStop();
		Assert.False(audio.sound.isPlaying);
	}
}

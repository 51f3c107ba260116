using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every test fails on a script exception, which the engine, like Unity, logs and carries on past.
public abstract class GameTest : System.IDisposable
{
	public void Dispose()
	{
		Assert.Empty(Engine.Errors);
	}
}

// Runs the game as the example host does: the three scenes of Scenes.cs on the stand-in engine.
static class Play
{
	static bool registered;

	public static void Load(string scene, SystemLanguage language = SystemLanguage.English, NetworkReachability network = NetworkReachability.ReachableViaLocalAreaNetwork)
	{
		Engine.Reset();
		ClearRes();
		Application.systemLanguage = language;
		Application.internetReachability = network;
		if (!registered) {
			Scenes.Register();
			registered = true;
		}
		SceneManager.LoadScene(scene);
		Engine.Frame();
	}

	// A new player picks the first cat and the loading screen runs into the Game scene.
	public static GameRoot NewGame()
	{
		Load("Loading");
		Tap("Canvas/Start/start");
		Tap("Canvas/Select/Buy_e");
		for (int i = 0; i < 300 && SceneManager.GetActiveScene().name != "Game"; i++) {
			Engine.Frame();
		}
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		return GameObject.Find("GameData").GetComponent<GameRoot>();
	}

	// The Game scene again, on the saves that are there now (Res is read anew).
	public static GameRoot Restart()
	{
		ClearRes();
		SceneManager.LoadScene("Game");
		Engine.Frames(2);
		return GameObject.Find("GameData").GetComponent<GameRoot>();
	}

	// TextController adds the config to Res on each Game scene, as it would on a second load.
	static void ClearRes()
	{
		foreach (var table in new System.Collections.IDictionary[] { Res.ItemInfos, Res.StateInfos, Res.PropertyInfos, Res.SignRewardInfos, Res.RewardInfos, Res.TaskInfos, Res.ToyInfos }) {
			table.Clear();
		}
	}

	public static GameObject Find(string path)
	{
		string[] parts = path.Split('/', 2);
		GameObject root = GameObject.Find(parts[0]);
		return parts.Length == 1 ? root : root.transform.Find(parts[1]).gameObject;
	}

	public static bool Shown(string path)
	{
		return Find(path).activeInHierarchy;
	}

	public static void Tap(string path)
	{
		Assert.True(Engine.Click(Find(path)), path + " is not shown");
		Engine.Frame();
	}

	public static int Pref(string key)
	{
		return CryptoPrefs.GetInt(key, -1);
	}
}

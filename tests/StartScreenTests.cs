/*
 * Tests the Loading scene's start screen, cat selection and progress bar, checking both the UI and
 * the Engine.ActivityCalls log of calls made to the activity. Play.Load resets the engine and sets
 * the language and network given, so each test starts with no saves. The start button branches on
 * the player_cat1 key. A new player gets the Select page, where Buy writes the starting save; a
 * returning player goes straight to the loading bar. In both cases StartLoading follows, and then
 * Game once the bar reaches 100%.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartScreenTests : GameTest
{
	[Fact]
	public void LoadingSceneWakesItsScriptsAndCallsTheAds()
	{
		Play.Load("Loading");
		Assert.True(Play.Shown("Canvas/Start"));
		Assert.False(Play.Shown("Canvas/Select"));
		Assert.False(Play.Shown("Canvas/Loading"));
		// The scaler matches on height. The start background's height is 980 scaled by 1920/1080,
		// which is about 1742.22.
		Assert.Equal(1, Play.Find("Canvas").GetComponent<CanvasScaler>().matchWidthOrHeight);
		Assert.Equal(980f * 1920 / 1080, Play.Find("Canvas/Start/Bg").GetComponent<RectTransform>().sizeDelta.y, 2);
		// Waking the scene makes these three calls in this order and saves Game_AD as 0.
		Assert.Equal(new[] { "showOptAD(1760, 1760, 160, 160)", "showBannerAD()", "HasMore()" }, Engine.ActivityCalls);
		Assert.Equal(0, Play.Pref("Game_AD"));

		// The more button, the offer button and the Escape key each add exactly one call after the
		// first three.
		Play.Tap("Canvas/Start/more");
		Play.Tap("Canvas/Start/offer");
		Input.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal(new[] { "More()", "showOffer()", "onBackPressed()" }, Engine.ActivityCalls.Skip(3));

		// A ShowOrCloseMore message with "false" hides the more icon and saves MoreIconAD as 0.
		GameObject.Find("GameMusic").SendMessage("ShowOrCloseMore", "false");
		Assert.False(Play.Shown("Canvas/Start/more"));
		Assert.Equal(0, Play.Pref("MoreIconAD"));
	}

	[Fact]
	public void OfflineHidesTheMoreGamesIcon()
	{
		// With no network the HasMore call is never made and the more icon stays hidden.
		Play.Load("Loading", SystemLanguage.English, NetworkReachability.NotReachable);
		Assert.False(Play.Shown("Canvas/Start/more"));
		Assert.DoesNotContain("HasMore()", Engine.ActivityCalls);
	}

	[Theory]
	[InlineData(SystemLanguage.ChineseSimplified, 0, "Buy", "Logo_c", "LoadWord/loading_word_c")]
	[InlineData(SystemLanguage.English, 1, "Buy_e", "Logo_e", "LoadWord/loading_word")]
	public void LanguagePicksItsPieces(SystemLanguage language, int saved, string buy, string logo, string word)
	{
		// Chinese saves GameLanguage as 0 and English as 1, and exactly one Buy button, one logo
		// and the matching loading word sprite follow that choice. Buy is checked with activeSelf
		// because the Select page is still hidden; the logos are checked with Shown.
		Play.Load("Loading", language);
		Assert.Equal(saved, Play.Pref("GameLanguage"));
		Assert.Equal(new[] { buy }, new[] { "Buy", "Buy_e" }.Where(name => Play.Find("Canvas/Select/" + name).activeSelf));
		Assert.Equal(new[] { logo }, new[] { "Logo_c", "Logo_e" }.Where(name => Play.Shown("Canvas/Start/" + name)));
		Assert.Equal(word, Play.Find("Canvas/Loading/LoadWord").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void MusicButtonTurnsTheMusicOverAndSavesIt()
	{
		Play.Load("Loading");
		AudioSource music = GameObject.Find("GameMusic").GetComponent<AudioSource>();
		// Turning the music off disables the GameMusic AudioSource, swaps Music for Musicc and
		// saves 1. Reloading the scene keeps it off, and Musicc turns it back on and saves 0.
		Play.Tap("Canvas/Start/Music");
		Assert.False(music.enabled);
		Assert.True(Play.Shown("Canvas/Start/Musicc"));
		Assert.False(Play.Shown("Canvas/Start/Music"));
		Assert.Equal(1, Play.Pref("cat1_setting_music"));
		SceneManager.LoadScene("Loading");
		Engine.Frame();
		music = GameObject.Find("GameMusic").GetComponent<AudioSource>();
		Assert.False(music.enabled);
		Assert.True(Play.Shown("Canvas/Start/Musicc"));
		Play.Tap("Canvas/Start/Musicc");
		Assert.True(music.enabled);
		Assert.True(Play.Shown("Canvas/Start/Music"));
		Assert.Equal(0, Play.Pref("cat1_setting_music"));
	}

	[Fact]
	public void NewPlayerPicksACatAndBuyWritesTheStartingSave()
	{
		Play.Load("Loading");
		Play.Tap("Canvas/Start/start");
		Assert.True(Play.Shown("Canvas/Select"));
		Assert.Contains("hideBannerAD()", Engine.ActivityCalls);
		loading load = GameObject.Find("GameMusic").GetComponent<loading>();

		// Tapping cat_1 selects id 1. A 400 drag to the left moves the choice to cat 2 and centres
		// it at x 0, while the 250 drag back to the right keeps id 2.
		Play.Tap("Canvas/Select/Scroll View/cat_1");
		Assert.Equal(1, load.cat_id);
		Engine.Drag(Play.Find("Canvas/Select/Scroll View/cat_1"), new Vector2(-400, 0));
		Assert.Equal(2, load.cat_id);
		Assert.Equal(0f, Play.Find("Canvas/Select/Scroll View/cat_2").transform.localPosition.x);
		Engine.Drag(Play.Find("Canvas/Select/Scroll View/cat_2"), new Vector2(250, 0));
		Assert.Equal(2, load.cat_id);

		// Buy saves the chosen cat id and the starting values, such as 10 money, 2 free flips and
		// 20 for bathe, and then switches to StartLoading.
		Play.Tap("Canvas/Select/Buy_e");
		Assert.Equal(2, Play.Pref("player_cat1_catid"));
		Assert.Equal(10, Play.Pref("cat1_coin_money"));
		Assert.Equal(2, Play.Pref("cat1_magic_count"));
		Assert.Equal(20, Play.Pref("cat1_state_bathe"));
		Assert.True(CryptoPrefs.HasKey("player_cat1"));
		Assert.Equal("StartLoading", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void ReturningPlayerGoesStraightToLoading()
	{
		Play.Load("Loading");
		// With player_cat1 saved, the start click shows the loading page and writes no starting
		// save. The click runs without a frame, and the scene changes only on the next frame.
		CryptoPrefs.SetString("player_cat1", "cat1");
		Assert.True(Engine.Click(Play.Find("Canvas/Start/start")));
		Assert.True(Play.Shown("Canvas/Loading"));
		Assert.False(Play.Shown("Canvas/Select"));
		Assert.False(CryptoPrefs.HasKey("cat1_magic_count"));
		Engine.Frame();
		Assert.Equal("StartLoading", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void LoadingBarFillsToTheFullAndTheGameSceneFollows()
	{
		Play.Load("Loading");
		Play.Tap("Canvas/Start/start");
		Play.Tap("Canvas/Select/Buy_e");
		Text percent = Play.Find("Canvas/Text").GetComponent<Text>();
		Assert.Equal("LoadWord/loading_word", Play.Find("Canvas/LoadWord").GetComponent<Image>().sprite.name);
		// Frames run until the percent text reads 100%, up to 200 of them. The fill is then 1, and
		// three more frames reach Game with GameMusic and GameData both present.
		for (int i = 0; i < 200 && percent.text != "100%"; i++) {
			Engine.Frame();
		}
		Assert.Equal("100%", percent.text);
		Assert.Equal(1f, Play.Find("Canvas/fillment").GetComponent<Image>().fillAmount, 3);
		Engine.Frames(3);
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		Assert.NotNull(GameObject.Find("GameMusic"));
		Assert.NotNull(GameObject.Find("GameData"));
	}
}

public class CryptoPrefsTests : GameTest
{
	[Fact]
	public void ValuesAreStoredEncryptedAndReadBack()
	{
		// Engine.Reset alone, with no scene loaded, leaves no keys, so the default of 7 comes back
		// and HasKey is false.
		Engine.Reset();
		Assert.Equal(7, CryptoPrefs.GetInt("cat1_coin_golds", 7));
		Assert.False(CryptoPrefs.HasKey("cat1_coin_golds"));
		CryptoPrefs.SetInt("cat1_coin_golds", 120);
		Assert.True(CryptoPrefs.HasKey("cat1_coin_golds"));
		Assert.Equal(120, CryptoPrefs.GetInt("cat1_coin_golds", 0));
		// One pair is stored. Its PlayerPrefs key differs from the name given, and its value is
		// stored encrypted; DecryptDES turns it back into "120".
		string key = Assert.Single(PlayerPrefs.Keys);
		Assert.NotEqual("cat1_coin_golds", key);
		Assert.NotEqual("120", PlayerPrefs.GetString(key));
		Assert.Equal("120", StringEncryption.DecryptDES(PlayerPrefs.GetString(key)));
	}
}

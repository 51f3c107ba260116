// The host's part: builds the game's three scenes as Unity's editor and inspector would, from the
// paths that the scripts look up; attaches the scripts, fills their public fields and wires each
// button's OnClick to the script method that it is for. Prefabs are built inactive.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// These names are the ones LoadScene must use; Program loads "Loading", and the StartLoading
	/// scene goes on to "Game".
	/// </summary>
	public static void Register()
	{
		SceneManager.Register("Loading", BuildLoading);
		SceneManager.Register("StartLoading", BuildStartLoading);
		SceneManager.Register("Game", BuildGame);
	}

	/// <summary>
	/// SetParent with false keeps the local placement; the active flag is applied after parenting.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.SetParent(parent.transform, false);
		}
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, GameObject parent) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	static Text Txt(string name, GameObject parent, string text = "")
	{
		Text label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}

	/// <summary>
	/// Each button gets an Image, and a listener only when one is given; the rest get their
	/// listeners in script Start methods, as GameRoot does for task, magic and the offer's buttons.
	/// </summary>
	static GameObject Btn(string name, GameObject parent, UnityAction click = null)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<Image>();
		Button button = go.AddComponent<Button>();
		if (click != null) {
			button.onClick.AddListener(click);
		}
		return go;
	}

	/// <summary>
	/// Each scene builds its own root named "Canvas", centred on the screen; scripts reach it with
	/// GameObject.Find("Canvas"), and Program.Show treats everything under it as UI.
	/// </summary>
	static GameObject Canvas()
	{
		GameObject canvas = Obj("Canvas", null);
		canvas.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		canvas.AddComponent<CanvasScaler>();
		canvas.AddComponent<maincamerafit>();
		return canvas;
	}

	static void BuildLoading()
	{
		// A separate root, so that EnhanceScrollView can reach the loading script with
		// GameObject.Find("GameMusic").
		GameObject music = Obj("GameMusic", null);
		music.AddComponent<AudioSource>();
		loading load = music.AddComponent<loading>();

		GameObject canvas = Canvas();
		LoadAudioController clicks = canvas.AddComponent<LoadAudioController>();
		// One AudioSource serves all three of the controller's sources.
		clicks.gamesound = clicks.music = clicks.sound = canvas.AddComponent<AudioSource>();
		GameObject start = Obj("Start", canvas);
		Add<Image>("Bg", start);
		// Both music buttons call the same SetMusic.
		Btn("Music", start, load.SetMusic);
		Btn("Musicc", start, load.SetMusic);
		Add<Image>("Logo_c", start);
		Add<Image>("Logo_e", start);
		GameObject more = Btn("more", start, load.MoreGame);
		Txt("cn", more, "更多游戏");
		Txt("en", more, "More Games");
		Btn("start", start, load.start_game);
		Btn("offer", start, load.ShowOffer);

		GameObject loadingPanel = Obj("Loading", canvas);
		Add<Image>("BG", loadingPanel);
		Add<Image>("fillment", loadingPanel);
		Add<Image>("LoadWord", loadingPanel);
		Txt("Text", loadingPanel);

		GameObject select = Obj("Select", canvas);
		Add<Image>("Bg", select);
		Btn("Buy", select);
		Btn("Buy_e", select);
		GameObject scroll = Obj("Scroll View", select);
		scroll.AddComponent<EnhanceScrollView>();
		string[] names = { "橘子", "雪球", "煤球" };
		string[] names_e = { "Ginger", "Snowball", "Coal" };
		// Three cards, cat_0 to cat_2, each labelled in both languages; EnhanceScrollView collects
		// them in child order, so cat_i sits at carousel index i, which becomes cat_id.
		for (int i = 0; i < 3; i++) {
			GameObject cat = Btn("cat_" + i, scroll);
			cat.AddComponent<UDragEnhanceView>();
			Txt("name", cat, names[i]);
			Txt("name_e", cat, names_e[i]);
		}
	}

	static void BuildStartLoading()
	{
		GameObject canvas = Canvas();
		StartLoading startLoading = canvas.AddComponent<StartLoading>();
		// StartLoading moves on to the Game scene by this name.
		startLoading.nextSceneName = "Game";
		startLoading.LoadingImage = Add<Image>("fillment", canvas);
		startLoading.LoadingText = Txt("Text", canvas);
		startLoading.loadingword = Add<Image>("LoadWord", canvas);
	}

	static void BuildGame()
	{
		// Program.Show works out world objects' screen positions from this camera.
		Obj("Main Camera", null).AddComponent<Camera>().transform.position = new Vector3(0, 4, -22.5f);

		// GameRoot looks up AudioController and AnimationController with GetComponent, so every
		// controller must sit on this one GameData object.
		GameObject data = Obj("GameData", null);
		GameRoot root = data.AddComponent<GameRoot>();
		AudioController audio = data.AddComponent<AudioController>();
		audio.gamesound = data.AddComponent<AudioSource>();
		audio.music = data.AddComponent<AudioSource>();
		audio.sound = data.AddComponent<AudioSource>();
		AnimationController anim = data.AddComponent<AnimationController>();
		data.AddComponent<CatController>();
		// Config.xml is read from the program's folder while the scene is built; if it is missing,
		// building throws.
		data.AddComponent<TextController>().ConfigAsset = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Config.xml")));

		GameObject canvas = Canvas();
		GameObject main = Obj("MainUI", canvas);
		GameObject gold = Obj("gold", main);
		Add<Image>("Image", gold).gameObject.AddComponent<Animator>();
		Obj("effect", gold, false);
		Txt("Text", gold);
		Txt("Text", Obj("money", main));
		// The red dots start hidden; SyncTaskPoint and SyncMagicPoint in GameRoot show them.
		Obj("point", Btn("task", main), false);
		Obj("point", Btn("magic", main), false);
		GameObject select = Obj("select", main);
		for (int i = 0; i < 5; i++) {
			// Only state0 starts active, until ShowSelectState picks another.
			Obj("state" + i, select, i == 0).AddComponent<Image>();
		}
		GameObject photo = Add<Image>("photo", main).gameObject;
		photo.transform.localPosition = new Vector3(700, 300, 0);
		photo.AddComponent<UGUIDrag>();
		photo.AddComponent<Collider>();

		GameObject task = Obj("Task", canvas);
		Obj("Content", task);

		// Seven day cells, Day1 to Day7, each with the same three children, followed by separate
		// claim buttons for each language.
		GameObject sign = Obj("SignReward", canvas);
		sign.AddComponent<SignReward>();
		for (int d = 1; d <= 7; d++) {
			GameObject day = Add<Image>("Day" + d, sign).gameObject;
			Obj("Got", day);
			Obj("sevenday", day);
			Txt("Text", day);
		}
		GameObject cn = Obj("cn", sign);
		Btn("GotBtn", cn);
		Txt("GotBtned", cn, "已领取");
		GameObject en = Obj("en", sign);
		Btn("GotBtn_e", en);
		Txt("GotBtned_e", en, "Got");

		// GameRoot.Awake finds shade, close and GotBtn here by path, and OpenMagic later places
		// the three cards under this panel.
		GameObject magic = Obj("MagicCat", canvas);
		Txt("CountText", magic);
		Obj("OpenEffect", magic, false);
		Obj("shade", magic, false);
		Btn("close", magic);
		Btn("GotBtn", magic);

		// ShowShop activates only the child named after the page.
		GameObject shop = Obj("Shop", canvas);
		Obj("gold", shop);
		Obj("stone", shop);
		Obj("toy", shop);

		GameObject games = Obj("Games", canvas);
		// The swing button plays the cat's swing animation, and the controller sets special_state
		// to 1.
		Btn("swing", games, () => anim.play("swing"));

		// Hidden at first; each choice has a Chinese and an English button with the same handler.
		GameObject hint = Obj("TextHint", canvas, false);
		TextHintScript hintScript = hint.AddComponent<TextHintScript>();
		hintScript.boxtext = Txt("Text", hint);
		hintScript.OKBtn = Obj("OKBtn", hint);
		Btn("OKBtn", hintScript.OKBtn, hintScript.CloseSavePhoto);
		Btn("OKBtn_e", hintScript.OKBtn, hintScript.CloseSavePhoto);
		hintScript.BuyGold = Obj("BuyGold", hint);
		Btn("BuyGoldBtn", hintScript.BuyGold, hintScript.CloseHintToBuyGold);
		Btn("BuyGoldBtn_e", hintScript.BuyGold, hintScript.CloseHintToBuyGold);
		hintScript.BuyStone = Obj("BuyStone", hint);
		Btn("BuyStoneBtn", hintScript.BuyStone, hintScript.CloseHintToBuyStone);
		Btn("BuyStoneBtn_e", hintScript.BuyStone, hintScript.CloseHintToBuyStone);
		hintScript.PlayVideo = Obj("PlayVideo", hint);
		Btn("OKBtn", hintScript.PlayVideo);
		Btn("OKBtn_e", hintScript.PlayVideo);

		// Hidden at first; GameRoot.Start adds the close and buy listeners.
		GameObject offer = Obj("SpecialOffer", canvas, false);
		SpecialOfferScript offerScript = offer.AddComponent<SpecialOfferScript>();
		offerScript.CN = Txt("CN", offer, "超值礼包").gameObject;
		offerScript.EN = Txt("EN", offer, "Special Offer").gameObject;
		Btn("close", offer);
		Btn("buy", offer);

		// Hidden until GameRoot.GoToBathtub shows it.
		Txt("Text", Obj("batheroom", canvas, false));

		GameObject toolbar = Obj("toolbar", canvas);
		toolbar.transform.localPosition = new Vector3(0, -440, 0);
		toolbar.AddComponent<toolbarmove>();
		// GameRoot reaches these as toolbar/toy_ plus an index, once for each entry of
		// Res.ToyInfos.
		for (int i = 0; i < 3; i++) {
			GameObject toy = Obj("toy_" + i, toolbar);
			ToyItem item = toy.AddComponent<ToyItem>();
			toy.AddComponent<Button>().onClick.AddListener(item.SelectToy);
			item.toy_icon = Add<Image>("icon", toy);
			item.toy_count = Txt("count", toy);
		}

		// AllGameObject holds the five rooms named in GameRoot.rooms; all start active, and
		// GoToLivingRoom at Start hides the other four.
		GameObject all = Obj("AllGameObject", Obj("MainGame", null));
		GameObject living = Obj("living_room", all);
		Obj("end", living).transform.localPosition = new Vector3(-8, 8.5f, 0);
		GameObject cat = Obj("cat", living);
		cat.transform.localPosition = new Vector3(0, 1, 0);
		// GameRoot.GotItFinish raises coins from this Animator's position.
		anim.cat = cat.AddComponent<Animator>();
		cat.AddComponent<SwingCamera>();
		GameObject ball = Obj("ball", living);
		ball.transform.localPosition = new Vector3(3, 0.5f, 0);
		ball.AddComponent<move>();
		Obj("eat_room", all);
		Obj("box", Obj("play_room", all)).AddComponent<boxRotate>()._RotationSpeed = 2;
		// GameRoot.GoToBathtub activates bath_room/weishengjian/linyu by this path.
		GameObject bath = Obj("weishengjian", Obj("bath_room", all));
		GameObject paopao = Obj("paopao", Obj("yupen", bath), false);
		Obj("Particle System", Obj("huasa", Obj("huasa", bath), false));
		GameObject linyu = Obj("linyu", bath);
		linyu.transform.localPosition = new Vector3(0.6f, 0.763f, 0);
		linyu.AddComponent<Collider>().radius = 0.3f;
		movelinyu shower = linyu.AddComponent<movelinyu>();
		// A separate marker placed at the shower's starting local position, (0.6, 0.763, 0); the
		// sponge gets one the same way at (-3, 1, 0).
		shower.fixedposition = Obj("linyupoint", bath).transform;
		shower.fixedposition.localPosition = linyu.transform.localPosition;
		GameObject zaojin = Obj("zaojin", bath);
		zaojin.transform.localPosition = new Vector3(-3, 1, 0);
		zaojin.AddComponent<Collider>();
		move3d sponge = zaojin.AddComponent<move3d>();
		sponge.fixedposition = Obj("zaojinpoint", bath).transform;
		sponge.fixedposition.localPosition = zaojin.transform.localPosition;
		// The sponge gets the bubble object, which starts inactive under yupen.
		sponge.paopao = paopao;
		GameObject foam = Obj("cat", bath);
		// 40 bubbles under paomo_body and 20 under paomop_; CatController.ClearAllPaoPao finds
		// both bathepaomo parts under bath_room, inactive ones included.
		Foam("paomo_body", foam, 40);
		Foam("paomop_", foam, 20);
		Obj("sleep_room", all);

		// Thirteen slots, with only 0 to 4 and 12 filled; ManagerUI skips the empty ones.
		root.UIs = new GameObject[13];
		root.UIs[0] = main;
		root.UIs[1] = task;
		root.UIs[2] = sign;
		root.UIs[3] = magic;
		root.UIs[4] = shop;
		root.UIs[12] = games;
		root.TaskPrefab = TaskPrefab();
		root.MagicPrefab = MagicPrefab();
		// The coin prefab is an inactive root named "gold", so Program.Find tries it only after
		// the active roots.
		GameObject coin = Obj("gold", null, false);
		coin.AddComponent<Collider>();
		coin.AddComponent<gotgold>().effecttuowei = Obj("tuowei", coin, false);
		root.GoldPrefab = coin;
		root.PrizePrefab = Obj("prize", null, false);
		root.PrizePrefab.AddComponent<Image>();
		root.PrizePrefab.AddComponent<flytocar>();
	}

	static void Foam(string name, GameObject parent, int bubbles)
	{
		// Children are named paomo0 upward, one per bubble.
		GameObject part = Obj(name, parent);
		part.AddComponent<bathepaomo>();
		for (int i = 0; i < bubbles; i++) {
			Obj("paomo" + i, part);
		}
	}

	/// <summary>
	/// An inactive template; GameRoot.StartTasks instantiates one copy per task under Task/Content.
	/// </summary>
	static GameObject TaskPrefab()
	{
		GameObject task = Obj("TaskItem", null, false);
		TaskItem item = task.AddComponent<TaskItem>();
		item.task_icon = Add<Image>("icon", task);
		item.task_name = Txt("name", task);
		item.task_count = Txt("count", task);
		item.fillcount = Add<Image>("bar", task);
		// The task item keeps the go buttons' Images, not the Button components.
		item.task_btn = Btn("go", task).GetComponent<Image>();
		item.task_btn_e = Btn("go_e", task).GetComponent<Image>();
		item.task_reward_icon = Add<Image>("reward", task);
		item.task_reward_count = Txt("rewardcount", task);
		item.finish_icon = Add<Image>("finish", task);
		item.taskgot_btn = Btn("got", task).GetComponent<Image>();
		item.taskgot_btn_e = Btn("got_e", task).GetComponent<Image>();
		return task;
	}

	static GameObject MagicPrefab()
	{
		// An inactive template; GameRoot.OpenMagic instantiates three copies under MagicCat.
		GameObject card = Obj("MagicCard", null, false);
		card.AddComponent<Image>();
		card.AddComponent<Button>();
		magicreward reward = card.AddComponent<magicreward>();
		reward.Anima = card.AddComponent<Animator>();
		reward.Icon = Add<Image>("Icon", card);
		reward.OpenBg = Obj("OpenBg", card);
		reward.ItemIcon = Add<Image>("ItemIcon", reward.OpenBg);
		reward.Reward_Count = Txt("Count", reward.OpenBg);
		reward.Effect = Obj("Effect", card, false);
		// The IconTT label starts with the text "100" and holds TT and TT_e as children.
		reward.IconTT = Txt("IconTT", card, "100").gameObject;
		Obj("TT", reward.IconTT);
		Obj("TT_e", reward.IconTT);
		return card;
	}
}

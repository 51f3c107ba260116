/*
 * Runs the Game scene from the GameData object. Awake caches the Canvas and MainGame/AllGameObject
 * roots and the magic panel's buttons, and Start, which depends on them, builds the tasks,
 * toolbar, sign-in and offer and adds the button listeners. Coins, items, cat stats, task counts,
 * sign-in and card draws live in CryptoPrefs and are read afresh on each use, so scripts that use
 * the same keys share them. ManagerUI shows one panel of UIs, and GoToRoom shows one room. Timed
 * steps use Invoke, and Update acts only when FinishTaskShow is set to 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main scene's controller on GameData: panels, rooms, coins, daily tasks, the seven-day
/// sign-in, magic cards, shops and the bath and swing rewards.
/// </summary>
public class GameRoot : MonoBehaviour
{
	//0 MainUI, 1 Task, 2 SignReward, 3 MagicCat, 4 Shop, 12 Games
	public GameObject[] UIs;
	public GameObject TaskPrefab;
	public GameObject MagicPrefab;
	public GameObject GoldPrefab;
	public GameObject PrizePrefab;

	public bool IsChinese;
	public bool IsBannerAD;
	public int roomid;
	public int TakedTaskId;
	/// <summary>
	/// A flag: when it is set to 1, the next Update clears it and refreshes the task dot.
	/// </summary>
	public int FinishTaskShow;
	public bool isfromplayroom;
	public int PaoPaoCount;
	public int PaoPaoHead;
	public List<GameObject> cur_tasks = new List<GameObject>();
	public List<string> Got_Prop_Buffer = new List<string>();
	public GameObject magic_shade;
	public GameObject magic_close;
	public GameObject got_magic_btn;

	private Transform UIRoot;
	private Transform AllGameObject;
	private SignReward _SignReward;
	private List<magicreward> magic_cards = new List<magicreward>();
	private bool IsBatheRewarded;
	/// <summary>
	/// Room ids 0 to 4 given to GoToRoom index this array.
	/// </summary>
	private string[] rooms = { "living_room", "eat_room", "play_room", "bath_room", "sleep_room" };

	/// <summary>
	/// Each stat reads and writes the saves on every access; nothing is cached.
	/// </summary>
	public int Cat_Eat_Value {
		get { return CryptoPrefs.GetInt("cat1_state_eat", 0); }
		set { CryptoPrefs.SetInt("cat1_state_eat", value); }
	}
	public int Cat_Bathe_Value {
		get { return CryptoPrefs.GetInt("cat1_state_bathe", 0); }
		set { CryptoPrefs.SetInt("cat1_state_bathe", value); }
	}
	public int Cat_Shit_Value {
		get { return CryptoPrefs.GetInt("cat1_state_shit", 0); }
		set { CryptoPrefs.SetInt("cat1_state_shit", value); }
	}
	public int Cat_Sleep_Value {
		get { return CryptoPrefs.GetInt("cat1_state_sleep", 0); }
		set { CryptoPrefs.SetInt("cat1_state_sleep", value); }
	}

	void Awake()
	{
		UIRoot = GameObject.Find("Canvas").transform;
		AllGameObject = GameObject.Find("MainGame").transform.Find("AllGameObject");
		magic_shade = UIRoot.Find("MagicCat/shade").gameObject;
		magic_close = UIRoot.Find("MagicCat/close").gameObject;
		got_magic_btn = UIRoot.Find("MagicCat/GotBtn").gameObject;
		// A value of 0, or no saved value, means Chinese for GameLanguage and banner ads on for
		// Game_AD.
		IsChinese = CryptoPrefs.GetInt("GameLanguage", 0) == 0;
		IsBannerAD = CryptoPrefs.GetInt("Game_AD", 0) == 0;
	}

	void Start()
	{
		SyncCoins();
		//新手引导不在这些脚本中，直接标记完成
		CryptoPrefs.SetInt("cat1_newplay_step", 21);
		StartTasks();
		int t = 0;
		// toy_t shows the t-th value in Res.ToyInfos' enumeration order.
		foreach (ToyInfo toy in Res.ToyInfos.Values) {
			UIRoot.Find("toolbar/toy_" + t++).GetComponent<ToyItem>().ShowToy(toy);
		}
		SyncMagicPoint();
		// MainUI is shown first, so that when StartSign opens SignReward on a new day, MainUI
		// stays active beneath it.
		ManagerUI(0);
		GoToLivingRoom();
		StartSign();
		SpecialOfferScript offer = UIRoot.Find("SpecialOffer").GetComponent<SpecialOfferScript>();
		offer.ShowSpecialOff(IsChinese);

		// Listeners are added here, not by the scene builder, because they use this object's
		// state.
		UIRoot.Find("MainUI/task").GetComponent<Button>().onClick.AddListener(() => {
			ManagerUI(1);
			GetComponent<AudioController>().PlayGameSound(70, 5f, false);
		});
		UIRoot.Find("MainUI/magic").GetComponent<Button>().onClick.AddListener(OpenMagic);
		magic_close.GetComponent<Button>().onClick.AddListener(() => {
			DelMagicRewards();
			ManagerUI(0);
		});
		got_magic_btn.GetComponent<Button>().onClick.AddListener(GotMagicReward);
		offer.transform.Find("close").GetComponent<Button>().onClick.AddListener(offer.CloseSpecialOff);
		offer.transform.Find("buy").GetComponent<Button>().onClick.AddListener(offer.SpecialBuy);
	}

	void Update()
	{
		if (FinishTaskShow == 1) {
			FinishTaskShow = 0;
			SyncTaskPoint();
		}
	}

	int Today()
	{
		DateTime now = DateTime.Now;
		// Packs the local date as year*10000 + month*100 + day; the date fields are compared only
		// for equality, so resets happen on a change of calendar day, not after a set time.
		return now.Year * 10000 + now.Month * 100 + now.Day;
	}

	//显示一个界面，隐藏其他界面
	public void ManagerUI(int id)
	{
		// Empty slots are skipped, and an id with no slot hides every panel.
		for (int i = 0; i < UIs.Length; i++) {
			if (UIs[i] != null) {
				UIs[i].SetActive(i == id);
			}
		}
	}

	void GoToRoom(int id)
	{
		roomid = id;
		for (int i = 0; i < rooms.Length; i++) {
			AllGameObject.Find(rooms[i]).gameObject.SetActive(i == id);
		}
	}

	public void GoToLivingRoom()
	{
		GoToRoom(0);
	}

	public void GoToEatingRoom()
	{
		GoToRoom(1);
	}

	public void WaitGoToPlayRoom()
	{
		// Invoke finds GoToPlayRoom by name, so renaming that method stops the delayed call.
		Invoke("GoToPlayRoom", 0.5f);
	}

	void GoToPlayRoom()
	{
		GoToRoom(2);
		UIRoot.Find("toolbar").GetComponent<toolbarmove>().MoveUp();
	}

	public void GoToWcRoom()
	{
		GoToRoom(3);
	}

	public void GoToSleepRoom()
	{
		GoToRoom(4);
	}

	//打开浴缸：显示洗澡界面和花洒，本次洗澡可以再次得到奖励
	public void GoToBathtub()
	{
		UIRoot.Find("batheroom").gameObject.SetActive(true);
		AllGameObject.Find("bath_room/weishengjian/linyu").gameObject.SetActive(true);
		IsBatheRewarded = false;
	}

	public void ShowSelectState(int n)
	{
		for (int i = 0; i < 5; i++) {
			UIRoot.Find("MainUI/select/state" + i).gameObject.SetActive(i == n);
		}
	}

	public void SyncCoins()
	{
		UIRoot.Find("MainUI/gold/Text").GetComponent<Text>().text = CryptoPrefs.GetInt("cat1_coin_golds", 0).ToString();
		UIRoot.Find("MainUI/money/Text").GetComponent<Text>().text = CryptoPrefs.GetInt("cat1_coin_money", 0).ToString();
	}

	//金币加到金币数，其他物品加到库存，工具栏的玩具数随之刷新
	void AddItem(int itemid, int count)
	{
		// Item 1 is gold; any other id has its own key, so AddItem(4, 2) adds 2 to cat1_items_4.
		// Each toolbar toy is then refreshed.
		string key = itemid == 1 ? "cat1_coin_golds" : "cat1_items_" + itemid;
		CryptoPrefs.SetInt(key, CryptoPrefs.GetInt(key, 0) + count);
		for (int t = 0; t < Res.ToyInfos.Count; t++) {
			UIRoot.Find("toolbar/toy_" + t).GetComponent<ToyItem>().SyncToy();
		}
	}

	//每日任务：新的一天重置任务，然后每个任务生成一项
	void StartTasks()
	{
		// On a new day each task's counts go to 0 and the reward keys are numbered 0, 1, … in
		// Res.TaskInfos order; the task items themselves are rebuilt on every Start.
		if (CryptoPrefs.GetInt("cat1_task_date", 0) != Today()) {
			CryptoPrefs.SetInt("cat1_task_date", Today());
			int r = 0;
			foreach (TaskInfo info in Res.TaskInfos.Values) {
				CryptoPrefs.SetInt("cat1_task_type" + info.Type + "_count", 0);
				CryptoPrefs.SetInt("cat1_task_finish" + info.Type + "_count", 0);
				CryptoPrefs.SetInt("cat1_task_reward" + r++ + "_No", info.Reward);
			}
		}
		Transform content = UIRoot.Find("Task/Content");
		int n = 0;
		foreach (TaskInfo info in Res.TaskInfos.Values) {
			GameObject task = Instantiate(TaskPrefab, content);
			task.name = "task" + info.Type;
			task.GetComponent<TaskItem>().ShowTasks(info, n++);
			cur_tasks.Add(task);
		}
		TaskSorts();
		SyncTaskPoint();
	}

	int TaskOrder(GameObject task)
	{
		int finish = CryptoPrefs.GetInt("cat1_task_finish" + task.GetComponent<TaskItem>().task_type + "_count", 0);
		// A finish count of 1 ranks 0 (first), 0 ranks 1, and any other value ranks 2 (last).
		return finish == 1 ? 0 : finish == 0 ? 1 : 2;
	}

	//可领取的在前，已领取的在后
	public void TaskSorts()
	{
		// Ties keep their current sibling order; writing the indices back then reorders the panel.
		List<GameObject> sorted = cur_tasks.OrderBy(TaskOrder).ThenBy(task => task.transform.GetSiblingIndex()).ToList();
		for (int i = 0; i < sorted.Count; i++) {
			sorted[i].transform.SetSiblingIndex(i);
		}
	}

	public void SyncTaskPoint()
	{
		// The dot shows when any task has a finish count of 1.
		UIRoot.Find("MainUI/task/point").gameObject.SetActive(cur_tasks.Any(task => TaskOrder(task) == 0));
	}

	void CountTask(int type)
	{
		foreach (GameObject task in cur_tasks) {
			// Every task item receives the type and acts only on its own.
			task.GetComponent<TaskItem>().IsFinish(type);
		}
	}

	//从猫身上升起金币
	public void GotItFinish()
	{
		Vector3 catposition = GetComponent<AnimationController>().cat.transform.position;
		GameObject gold = Instantiate(GoldPrefab);
		gold.name = "jinbi";
		// The coin travels from the cat's position to 2 units above it.
		gold.GetComponent<gotgold>().ShowGold(catposition, catposition + new Vector3(0, 2, 0));
	}

	//七天签到：新的一天打开签到界面，满七天重新开始一周
	void StartSign()
	{
		_SignReward = UIRoot.Find("SignReward").GetComponent<SignReward>();
		_SignReward.StartSignReward();
		// GetSignBtn writes today's date, so only one claim per day opens the panel; later Starts
		// on the same day only set it up.
		if (CryptoPrefs.GetInt("cat1_signreward_date", 0) == Today()) {
			return;
		}
		// An unsaved count defaults to 7, so the first run starts a new week; each day gets a
		// random index from 0 to Count - 1, since int Range excludes its maximum.
		if (CryptoPrefs.GetInt("cat1_signreward_got", 7) >= 7) {
			CryptoPrefs.SetInt("cat1_signreward_got", 0);
			for (int d = 1; d <= 7; d++) {
				CryptoPrefs.SetInt("cat1_signreward_day" + d, UnityEngine.Random.Range(0, Res.SignRewardInfos.Count));
			}
		}
		UIs[2].SetActive(true);
		_SignReward.SyncSign(true);
	}

	public void GetSignBtn()
	{
		int got = CryptoPrefs.GetInt("cat1_signreward_got", 0);
		// got + 1 is the next day to claim: with 2 claimed, day 3's stored reward index is used.
		SignRewardInfo info = Res.SignRewardInfos[CryptoPrefs.GetInt("cat1_signreward_day" + (got + 1), 0)];
		AddItem(info.ItemId, info.Number);
		CryptoPrefs.SetInt("cat1_signreward_got", got + 1);
		CryptoPrefs.SetInt("cat1_signreward_date", Today());
		_SignReward.SyncSign(false);
		SyncCoins();
		GetComponent<AudioController>().PlayGameSound(70, 5f, false);
	}

	//魔法卡片：三张卡片各放一个随机奖励，2秒后翻到背面
	void OpenMagic()
	{
		ManagerUI(3);
		DelMagicRewards();
		magic_shade.SetActive(false);
		magic_close.SetActive(true);
		got_magic_btn.SetActive(false);
		UIRoot.Find("MagicCat/OpenEffect").gameObject.SetActive(false);
		UIRoot.Find("MagicCat/CountText").gameObject.SetActive(true);
		SyncMagicPoint();
		for (int i = 0; i < 3; i++) {
			// Each card draws on its own, so two cards can hold the same reward.
			int slot = UnityEngine.Random.Range(0, Res.RewardInfos.Count);
			CryptoPrefs.SetInt("cat1_magic_reward" + i, slot);
			CryptoPrefs.SetInt("cat1_magic_reward" + i + "_count", Res.RewardInfos[slot].Count);
			GameObject card = Instantiate(MagicPrefab, UIRoot.Find("MagicCat"));
			card.name = "card" + i;
			// The cards sit at x = -540, 0 and 540.
			card.transform.localPosition = new Vector3(-540 + 540 * i, -25, 0);
			magicreward reward = card.GetComponent<magicreward>();
			reward.ShowMagicReward(Res.RewardInfos[slot], i);
			magic_cards.Add(reward);
		}
		GetComponent<AudioController>().PlayGameSound(70, 5f, false);
		// Fires after 2 seconds even if the panel was closed; by then DelMagicRewards has emptied
		// the list, so nothing is flipped.
		Invoke("ShowMagicBacks", 2f);
	}

	void ShowMagicBacks()
	{
		foreach (magicreward card in magic_cards) {
			card.ShowRewardBG();
		}
	}

	//另外两张卡片显示另外两个奖励
	public void ShowEatherMagic(int select, int card)
	{
		// Gives the other cards the reward slots other than select, in order. With select 1 and
		// card 0, card 1 gets slot 0 and card 2 gets slot 2.
		int other = 0;
		for (int i = 0; i < magic_cards.Count; i++) {
			if (i == card) {
				continue;
			}
			if (other == select) {
				other++;
			}
			magic_cards[i].ShowMagicRewardNoGet(other++, card);
		}
	}

	public void SyncMagicPoint()
	{
		int count = CryptoPrefs.GetInt("cat1_magic_count", 0);
		UIRoot.Find("MainUI/magic/point").gameObject.SetActive(count > 0);
		UIRoot.Find("MagicCat/CountText").GetComponent<Text>().text = (IsChinese ? "免费次数：" : "Free flips: ") + count;
	}

	public void GoldLess()
	{
		TextHintScript hint = UIRoot.Find("TextHint").GetComponent<TextHintScript>();
		hint.CreateTextHint(IsChinese);
		hint.ShowTextHint(1, IsChinese ? "金币不足" : "Not enough gold");
	}

	//领取奖励，奖励图标飞向购物车
	void GotMagicReward()
	{
		foreach (string prop in Got_Prop_Buffer) {
			// Each entry is "itemid&count", so "1&50" adds 50 gold; the prize icon flies and is
			// destroyed after 1.2 seconds.
			string[] item = prop.Split('&');
			AddItem(int.Parse(item[0]), int.Parse(item[1]));
			GameObject prize = Instantiate(PrizePrefab, UIRoot);
			prize.GetComponent<Image>().sprite = Resources.Load<Sprite>("Props/prop_" + item[0]);
			prize.GetComponent<flytocar>().StartMove(new Vector2(0, -25));
			Destroy(prize, 1.2f);
		}
		SyncCoins();
		DelMagicRewards();
		ManagerUI(0);
		GetComponent<AudioController>().PlayGameSound(70, 5f, false);
	}

	public void DelMagicRewards()
	{
		foreach (magicreward card in magic_cards) {
			Destroy(card.gameObject);
		}
		magic_cards.Clear();
		Got_Prop_Buffer.Clear();
	}

	void ShowShop(string page)
	{
		Transform shop = UIRoot.Find("Shop");
		shop.gameObject.SetActive(true);
		// The shop is shown without ManagerUI, so other panels stay as they are; only the child
		// named after the page is active.
		foreach (Transform it in shop) {
			it.gameObject.SetActive(it.name == page);
		}
	}

	public void GoToGoldShop()
	{
		ShowShop("gold");
	}

	public void GoToStoneShop()
	{
		ShowShop("stone");
	}

	public void GoToToyShop()
	{
		ShowShop("toy");
	}

	//洗澡：每次进浴缸只计一次任务
	public void GotBatheReward()
	{
		// GoToBathtub clears the flag, so each trip to the bath counts task 3 once.
		if (IsBatheRewarded) {
			return;
		}
		IsBatheRewarded = true;
		CountTask(3);
	}

	//荡秋千结束，猫回到待机，回到主界面
	public void SwingReturn()
	{
		AnimationController anim = GetComponent<AnimationController>();
		anim.cat.Play("idle");
		anim.special_state = 0;
		ManagerUI(0);
		// A finished swing counts task type 2.
		CountTask(2);
	}
}

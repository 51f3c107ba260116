/*
 * Runs one row of the task list. ShowTasks binds a TaskInfo and a reward slot, then draws the
 * localized name, progress and buttons from CryptoPrefs. IsFinish counts an action of the row's
 * type toward its goal, and GetTaskReward pays the coins once the goal is met. Per task type,
 * cat1_task_finish{type}_count holds the row's stage: 0 means in progress and shows the go button,
 * 1 means done but unclaimed and shows the claim button, 2 means claimed and shows the finish
 * icon. The go button sends the player to the type's activity through GameRoot.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TaskItem : MonoBehaviour {

	private GameRoot _gameroot;
	private GameObject _GameData;
	private Transform _UIRoot;

	public Image task_icon;
	public Text task_count;
	public Text task_name;
	public Image task_btn;
	public Image task_btn_e;
	public Image task_reward_icon;
	public Text task_reward_count;
	public Image fillcount;
	public Image finish_icon;
	public Image taskgot_btn;
	public Image taskgot_btn_e;

	/// <summary>
	/// Set by ShowTasks, and GetTaskReward and IsFinish redraw with it, so ShowTasks must run
	/// before either of them.
	/// </summary>
	private TaskInfo curtask;

	private int  cur_task_count;
	private int cur_finish_count;
	public bool is_complete;
	public int task_type;
	int rewardNoid;

	void Awake(){
		_gameroot = GameObject.Find("GameData").GetComponent<GameRoot>();
		_GameData = GameObject.Find ("GameData");
		_UIRoot = GameObject.Find ("Canvas").transform;
		// The Chinese and English buttons share handlers, and only one of each pair is made
		// visible.
		taskgot_btn.GetComponent<Button> ().onClick.AddListener(() => {
			GetTaskReward();
		});
		taskgot_btn_e.GetComponent<Button> ().onClick.AddListener(() => {
			GetTaskReward();
		});
		task_btn.GetComponent<Button> ().onClick.AddListener(() =>  {
			GoToTakeTask();
		});
		task_btn_e.GetComponent<Button> ().onClick.AddListener(() =>  {
			GoToTakeTask();
		});
	}
	void GoToTakeTask(){
		// Each type switches room and UI, then records its type in TakedTaskId. The click sound at
		// the end plays on every path except the early returns.
		if (task_type == 1) {
			_gameroot.GoToEatingRoom();
			_gameroot.ShowSelectState (1);
			_gameroot.ManagerUI (0);
			_gameroot.TakedTaskId = 1;
		}else if(task_type == 5){
			_gameroot.ManagerUI (0);
			// Toys, like games below, needs the eat, bathe, shit and sleep values all at 20 or
			// more. At the first value under 20, the method plays "nottoeat", schedules
			// special_state to be cleared after four seconds and returns.
			if (_gameroot.Cat_Eat_Value < 20) {
				_GameData.GetComponent<AnimationController> ().play ("nottoeat");
				Invoke("EndSpecialState",4f);
				return;
			}
			if (_gameroot.Cat_Bathe_Value < 20) {
				_GameData.GetComponent<AnimationController> ().play ("nottoeat");
				Invoke("EndSpecialState",4f);
				return;
			}
			if (_gameroot.Cat_Shit_Value < 20) {
				_GameData.GetComponent<AnimationController> ().play ("nottoeat");
				Invoke("EndSpecialState",4f);
				return;
			}
			if (_gameroot.Cat_Sleep_Value < 20) {
				_GameData.GetComponent<AnimationController> ().play ("nottoeat");
				Invoke("EndSpecialState",4f);
				return;
			}
			_gameroot.WaitGoToPlayRoom();
			_gameroot.TakedTaskId = 5;

		}else if(task_type == 2){
			if (_gameroot.Cat_Eat_Value < 20) {
				_GameData.GetComponent<AnimationController> ().play ("nottoeat");
				Invoke("EndSpecialState",4f);
				return;
			}
			if (_gameroot.Cat_Bathe_Value < 20) {
				_GameData.GetComponent<AnimationController> ().play ("nottoeat");
				Invoke("EndSpecialState",4f);
				return;
			}
			if (_gameroot.Cat_Shit_Value < 20) {
				_GameData.GetComponent<AnimationController> ().play ("nottoeat");
				Invoke("EndSpecialState",4f);
				return;
			}
			if (_gameroot.Cat_Sleep_Value < 20) {
				_GameData.GetComponent<AnimationController> ().play ("nottoeat");
				Invoke("EndSpecialState",4f);
				return;
			}
			_gameroot.GoToLivingRoom ();
			_gameroot.ShowSelectState (0);
			_gameroot.ManagerUI (12);
			_GameData.GetComponent<AudioController>().PlayMusic(1,1);
			_gameroot.TakedTaskId = 2;
		}else if(task_type == 3){
			if (_gameroot.roomid != 3) {
				_gameroot.GoToWcRoom ();
			}
			_gameroot.GoToBathtub();
			_GameData.GetComponent<CatController>().ClearAllPaoPao();
			_gameroot.ShowSelectState (3);
			_gameroot.TakedTaskId = 3;

		}else if(task_type == 4){
			_gameroot.GoToSleepRoom();
			_gameroot.ShowSelectState (4);
			_gameroot.ManagerUI (0);
			_gameroot.TakedTaskId = 4;
		}else if(task_type == 6){
			_gameroot.GoToLivingRoom ();
			_gameroot.ShowSelectState (0);
			_gameroot.ManagerUI (0);
			_gameroot.TakedTaskId = 6;
			// Type 6 also hides the banner ad if it is shown and sets IsBannerAD to false.
			if ( _gameroot.IsBannerAD )
			{
				GamePay.GetInstance().HideBannerAD();
				_gameroot.IsBannerAD = false;
			}
		}
		_GameData.GetComponent<AudioController> ().PlayGameSound (70, 5f, false);
	}
	/// <summary>
	/// Resets the animation controller's special_state to 0 four seconds after a refused task.
	/// </summary>
	void EndSpecialState(){
		_GameData.GetComponent<AnimationController> ().special_state = 0;
	}

	void GotoTask(){
		if (_gameroot.IsChinese) {
			task_btn.gameObject.SetActive (true);
			task_btn_e.gameObject.SetActive (false);
			taskgot_btn.gameObject.SetActive (false);
			taskgot_btn_e.gameObject.SetActive (false);
		} else {
			task_btn.gameObject.SetActive (false);
			task_btn_e.gameObject.SetActive (true);
			taskgot_btn.gameObject.SetActive (false);
			taskgot_btn_e.gameObject.SetActive (false);
		}
		finish_icon.gameObject.SetActive (false);
	}
	public void CanGetReward(){
		if (_gameroot.IsChinese) {
			task_btn.gameObject.SetActive (false);
			task_btn_e.gameObject.SetActive (false);
			taskgot_btn.gameObject.SetActive (true);
			taskgot_btn_e.gameObject.SetActive (false);
		} else {
			task_btn.gameObject.SetActive (false);
			task_btn_e.gameObject.SetActive (false);
			taskgot_btn.gameObject.SetActive (false);
			taskgot_btn_e.gameObject.SetActive (true);
		}
		finish_icon.gameObject.SetActive (false);
	}
	public void GetRewarded(){
		task_btn.gameObject.SetActive (false);
		task_btn_e.gameObject.SetActive (false);
		taskgot_btn.gameObject.SetActive (false);
		taskgot_btn_e.gameObject.SetActive (false);
		finish_icon.gameObject.SetActive (true);
	}

	public void GetTaskReward(){
		// Only stage 1 pays out, so further clicks after claiming add no coins. The amount comes
		// from the cat1_task_reward{slot}_No preference, not from the TaskInfo.
		if (CryptoPrefs.GetInt ("cat1_task_finish"+task_type+"_count", 0) == 1) {
			CryptoPrefs.SetInt ("cat1_coin_golds", CryptoPrefs.GetInt ("cat1_coin_golds", 0) +  CryptoPrefs.GetInt ("cat1_task_reward" + rewardNoid+"_No", 0));
			CryptoPrefs.SetInt ("cat1_task_finish"+task_type+"_count",2);
			// The redraw now reads stage 2 and shows the finish icon, and GameRoot then re-sorts
			// the tasks and syncs coins and the task point.
			ShowTasks (curtask,rewardNoid);
			_gameroot.TaskSorts ();
			_gameroot.SyncCoins ();
			_gameroot.GotItFinish();
			_gameroot.SyncTaskPoint ();
		}
		_GameData.GetComponent<AudioController> ().PlayGameSound (70, 5f, false);
	}

	public void ShowTasks(TaskInfo cur_task,int rewardNo){
		rewardNoid = rewardNo;
		curtask = cur_task;
		cur_task_count = cur_task.Count;
		task_type = cur_task.Type;
		if (_gameroot.IsChinese) {
			switch (cur_task.Type) {
			case 1:
				task_name.text = "喂食";
				break;
			case 2:
				task_name.text = "玩游戏";
				break;
			case 3:
				task_name.text = "洗澡";
				break;
			case 4:
				task_name.text = "睡觉";
				break;
			case 5:
				task_name.text = "玩玩具";
				break;
			case 6:
				task_name.text = "互动";
				break;
				default:
					break;
			}
		} else {
			switch (cur_task.Type) {
			case 1:
				task_name.text = "Feed";
				break;
			case 2:
				task_name.text = "Play Games";
				break;
			case 3:
				task_name.text = "Wash";
				break;
			case 4:
				task_name.text = "Sleep";
				break;
			case 5:
				task_name.text = "Toys";
				break;
			case 6:
				task_name.text = "Pet";
				break;
			default:
				break;
			}
		}

		// Progress is stored per task type, so rows with the same type share one counter.
		if (CryptoPrefs.HasKey("cat1_task_type" + task_type + "_count")) {
			cur_finish_count = CryptoPrefs.GetInt ("cat1_task_type" + task_type + "_count", 0);
		} else {
			cur_finish_count = 0;
		}

		// A missing stage key is created as 0, so later reads and GetTaskReward see the
		// in-progress stage.
		if (CryptoPrefs.HasKey ("cat1_task_finish"+task_type+"_count")) {
			switch(CryptoPrefs.GetInt("cat1_task_finish"+task_type+"_count", 0)){
			case 0:
				GotoTask ();
				break;
			case 1:
				CanGetReward ();
				break;
			case 2:
				GetRewarded ();
				break;
			}
		} else {
			CryptoPrefs.SetInt ("cat1_task_finish"+task_type+"_count", 0);
			GotoTask ();
		}

		task_icon.sprite = Resources.Load<Sprite> ("TaskType/type_" + cur_task.Type); 
		// Progress is clamped for display. For example, 7 actions against a Count of 5 shows 5/5
		// and a full bar, while 2 of 5 shows 2/5 and a fillAmount of 0.4.
		if(cur_finish_count >= cur_task.Count){
			cur_finish_count = cur_task.Count;
			is_complete = true;
		}else{
			is_complete = false;
		}
		task_count.text = string.Format("{0}/{1}",cur_finish_count,cur_task.Count);
		fillcount.fillAmount = (1f * cur_finish_count)/cur_task.Count;
		// The reward icon is always prop sprite 1, whatever the reward slot.
		task_reward_icon.sprite = Resources.Load<Sprite> ("Props/prop_"+1); ;
		task_reward_count.text = CryptoPrefs.GetInt ("cat1_task_reward" + rewardNo+"_No", 0).ToString();
	}
	
	public void IsFinish(int type){
		// Counting starts only once cat1_newplay_step passes 20, and it stops for this row once
		// is_complete is set.
		if (CryptoPrefs.GetInt ("cat1_newplay_step", 0) > 20) {
			if (!is_complete) {
				if (type == task_type) {
					CryptoPrefs.SetInt ("cat1_task_type" + type + "_count", CryptoPrefs.GetInt ("cat1_task_type" + type + "_count", 0) + 1);
					cur_finish_count = CryptoPrefs.GetInt ("cat1_task_type" + type + "_count", 0);

					task_count.text = string.Format ("{0}/{1}", cur_finish_count, cur_task_count);
					// Reaching the goal, for example the third of three actions, moves the stage
					// to 1, plays sound 6, re-sorts the tasks and sets FinishTaskShow to 1.
					// ShowTasks then shows the claim button.
					if (cur_finish_count >= cur_task_count) {
						CryptoPrefs.SetInt ("cat1_task_finish" + task_type + "_count", 1);
						task_count.text = string.Format ("{0}/{1}", cur_task_count, cur_task_count);
						_GameData.GetComponent<AudioController> ().PlayGameSound (6, 5f, false);
						is_complete = true;

						_gameroot.TaskSorts ();
						_gameroot.FinishTaskShow = 1;
					} else {
						is_complete = false;
					}
					ShowTasks (curtask, rewardNoid);
				}
			}
		}
	}
}

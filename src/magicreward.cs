/*
 * Controls one face-down magic reward card. A click spends a free magic use or 100 gold and picks
 * a random slot from 0 to 2. Update then slides the card to x 0 and turns it 90 degrees before
 * showing the item. Each slot's item index and count come from the CryptoPrefs keys
 * cat1_magic_reward{n} and cat1_magic_reward{n}_count, and the index picks an entry of
 * Res.RewardInfos whose Itemid names a Props sprite. GameRoot on GameData gets sync calls, the
 * chosen slot through ShowEatherMagic, and the won item in Got_Prop_Buffer.
 */
using UnityEngine;
using UnityEngine.UI;
public class magicreward : MonoBehaviour
{
    private GameRoot UI_GameRoot;
    RewardInfo reward;
    public Image Icon;
    public GameObject Effect;
    public Text Reward_Count;
    public Animator Anima;
    public GameObject IconTT;
    public Image ItemIcon;
    public GameObject OpenBg;
    int rewardcount;
    /// <summary>
    /// Random slot chosen by Open_Magic; it builds the reward keys that open_magic_reward reads.
    /// </summary>
    int select_reward;
    private GameObject _GameData;
    private AnimatorStateInfo stateinfo;
    /// <summary>
    /// Animation id from ShowMagicReward. It names the CreateReward clip, and a value of 1 lets
    /// ShowMagicRewardNoGet slide the card sideways.
    /// </summary>
    int turnoverid;
    /// <summary>
    /// Set by a paid open; Update then moves the card and turns it.
    /// </summary>
    bool isopenreward;
    /// <summary>
    /// Set two seconds after ShowMagicRewardNoGet; Update then turns the card without moving it.
    /// </summary>
    bool isshowreward;
    /// <summary>
    /// Once true, Update no longer moves or turns this card.
    /// </summary>
    bool isgetreward;
    /// <summary>
    /// Target x for a sideways slide; 0 means no slide is pending.
    /// </summary>
    int moveRewardX;
    // Use this for initialization
    void Awake()
    {
        UI_GameRoot = GameObject.Find("GameData").GetComponent<GameRoot>();
        _GameData = GameObject.Find("GameData");
        GetComponent<Button>().onClick.AddListener(Open_Magic);
    }

    // Update is called once per frame
    void Update()
    {
        if (!isgetreward)
        {
            if (isopenreward)
            {
                // Moves up to 40 local units per frame toward (0, -25). MoveTowards stops exactly
                // on the target, so the x != 0 test eventually fails and the turn starts.
                if (transform.localPosition.x != 0)
                {
                    Vector3 target_ = new Vector3(0, -25, 0);
                    transform.localPosition = Vector3.MoveTowards(transform.localPosition, target_, 40);
                }
                else
                {
                    Quaternion target = Quaternion.Euler(0, 90, 0);
                    // Turns at most 4 degrees per frame, so the 90-degree turn takes 23 frames (90
                    // / 4 = 22.5). Unity's quaternion == is an approximate comparison.
                    transform.localRotation = Quaternion.RotateTowards(transform.localRotation, target, 4);
                    if (transform.localRotation == target)
                    {
                        isgetreward = true;
                        open_magic_reward();
                    }
                }
            }
            if (isshowreward)
            {
                Quaternion target = Quaternion.Euler(0, 90, 0);
                transform.localRotation = Quaternion.RotateTowards(transform.localRotation, target, 4);
                if (transform.localRotation == target)
                {
                    isgetreward = true;
                    open_other_reward();
                }
            }
            // Runs apart from the two flags above; reaching moveRewardX resets it to 0 and ends
            // the slide.
            if (moveRewardX != 0)
            {
                if (transform.localPosition.x != moveRewardX)
                {
                    Vector3 target = new Vector3(moveRewardX, -25, 0);
                    transform.localPosition = Vector3.MoveTowards(transform.localPosition, target, 40);
                }
                else
                {
                    moveRewardX = 0;
                }
            }
        }
    }
    public void ShowMagicReward(RewardInfo cur_reward,int animaid)
    {
        reward = cur_reward;
        turnoverid = animaid;
        // The count key includes animaid, so animaid 2 reads cat1_magic_reward2_count. The item
        // itself comes from cur_reward.
        rewardcount = CryptoPrefs.GetInt("cat1_magic_reward" + animaid + "_count", 0);
        // Needs an Animator state with this exact name, e.g. "CreateReward 0".
        Anima.Play("CreateReward " + animaid);
        // IconTT shows only when cat1_magic_count is 0 or below.
        if (CryptoPrefs.GetInt("cat1_magic_count", 0) <= 0)
        {
            IconTT.gameObject.SetActive(true);
        }
        else
        {
            IconTT.gameObject.SetActive(false);
        }
        if (UI_GameRoot.IsChinese)
        {
            IconTT.transform.Find("TT").gameObject.SetActive(true);
            IconTT.transform.Find("TT_e").gameObject.SetActive(false);
        }
        else
        {
            IconTT.transform.Find("TT").gameObject.SetActive(false);
            IconTT.transform.Find("TT_e").gameObject.SetActive(true);
        }
        ItemIcon.sprite = Resources.Load<Sprite>("Props/prop_" + reward.Itemid);
        Reward_Count.text = "X" + rewardcount;
        // SetNativeSize resizes the Image to the sprite's pixel size, so it must follow the sprite
        // assignment.
        ItemIcon.SetNativeSize();
        OpenBg.gameObject.SetActive(true);
    }
    public void ShowRewardBG()
    {
        OpenBg.gameObject.SetActive(false);
    }
    void Show_Eather_Magic()
    {
        _GameData.GetComponent<GameRoot>().ShowEatherMagic(select_reward, turnoverid);
    }
    public void ShowMagicRewardNoGet(int otherid,int positionid)
    {
        Anima.enabled = false;
        // Only card 1 slides: position 0 goes to x -540 and position 2 to x 540; any other value
        // leaves moveRewardX unchanged.
        if (turnoverid == 1)
        {
            if (positionid == 0)
            {
                moveRewardX = -540;
            }
            else if (positionid == 2){
                moveRewardX = 540;
            }
        }
        // Shows the item and count stored for slot otherid, not this card's own reward.
        ItemIcon.sprite = Resources.Load<Sprite>("Props/prop_" + Res.RewardInfos[CryptoPrefs.GetInt("cat1_magic_reward" + otherid, 0)].Itemid);
        ItemIcon.SetNativeSize();
        Reward_Count.text = "X" + CryptoPrefs.GetInt("cat1_magic_reward" + otherid + "_count", 0);
        // After 2 seconds GetIsShowReward sets isshowreward, which starts the turn in Update.
        Invoke("GetIsShowReward", 2);
    }
    private void GetIsShowReward()
    {
        isshowreward = true;
    }
    private void Open_Magic()
    {
        // Free uses go first. Only at 0 or fewer does a tap cost 100 gold, and with less than 100
        // gold GoldLess is called and nothing else changes.
        if (CryptoPrefs.GetInt("cat1_magic_count", 0) > 0)
        {
            GameObject.Find("Canvas").transform.Find("MagicCat/CountText").gameObject.SetActive(false);
            // Random.Range with int arguments excludes the upper bound, so the slot is 0, 1 or 2.
            select_reward = UnityEngine.Random.Range(0, 3);
            isopenreward = true;
            Anima.enabled = false;
            // The stored count drops before SyncCoins and SyncMagicPoint run.
            CryptoPrefs.SetInt("cat1_magic_count", CryptoPrefs.GetInt("cat1_magic_count", 0) - 1);
            UI_GameRoot.SyncCoins();
            UI_GameRoot.SyncMagicPoint();
                Show_Eather_Magic();
            UI_GameRoot.magic_shade.gameObject.SetActive(true);
        }
        else if (CryptoPrefs.GetInt("cat1_coin_golds", 0) >= 100)
        {
            GameObject.Find("Canvas").transform.Find("MagicCat/CountText").gameObject.SetActive(false);
            select_reward = UnityEngine.Random.Range(0, 3);
            isopenreward = true;
            Anima.enabled = false;
            CryptoPrefs.SetInt("cat1_coin_golds", CryptoPrefs.GetInt("cat1_coin_golds", 0) - 100);
            UI_GameRoot.SyncCoins();
            UI_GameRoot.SyncMagicPoint();
                Show_Eather_Magic();
            UI_GameRoot.magic_shade.gameObject.SetActive(true);
        } else
        {
            UI_GameRoot.GoldLess();
        }
    }
    void open_other_reward()
    {
        Anima.enabled = false;
        // Resets the rotation, undoing the 90-degree turn so the card faces front again.
        transform.rotation = Quaternion.identity;
        OpenBg.gameObject.SetActive(true);
        IconTT.gameObject.SetActive(false);
    }
    void open_magic_reward()
    {
        Anima.enabled = false;
        transform.rotation = Quaternion.identity;
        transform.localScale = new Vector3(1.2f, 1.2f, 1);
        OpenBg.gameObject.SetActive(true);
        // Cleared so the buffer holds only this win, stored as "itemid&count".
        UI_GameRoot.Got_Prop_Buffer.Clear();
        UI_GameRoot.magic_close.gameObject.SetActive(false);
        _GameData.GetComponent<AudioController>().PlayGameSound(13, 5f, false);
        IconTT.gameObject.SetActive(false);
        UI_GameRoot.Got_Prop_Buffer.Add(Res.RewardInfos[CryptoPrefs.GetInt("cat1_magic_reward" + select_reward, 0)].Itemid + "&" + CryptoPrefs.GetInt("cat1_magic_reward" + select_reward + "_count", 0));
        Reward_Count.text = "X" + CryptoPrefs.GetInt("cat1_magic_reward" + select_reward + "_count", 0);
        UI_GameRoot.magic_shade.gameObject.SetActive(true);
        UI_GameRoot.got_magic_btn.gameObject.SetActive(true);
        ItemIcon.sprite = Resources.Load<Sprite>("Props/prop_" + Res.RewardInfos[CryptoPrefs.GetInt("cat1_magic_reward" + select_reward, 0)].Itemid);
        ItemIcon.SetNativeSize();
        Effect.gameObject.SetActive(true);
        GameObject.Find("Canvas").transform.Find("MagicCat/OpenEffect").gameObject.SetActive(true);
        _GameData.GetComponent<AudioController>().PlayGameSound(34, 5f, false);
    }
}

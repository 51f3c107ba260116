/*
 * Runs the title screen of the start scene. On Awake it finds the Start, Loading and Select panels
 * under the Canvas, sets the language-specific images and stretches the backgrounds. It also asks
 * the Android activity for banner and icon ads, based on the saved Game_AD flag and network
 * reachability. Pressing start goes straight to the loading panel and the StartLoading scene when
 * a saved cat (player_cat1) exists; otherwise it opens the Select panel, whose button first writes
 * a fresh set of cat1 values to CryptoPrefs. IsStart and IsSelect let those buttons act once, and
 * loadgameend holds off Escape until Awake ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class loading : MonoBehaviour
{
    private string _Name;
    private AsyncOperation _Async;
    private Image loadingimg;
    private Image loadingword;
    private Transform UI_root;
    private GameObject StartGame;
    private GameObject LoadingGame;
    private GameObject SelectGame;
    /// <summary>
    /// SelectCatBtn writes this to player_cat1_catid. This class never assigns it, so it keeps
    /// whatever value the Inspector or another script gives it, and 0 by default.
    /// </summary>
    public int cat_id;
    private Button select_cat_btn;
    private Button select_cat_btn_e;
    private Text fillmengtext;
    /// <summary>
    /// Background height computed in Awake from the screen aspect ratio and applied to all three
    /// panel backgrounds.
    /// </summary>
    float lashenheight;
    /// <summary>
    /// Set by the first start_game call, so later taps on start are ignored; nothing here resets
    /// it.
    /// </summary>
    private bool IsStart;
    /// <summary>
    /// Set once SelectCatBtn has saved the new cat, so a second tap on either select button returns
    /// at once.
    /// </summary>
    private bool IsSelect;
    /// <summary>
    /// Stays false until the last line of Awake, so Update ignores Escape while setup is still
    /// running.
    /// </summary>
    private bool loadgameend;

    void Awake()
    {
        //取得画布下的三个页面
        UI_root = GameObject.Find("Canvas").transform;
        StartGame = UI_root.Find("Start").gameObject;
        LoadingGame = UI_root.Find("Loading").gameObject;
        SelectGame = UI_root.Find("Select").gameObject;
        //取得加载画面下的进度条图片
        loadingimg = UI_root.Find("Loading/fillment").GetComponent<Image>();
        //取得加载画面下的加载词缀图片 
        loadingword = UI_root.Find("Loading/LoadWord").GetComponent<Image>();
        //绑定选择猫的按钮
        select_cat_btn = UI_root.Find("Select/Buy").GetComponent<Button>();
        select_cat_btn_e = UI_root.Find("Select/Buy_e").GetComponent<Button>();
        // Both buttons share one handler; testLangu keeps only one of them visible, depending on
        // the system language.
        select_cat_btn.onClick.AddListener(SelectCatBtn);
        select_cat_btn_e.onClick.AddListener(SelectCatBtn);
        //取得进度条下面的文字
        fillmengtext = UI_root.Find("Loading/Text").GetComponent<Text>();
        //初始化三个页面
        StartGame.gameObject.SetActive(true);
        // Only the Start panel is visible at launch; start_game later switches to Select or
        // Loading.
        LoadingGame.gameObject.SetActive(false);
        SelectGame.gameObject.SetActive(false);
        //检测音乐，显示标题音乐图标
        ShowMusic();
        //设置语言包,测试是否为中文，为真显示中文标题和按钮
        testLangu();
        //根据屏幕比例获取需要适配的图片高度，并将图片适配
        float HW = (float)Screen.width / Screen.height;
        // The background height is 980 times the width/height ratio, e.g. 1742 at 1920x1080.
        lashenheight = 980f * HW;
        // Width stays 1920 while height follows the ratio. For example, 2340x1080 gives a ratio of
        // about 2.167 and a height of about 2123.
        UI_root.Find("Start/Bg").GetComponent<RectTransform>().sizeDelta = new Vector2(1920, lashenheight);
        UI_root.Find("Select/Bg").GetComponent<RectTransform>().sizeDelta = new Vector2(1920, lashenheight);
        UI_root.Find("Loading/BG").GetComponent<RectTransform>().sizeDelta = new Vector2(1920, lashenheight);
        // Icon size scales with screen width relative to 1920. A width of 1080 gives 160*1080/1920
        // = 90. The multiplication runs before the integer division, so small widths aren't
        // truncated to zero early.
        int icon_w_h = 160 * Screen.width / 1920;
        //显示广告图标位置，控制大小
        SetIconAD(icon_w_h, icon_w_h);
        IsStart = false;
        //第一开启游戏时test，再次打开使用存储的数据进行判断
        if (CryptoPrefs.HasKey("Game_AD"))
        {
            // Only a stored 0 means ads are on; any other value skips the banner.
            if (CryptoPrefs.GetInt("Game_AD", 0) == 0)
            {
                //开启广告条
                AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                // UnityPlayer.currentActivity is the running Android activity, and Call invokes
                // its showBannerAD method by name. This pattern repeats for every native call in
                // this class.
                AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
                jo1.Call("showBannerAD");
            }
        }
        else
        {
            //开启广告条
            AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
            jo1.Call("showBannerAD");
            // The first launch shows the banner and stores 0, so later launches take the branch
            // above.
            CryptoPrefs.SetInt("Game_AD", 0);
        }
        //检测是否联网，联网开启广告图标
        TestNetShowIcon();
        loadgameend = true;
    }

    //显示广告图标位置，控制大小
    private void SetIconAD(int w,int h)
    {
        // x puts the icon flush with the right edge, e.g. 1920 - 160 = 1760.
        int x = Screen.width - w;
        int y = Screen.width - w;
        // The native method takes strings, so all four numbers are converted here.
        OpenIconAD(x.ToString(), y.ToString(), w.ToString(), h.ToString());
    }

    //重置广告图标
    private void OpenIconAD(string x,string y,string w,string h)
    {
        AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
        // Passes position and size as four string arguments to the activity's showOptAD method.
        jo1.Call("showOptAD", x, y, w, h);
    }

    //点击查看更多游戏的图标个文字的按钮
    public void MoreGame()
    {
        //点击按钮音效
        UI_root.gameObject.GetComponent<LoadAudioController>().PlaySound(1, false);
        // Runs after the click sound; the activity's More method does the rest.
        AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
        jo1.Call("More");
    }

    /// <summary>
    /// Invokes the activity's showOffer method; nothing in this class calls it.
    /// </summary>
    public void ShowOffer()
    {
        AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
        jo1.Call("showOffer");
    }

    //开始游戏
    public void start_game()
    {
        // Double-tap guard: the first call sets IsStart and later calls return here.
        if (IsStart)
        {
            return;
        }
        IsStart = true;
        //点击按钮音效
        UI_root.gameObject.GetComponent<LoadAudioController>().PlaySound(0, false);
        // Marks GameMusic to survive the scene change that starttonext may start. It runs first so
        // the object is marked before any load is requested.
        DontDestroyOnLoad(GameObject.Find("GameMusic"));
        starttonext();
        //隐藏图标广告
        AndroidJavaClass jc2 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo2 = jc2.GetStatic<AndroidJavaObject>("currentActivity");
        // hideOptAD runs whether the player goes on to Select or straight to loading.
        jo2.Call("hideOptAD");
    }

    //检测开始画面点击的流程
    private void starttonext()
    {
        // SelectCatBtn writes player_cat1, so its presence means a cat was already chosen and the
        // Select panel is skipped.
        if (CryptoPrefs.HasKey("player_cat1"))
        {
            test();
        }
        else
        {
            select_cat();
        }
    }

    //加载程序界面初始化界面时设置语言包
    private void testLangu()
    {
        //测试系统语言环境，为中文时为真
        string current = Application.systemLanguage.ToString();
        // Chinese SystemLanguage names all begin with "Chinese" (Chinese, ChineseSimplified,
        // ChineseTraditional), so comparing the first seven characters matches each of them.
        // Shorter names are compared whole and never match.
        string prefix = current.Length >= 7 ? current.Substring(0, 7) : current;
        if (prefix == "Chinese")
        {
            UI_root.Find("Select/Buy").gameObject.SetActive(true);
            UI_root.Find("Select/Buy_e").gameObject.SetActive(false);
            UI_root.Find("Select/Scroll View/cat_0/name").gameObject.SetActive(true);
            UI_root.Find("Select/Scroll View/cat_0/name_e").gameObject.SetActive(false);
            UI_root.Find("Select/Scroll View/cat_1/name").gameObject.SetActive(true);
            UI_root.Find("Select/Scroll View/cat_1/name_e").gameObject.SetActive(false);
            UI_root.Find("Select/Scroll View/cat_2/name").gameObject.SetActive(true);
            UI_root.Find("Select/Scroll View/cat_2/name_e").gameObject.SetActive(false);
            UI_root.Find("Start/Logo_c").gameObject.SetActive(true);
            UI_root.Find("Start/Logo_e").gameObject.SetActive(false);
            UI_root.Find("Start/more/cn").gameObject.SetActive(true);
            UI_root.Find("Start/more/en").gameObject.SetActive(false);
            // Resources.Load returns null when no sprite exists at that path under a Resources
            // folder.
            loadingword.sprite = Resources.Load<Sprite>("LoadWord/loading_word_c");
            // Stores the choice past this scene: 0 for Chinese, 1 for every other language.
            CryptoPrefs.SetInt("GameLanguage", 0);
        }
        else
        {
            UI_root.Find("Select/Buy").gameObject.SetActive(false);
            UI_root.Find("Select/Buy_e").gameObject.SetActive(true);
            UI_root.Find("Select/Scroll View/cat_0/name").gameObject.SetActive(false);
            UI_root.Find("Select/Scroll View/cat_0/name_e").gameObject.SetActive(true);
            UI_root.Find("Select/Scroll View/cat_1/name").gameObject.SetActive(false);
            UI_root.Find("Select/Scroll View/cat_1/name_e").gameObject.SetActive(true);
            UI_root.Find("Select/Scroll View/cat_2/name").gameObject.SetActive(false);
            UI_root.Find("Select/Scroll View/cat_2/name_e").gameObject.SetActive(true);
            UI_root.Find("Start/Logo_c").gameObject.SetActive(false);
            UI_root.Find("Start/Logo_e").gameObject.SetActive(true);
            UI_root.Find("Start/more/cn").gameObject.SetActive(false);
            UI_root.Find("Start/more/en").gameObject.SetActive(true);
            loadingword.sprite = Resources.Load<Sprite>("LoadWord/loading_word");
            CryptoPrefs.SetInt("GameLanguage", 1);
        }
    }

    //test成功初始化游戏数据，关闭两个面板，打开进度条器，加载场景
    private void test()
    {
        // Both other panels are hidden first, so only the loading panel shows while the scene
        // changes.
        StartGame.gameObject.SetActive(false);
        SelectGame.gameObject.SetActive(false);
        LoadingGame.gameObject.SetActive(true);
        // The non-async LoadScene completes on the next frame, so the loading panel just shown
        // stays up until then.
        SceneManager.LoadScene("StartLoading");
    }

    //在初始化界面打开选择猫的界面
    private void select_cat()
    {
        StartGame.gameObject.SetActive(false);
        SelectGame.gameObject.SetActive(true);
        // The banner is hidden only when Game_AD is 0; SelectCatBtn shows it again under the same
        // check.
        if (CryptoPrefs.GetInt("Game_AD", 0) == 0)
        {
            //关闭广告条
            AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
            jo1.Call("hideBannerAD");
        }
    }

    //选择猫界面上点击开始按钮，初始化游戏数据，然后关闭猫界面，打开读条界面，加载场景
    private void SelectCatBtn()
    {
        if (IsSelect)
        {
            return;
        }
        // Starts a new save by overwriting every cat1 key with its starting value: 20 for each
        // need, 10 money, level 1 and 2 magic uses. player_cat1 is the key starttonext checks on
        // later launches.
        CryptoPrefs.SetString("player_cat1", "cat1");
        CryptoPrefs.SetInt("player_cat1_catid", cat_id);
        CryptoPrefs.SetInt("cat1_newplay_step", 0);
        CryptoPrefs.SetInt("cat1_state_eat", 20);
        CryptoPrefs.SetInt("cat1_state_play", 20);
        CryptoPrefs.SetInt("cat1_state_sleep", 20);
        CryptoPrefs.SetInt("cat1_state_bathe", 20);
        CryptoPrefs.SetInt("cat1_state_shit", 20);
        CryptoPrefs.SetInt("cat1_coin_golds", 0);
        CryptoPrefs.SetInt("cat1_coin_money", 10);
        CryptoPrefs.SetInt("cat1_coin_magic", 0);
        // A music setting of 0 is what ShowMusic and SetMusic treat as music on.
        CryptoPrefs.SetInt("cat1_setting_music", 0);
        CryptoPrefs.SetInt("cat1_setting_sound", 0);
        CryptoPrefs.SetInt("cat1_property_cid", 0);
        CryptoPrefs.SetInt("cat1_property_exp", 0);
        CryptoPrefs.SetInt("cat1_property_level", 1);
        CryptoPrefs.SetInt("cat1_prop_food", 0);
        CryptoPrefs.SetInt("cat1_prop_litter", 0);
        CryptoPrefs.SetInt("cat1_prop_flowerbath", 0);
        // magicreward's Open_Magic spends this count before it falls back to charging 100 gold.
        CryptoPrefs.SetInt("cat1_magic_count", 2);
        IsSelect = true;
        //点击按钮音效
        UI_root.gameObject.GetComponent<LoadAudioController>().PlaySound(1, false);
        //开启广告条
        if (CryptoPrefs.GetInt("Game_AD", 0) == 0)
        {
            //开启广告条
            AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
            jo1.Call("showBannerAD");
        }
        // Loading is requested only after every value above is in CryptoPrefs.
        test();
    }

    //检测是否有网络，是否显示更多icon广告
    private void TestNetShowIcon()
    {
        // With no network the More icon is hidden and MoreIconAD is stored as 0. Otherwise the
        // icon is shown, 1 is stored and TestHasAD may query the activity.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            UI_root.Find("Start/more").gameObject.SetActive(false);
            CryptoPrefs.SetInt("MoreIconAD", 0);
        }
        else
        {
            UI_root.Find("Start/more").gameObject.SetActive(true);
            CryptoPrefs.SetInt("MoreIconAD", 1);
            TestHasAD();
        }
    }

    //检测是否广告游戏有icon广告
    private void TestHasAD()
    {
        // HasMore is only requested when ads are on (Game_AD 0).
        if (CryptoPrefs.GetInt("Game_AD", 0) == 0)
        {
            AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
            jo1.Call("HasMore");
        }
    }

    //根据插件传回的值决定关闭更多icon游戏图标广告
    public void ShowOrCloseMore(string str)
    {
        // Only the exact lowercase string "true" shows the icon. Anything else, including "True"
        // or null, hides it and stores 0.
        if (str == "true")
        {
            UI_root.Find("Start/more").gameObject.SetActive(true);
            CryptoPrefs.SetInt("MoreIconAD", 1);
        }
        else
        {
            UI_root.Find("Start/more").gameObject.SetActive(false);
            CryptoPrefs.SetInt("MoreIconAD", 0);
        }
    }

    //加载程序界面初始化界面时设置图标状态
    public void ShowMusic()
    {
        // The setting starts at 0 (music on) on the first start; a saved choice is kept.
        if (!CryptoPrefs.HasKey("cat1_setting_music")) CryptoPrefs.SetInt("cat1_setting_music", 0);
        //开启音乐
        if (CryptoPrefs.GetInt("cat1_setting_music", 0) == 1)
        {
            // A stored 1 means music off: this object's AudioSource is disabled and the Musicc
            // icon replaces Music.
            this.gameObject.GetComponent<AudioSource>().enabled = false;
            UI_root.Find("Start/Music").gameObject.SetActive(false);
            UI_root.Find("Start/Musicc").gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.GetComponent<AudioSource>().enabled = true;
            UI_root.Find("Start/Music").gameObject.SetActive(true);
            UI_root.Find("Start/Musicc").gameObject.SetActive(false);
        }
    }

    //设置音乐按钮点击效果
    public void SetMusic()
    {
        // A missing key counts as 0 (music on), so the first press turns music off.
        int op_music = 0;
        if (CryptoPrefs.HasKey("cat1_setting_music"))
        {
            op_music = CryptoPrefs.GetInt("cat1_setting_music", 0);
        }
        if (op_music == 0)
        {
            this.gameObject.GetComponent<AudioSource>().enabled = false;
            UI_root.Find("Start/Music").gameObject.SetActive(false);
            UI_root.Find("Start/Musicc").gameObject.SetActive(true);
            op_music = 1;
        }
        else
        {
            op_music = 0;
            this.gameObject.GetComponent<AudioSource>().enabled = true;
            UI_root.Find("Start/Music").gameObject.SetActive(true);
            UI_root.Find("Start/Musicc").gameObject.SetActive(false);
        }
        // Saved after the UI switch, so ShowMusic restores the same state on the next launch.
        CryptoPrefs.SetInt("cat1_setting_music", op_music);
        //点击按钮音效
        UI_root.gameObject.GetComponent<LoadAudioController>().PlaySound(1, false);
    }


    //退出游戏
    void Update()
    {
        // Unity maps the Android back button to KeyCode.Escape.
        if (loadgameend&&Input.GetKeyDown(KeyCode.Escape))
        {
            QuitGame();
        }
    }

    public void QuitGame()
    {
        AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
        // Forwards the back press to the activity's onBackPressed; what follows is up to the
        // Android side.
        jo1.Call("onBackPressed");
    }
}

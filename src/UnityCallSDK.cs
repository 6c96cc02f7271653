/*
 * Connects the game to a Java plugin through AndroidJavaClass to request ads, videos and gifts,
 * and turns the plugin's replies into callbacks, stat changes and time-scale changes. Outgoing
 * calls go through static helpers that share one lazily created plugin class: U3dCallSDK sends a
 * command, U3dCallSDKReturnString fetches a comma-separated status whose first field gates most
 * requests, and SendQueryStateID registers a callback by id. Public request methods store their
 * success callback in a field before sending, and a later string to SDKCallU3D of the form
 * "code|value" picks which stored callback runs. ThreadGetState delivers JSON replies to callbacks
 * registered by SendQueryStateID and removes each after one use. Start schedules InsertAD_09 every
 * 50 seconds, and Update ticks TimerScheduler each frame.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shape of the JSON parsed by ThreadGetState with JsonUtility; only id is read here, to find the
/// waiting callback, and the whole object is handed to it. Fields absent from the JSON keep their
/// null initializers.
/// </summary>
[Serializable]
public class AndroidMessage
{
    public string id = null;
    public string state = null;
    public string timeInterval = null;
    public string totalClickTime = null;
    public string act = null;
}
/// <summary>
/// Codes sent to the plugin as funcName and matched against the first field of replies in
/// SDKCallU3D. Several names share one code (Exp_3x and Exp_3x_Video are both 53), so either name
/// produces the same request and the same reply case.
/// </summary>
class ADsID
{
    public static readonly string DontOpen = "免费领取";
    public static readonly string QuitGame = "111";
    public static readonly string OpenBanner = "104";
    public static readonly string OpenBanner_01 = "126";
    public static readonly string OpenBanner_02 = "128";
    public static readonly string OpenBanner_03 = "129";
    public static readonly string CloseBanner = "112";
    public static readonly string GetSth = "101";
    public static readonly string GameInto = "116";
    public static readonly string InsertAD_01 = "";
    public static readonly string InsertAD_02 = "117";
    public static readonly string InsertAD_03 = "118";
    public static readonly string InsertAD_04 = "119";
    public static readonly string InsertAD_05 = "108";
    public static readonly string InsertAD_06 = "121";
    public static readonly string InsertAD_07 = "105";
    public static readonly string InsertAD_08 = "113";
    public static readonly string InsertAD_09 = "106";
    public static readonly string InsertAD_10_1 = "51";
    public static readonly string InsertAD_10_2 = "1";
    public static readonly string AddEnemy_01 = "2";
    public static readonly string AddEnemy_02 = "52";
    public static readonly string AddEnemy_03 = "4";
    public static readonly string DoubleSpeed = "5";
    public static readonly string Exp_3x = "53";
    public static readonly string Exp_3x_Video = "53";
    public static readonly string LoginGift = "8";
    public static readonly string LuckyGift = "9";
    public static readonly string _600gem = "10";
    public static readonly string _2000gem = "54";
    public static readonly string _2000gem_Video = "54";
    public static readonly string _25000star = "12";
    public static readonly string _80000star = "55";
    public static readonly string _80000star_Video = "55";
    public static readonly string xingxing = "14";/////大量的星星
    public static readonly string zuanshi = "15";/////大量的钻石
    public static readonly string diamond = "56";
    public static readonly string stra = "57";
    public static readonly string reward = "58";
	
	public static readonly string icon_Game = "205";        //游戏内推出广告
    public static readonly string icon_Menu = "206";		//主界面推出广告
    public static readonly string advertis = "125";			//帅选中心推出广告
    public static readonly string asvertis_1 = "114";		//网页 广告
}
public class UnityCallSDK : Singleton<UnityCallSDK>
{
    /// <summary>
    /// Readonly and initialized to true; when false, most request methods return at once and
    /// QuitGame quits directly instead of sending a command.
    /// </summary>
    [HideInInspector]
    public readonly bool isADsOpen = true;
    public bool isFirstLoginGame = true;

    #region 
    /// <summary>
    /// Run when SDKCallU3D receives code 150; a null delegate is skipped.
    /// </summary>
    public Action reactiveBanner;
    public Action cancleReactiveBanner;
    #endregion

    #region 
    /// <summary>
    /// Callback type for SendQueryStateID; it receives the object parsed by ThreadGetState.
    /// </summary>
    public delegate void GetStateFunc(AndroidMessage _messageJson);
    AndroidMessage messageJson = null;
    /// <summary>
    /// Stored by Video_Gem500, Video_Stra10000 and Video_Reward, and run when replies 56, 57 and 58
    /// arrive.
    /// </summary>
    Action GemAction;
    Action StarAction;
    Action Reward;
    #endregion
	

    /// <summary>
    /// Saved by InsertAD_08 so that StartLoading, which finishes later, can pass the same values to
    /// Transition.ContinueLoad.
    /// </summary>
    private Action onHalfComplete = null;
    private Action onComplete = null;
    float delay;
    float time;
    float myTime;
    public UIFont myFont;

    #region 
    /// <summary>
    /// Last funcName sent through U3dCallSDK; replies 115 and 102 compare it with InsertAD_07 to
    /// decide whether to reset the time scale.
    /// </summary>
    static string record;
    /// <summary>
    /// Created on first use by whichever static helper runs first, then shared by all of them.
    /// </summary>
    static AndroidJavaClass U3dPlugin;
    const string SDK_JAVA_CLASS = "com.obritra.sdk.U3dPlugin";
    #endregion

    [HideInInspector]
    public bool isLoading = false;
    public delegate void LoadingFunc();

    bool isNeedOpenBanner;

    /// <summary>
    /// Forwards funcName and up to four string arguments to the plugin's getGameProgress method.
    /// Null arguments become empty strings before the call, and any exception from loading the
    /// class or calling it is logged and swallowed, so callers never see an error.
    /// </summary>
    public static void U3dCallSDKGameProgress(string funcName, string arg1 = "", string arg2 = "", string arg3 = "", string arg4 = "")
    {
        try
        {
            if (U3dPlugin == null)
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            if (U3dPlugin == null)
            {
                Debug.Log("not find java class" + SDK_JAVA_CLASS);
                return;
            }
            if (arg1 == null)
                arg1 = string.Empty;
            if (arg2 == null)
                arg2 = string.Empty;
            if (arg3 == null)
                arg3 = string.Empty;
            if (arg4 == null)
                arg4 = string.Empty;

            U3dPlugin.CallStatic("getGameProgress", funcName, arg1, arg2, arg3, arg4);
        }
        catch (Exception e)
        {
            Debug.Log("not find func" + e);
        }
    }

    /// <summary>
    /// Registers _callBackEvent under _id, replacing any callback already waiting for that id, then
    /// asks the plugin's getAndRe method about _id. The callback runs later, when ThreadGetState
    /// receives JSON with the same id; the string getAndRe returns is ignored. If the call throws,
    /// the error is logged but the callback stays registered.
    /// </summary>
    public static void SendQueryStateID(string _id, GetStateFunc _callBackEvent)
    {
        if (listEvent.ContainsKey(_id))
        {
            listEvent[_id] = _callBackEvent;
        }
        else
        {
            listEvent.Add(_id, _callBackEvent);
        }

        try
        {
            string[] s = new string[] { "", "" };
            if (U3dPlugin == null)
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            if (U3dPlugin == null)
            {

                Debug.Log("not find java class" + SDK_JAVA_CLASS);
                return;
            }
            string arg1 = "strNull";
            string arg2 = "strNull";
            if (s != null && s.Length == 1)
            {
                arg1 = s[0].ToString();
            }
            else if (s != null && s.Length == 2)
            {
                arg1 = s[0].ToString();
                arg2 = s[1].ToString();
            }
            U3dPlugin.CallStatic<string>("getAndRe", _id, arg1, arg2);
        }
        catch (Exception)
        {
            Debug.LogError("发送查询状态id 出错");
        }
    }



    static Dictionary<string, int> cb;
    /// <summary>
    /// Pending callbacks keyed by query id, static so they are shared across instances; an entry is
    /// removed once ThreadGetState delivers its reply.
    /// </summary>
    static Dictionary<string, GetStateFunc> listEvent = new Dictionary<string, GetStateFunc>();

    /// <summary>
    /// Parses message and, if a callback waits for its id, invokes it and then removes the entry,
    /// so each registration fires at most once. An id with no entry only logs an error. Because
    /// removal follows Invoke, a callback that re-registers the same id from inside itself has that
    /// new entry removed as well.
    /// </summary>
    public void ThreadGetState(string message)
    {
        Debug.Log("收到的Json " + message + " ? " + message);
        messageJson = JsonUtility.FromJson<AndroidMessage>(message);
        if (listEvent.ContainsKey(messageJson.id))
        {
            listEvent[messageJson.id].Invoke(messageJson);
            listEvent.Remove(messageJson.id);
        }
        else
        {
            Debug.LogError("异步查询状态 出错");
        }
    }

    public void Init()
    {
        Debug.Log("初始化完成");
    }

    int _myTest()
    {
        return int.Parse("01".Replace('0', ' ').Trim()) - 1;
    }

    /// <summary>
    /// Calls InsertAD_09 by name 50 seconds after start and every 50 seconds after that;
    /// OnApplicationQuit cancels it. InvokeRepeating counts scaled time, so the 0.0001 time scale
    /// InsertAD_09 may set stretches the wait until a reply restores the scale.
    /// </summary>
    void Start()
    {
        Debug.Log("需要在这添加50s 广告  + 已经添加");
        InvokeRepeating("InsertAD_09", 50f, 50f);

    }

    #region 
    /// <summary>
    /// Stores action for reply 56 even if nothing is sent, then requests the video only when the
    /// first status field is 1 or 0. Since U3dCallSDKReturnString returns ["0"] when its plugin
    /// call throws, a failed status query still lets the request through.
    /// </summary>
    public void Video_Gem500(Action action)
    {
        Debug.Log("视频500钻石");
        print("string _state = UnityCallSDK.U3dCallSDKReturnString(ADsID.diamond)[0];");
        print("名称是： ==========");
        GemAction = action;
        string _state = U3dCallSDKReturnString(ADsID.diamond)[0];
        if (_state == "1" || _state == "0")
        {
            U3dCallSDK(ADsID.diamond);
        }
    }
    /// <summary>
    /// Same pattern as Video_Gem500, with StarAction run on reply 57.
    /// </summary>
    public void Video_Stra10000(Action action)
    {
        Debug.Log("视频10000钻石");
        print("^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^");
        StarAction = action;
        string _state = U3dCallSDKReturnString(ADsID.stra)[0];
        if (_state == "1" || _state == "0")
        {
            U3dCallSDK(ADsID.stra);
        }
    }
    /// <summary>
    /// Same pattern again, with Reward run on reply 58.
    /// </summary>
    public void Video_Reward(Action action)
    {
        print("通过lamda表达式进行传递参数");
        Reward = action;
        string _state = U3dCallSDKReturnString(ADsID.reward)[0];
        if (_state == "1" || _state == "0")
        {
            U3dCallSDK(ADsID.reward);
        }

    }
    #endregion
    /// <summary>
    /// Resources.Load returns null when no asset exists at this path, leaving myFont null.
    /// </summary>
    void Awake()
    {
        myFont = Resources.Load<UIFont>("Fonts/本墨剪字");
    }

    //发送数据给安卓端
    public static void U3dCallSDK(string funcName, params object[] obj)
    {
        // Sends two string arguments to the plugin's U3dCallIOS method: obj[0] and obj[1] as text
        // when one or two values are given, strNull for each missing slot. For example
        // U3dCallSDK("x", 7) sends "7" and strNull, while three or more values send strNull for
        // both. Exceptions are logged and swallowed.
        Debug.Log(funcName + "         检查");
        try
        {
            string str = string.Empty;
            if (obj != null && obj.Length > 0)
            {
                for (int i = 0; i < obj.Length; i++)
                {
                    str = str + obj[i].ToString() + ",";
                }
            }
            // Assigned before the class lookup, so record holds funcName even when the plugin call
            // then fails.
            record = funcName;
            if (U3dPlugin == null)
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            if (U3dPlugin == null)
            {
                Debug.Log("not find java class" + SDK_JAVA_CLASS);
                return;
            }
            
            string arg1 = "strNull";
            string arg2 = "strNull";
            if (obj != null && obj.Length == 1)
            {
                arg1 = obj[0].ToString();
            }
            else if (obj != null && obj.Length == 2)
            {
                arg1 = obj[0].ToString();
                arg2 = obj[1].ToString();
            }
            U3dPlugin.CallStatic("U3dCallIOS", funcName, arg1, arg2);
        }
        catch (Exception e)
        {
            Debug.Log("not find func" + e);
        }
    }

    static void test()
    {
        Debug.Log(" 测试");
    }

    /// <summary>
    /// Asks the plugin's U3dCallIOSBackString about funcName, packing arguments as U3dCallSDK does,
    /// and splits the reply on commas; callers read index 0 as a status code, so "1,5" gives
    /// ["1","5"] and status 1. On any exception it returns ["0"], and a null reply makes Split
    /// throw, ending in the same fallback.
    /// </summary>
    public static string[] U3dCallSDKReturnString(string funcName, params object[] obj)
    {
        try
        {
            Debug.Log("abc 查询状态： " + funcName);
            if (U3dPlugin == null)
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            string arg1 = "strNull";
            string arg2 = "strNull";
            if (obj != null && obj.Length == 1)
            {
                arg1 = obj[0].ToString();
            }
            else if (obj != null && obj.Length == 2)
            {
                arg1 = obj[0].ToString();
                arg2 = obj[1].ToString();
            }
            return U3dPlugin.CallStatic<string>("U3dCallIOSBackString", funcName, arg1, arg2).Split(',');
        }
        catch (Exception)
        {
            Debug.Log("not find func");
            return "0".Split(',');
        }
    }


    /// <summary>
    /// With ads enabled, quitting is left to the plugin by sending the QuitGame code; otherwise the
    /// application quits here.
    /// </summary>
    public void QuitGame()
    {
        if (isADsOpen)
        {
            U3dCallSDK(ADsID.QuitGame);
        }
        else
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Queries each of the four banner codes in turn and sends each one whose status is 1 or 3, so
    /// anywhere from none to all four may open. Status 0, including the fallback from a failed
    /// query, skips that banner.
    /// </summary>
    public void OpenBanner()
    {
        if (!isADsOpen)
            return;
        Debug.Log("打开了 Banner");
        #region
        string back = U3dCallSDKReturnString(ADsID.OpenBanner)[0];
        if (back == "1" || back == "3")
        {
            U3dCallSDK(ADsID.OpenBanner);
        }

        string back1 = U3dCallSDKReturnString(ADsID.OpenBanner_01)[0];
        if (back1 == "1" || back1 == "3")
        {
            U3dCallSDK(ADsID.OpenBanner_01);
        }

        string back2 = U3dCallSDKReturnString(ADsID.OpenBanner_02)[0];
        if (back2 == "1" || back2 == "3")
        {
            U3dCallSDK(ADsID.OpenBanner_02);
        }

        string back3 = U3dCallSDKReturnString(ADsID.OpenBanner_03)[0];
        if (back3 == "1" || back3 == "3")
        {
            U3dCallSDK(ADsID.OpenBanner_03);
        }
        #endregion
    }

    /// <summary>
    /// 关闭banner 广告
    /// </summary>
    public void CloseBanner()
    {
        // Sent without the isADsOpen check or a status query.
        U3dCallSDK(ADsID.CloseBanner);
    }

    /// <summary>
    /// The InsertAD methods here follow one pattern: return if ads are off, query the code's
    /// status, and send the code only on status 1 or 3.
    /// </summary>
    public void InsertAD_01()
    {
        if (!isADsOpen)
            return;
        string back = U3dCallSDKReturnString(ADsID.InsertAD_01)[0];
        if (back == "1" || back == "3")
        {
            U3dCallSDK(ADsID.InsertAD_01);
        }
    }
    public void InsertAD_02()
    {
        if (!isADsOpen)
            return;
        string back = U3dCallSDKReturnString(ADsID.InsertAD_02)[0];
        if (back == "1" || back == "3")
        {
            U3dCallSDK(ADsID.InsertAD_02);
        }
    }

    public void InsertAD_03()
    {
        if (!isADsOpen)
            return;
        string back = U3dCallSDKReturnString(ADsID.InsertAD_03)[0];
        if (back == "1" || back == "3")
        {
            U3dCallSDK(ADsID.InsertAD_03);
        }
    }

    public void InsertAD_04()
    {
        if (!isADsOpen)
            return;
        string back = U3dCallSDKReturnString(ADsID.InsertAD_04)[0];
        if (back == "1" || back == "3")
        {
            U3dCallSDK(ADsID.InsertAD_04);
        }
    }
    public void InsertAD_05()
    {
        if (!isADsOpen)
            return;
        string back = U3dCallSDKReturnString(ADsID.InsertAD_05)[0];
        if (back == "1" || back == "3")
        {
            U3dCallSDK(ADsID.InsertAD_05);
        }
    }
    public void InsertAD_06()
    {
        if (!isADsOpen)
            return;
        string back = U3dCallSDKReturnString(ADsID.InsertAD_06)[0];
        if (back == "1" || back == "3")
        {
            U3dCallSDK(ADsID.InsertAD_06);
        }

    }

    public void InsertAD_07()
    {
        if (!isADsOpen)
            return;
        string back = U3dCallSDKReturnString(ADsID.InsertAD_07)[0];
        if (back == "1" || back == "3")
        {
            U3dCallSDK(ADsID.InsertAD_07);
        }
    }

    /// <summary>
    /// Saves the transition arguments and, on status 1 or 3, shows the ad and starts StartLoading,
    /// which waits for isLoading to clear before calling Transition.ContinueLoad. Otherwise
    /// ContinueLoad is called at once with the same arguments. It ignores isADsOpen, so the
    /// transition happens either way.
    /// </summary>
    public void InsertAD_08(Action _onHalfComplete = null, float _delay = 0.2f, float _time = 0.6f, Action _onComplete = null)
    {
        
        onHalfComplete = _onHalfComplete;
        delay = _delay;
        time = _time;
        onComplete = _onComplete;
        // Reset to 1 so the scaled-time WaitForSeconds in StartLoading advances at normal speed.
        Time.timeScale = 1;
        string back = U3dCallSDKReturnString(ADsID.InsertAD_08)[0];
        if (back == "1" || back == "3")
        {
            UnityCallSDK.Instance.isLoading = true;
            U3dCallSDK(ADsID.InsertAD_08);
            StartCoroutine(StartLoading());
        }
        else
        {
            Debug.Log("loading 结束");
            var transition = FindObjectOfType<Transition>();

            if (transition == null)
                transition = FindObjectOfType<Transition>();

            transition.ContinueLoad(onHalfComplete, delay, time, onComplete);
        }
    }

    /// <summary>
    /// In build index 2 it nearly freezes play with a 0.0001 time scale before the query; if the ad
    /// is not shown the scale returns to 1 straight away, and if it is shown a later reply such as
    /// 106, 115 or 102 resets it. In other scenes the time scale is untouched here.
    /// </summary>
    public void InsertAD_09()
    {
        if (!isADsOpen)
            return;
        if (SceneManager.GetActiveScene().buildIndex == 2)
        {
            Time.timeScale = 0.0001f;
        }
        string back = U3dCallSDKReturnString(ADsID.InsertAD_09)[0];
        if (back == "1" || back == "3")
        {
            U3dCallSDK(ADsID.InsertAD_09);
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// Sends the caller's ADsType and stores _ADsSuccess for replies 51, 0 and 1; any status other
    /// than 1 or 3 instantiates the Canvas_NoADs prefab instead.
    /// </summary>
    public void InsertAD_10(string ADsType, Action _ADsSuccess = null)
    {
        if (!isADsOpen)
            return;

        InsertAD10_Success = _ADsSuccess;
        string back = U3dCallSDKReturnString(ADsType)[0];
        if (back == "1" || back == "3")
        {
            U3dCallSDK(ADsType);
        }
        else
        {
            var obj = Resources.Load<GameObject>("Canvas_NoADs");
            Instantiate(obj);
        }
    }
    /// <summary>
    /// Same gating as InsertAD_10; replies 2, 3, 52 or 4 later call the stored callback with 0 and
    /// the saved _addEnemy.
    /// </summary>
    public void AddEnemy(string ADsType, MyAction _ADsSuccess = null, int _requireGem = 0, int _addEnemy = 0)
    {
        if (!isADsOpen)
            return;
        AddEnemySuccess = _ADsSuccess;
        addEnemy = _addEnemy;
        string back = U3dCallSDKReturnString(ADsType)[0];
        if (back == "1" || back == "3")
        {
            U3dCallSDK(ADsType);
        }
        else
        {
            var obj = Resources.Load<GameObject>("Canvas_NoADs");
            Instantiate(obj);
        }
    }



    /// <summary>
    /// Looser gate than the other requests: any status except 0 sends DoubleSpeed, so status 2
    /// passes here where the 1-or-3 checks would refuse it. Reply 5 then resets the time scale and
    /// runs the stored callback.
    /// </summary>
    public void GetDoubleSpeed(Action _AdsSuccess = null)
    {
        if (!isADsOpen)
            return;
        DoubleSpeedFunc = _AdsSuccess;
        string back = U3dCallSDKReturnString(ADsID.DoubleSpeed)[0];
        if (back != "0")
        {
            U3dCallSDK(ADsID.DoubleSpeed);

        }
    }
    IEnumerator OnceDoubleSpeedWait()
    {
        yield return new WaitForSeconds(5f);
        Master.Stats.isBoughtChangeGameSpeed = false;

    }

    /// <summary>
    /// Strictest gate: only status 1 sends Exp_3x, and anything else, including 3 and the 0
    /// fallback, shows Canvas_NoADs. Replies 6, 7 or 53 call the stored callback with expType and
    /// 1.
    /// </summary>
    public void TrebleExp(MyAction _Success, int _type)
    {
        if (!isADsOpen)
            return;
        _ExpSuccess = _Success;
        expType = _type;
        string back = U3dCallSDKReturnString(ADsID.Exp_3x)[0];
        if (back == "1")
        {
            U3dCallSDK(ADsID.Exp_3x);

        }
        else
        {
            var obj = Resources.Load<GameObject>("Canvas_NoADs");
            Instantiate(obj);
        }
    }

    /// <summary>
    /// Sends LoginGift without a status check; reply 8 grants the reward and then calls _CloseUI.
    /// </summary>
    public void GetLoginGiftButton(Action _CloseUI)
    {
        CloseLogin = _CloseUI;
        U3dCallSDK(ADsID.LoginGift);
    }

    public void GetLuckyGiftButton(Action _CloseLuckyUI)
    {
        CloseLuckyUI = _CloseLuckyUI;
        U3dCallSDK(ADsID.LuckyGift);
    }

    /// <summary>
    /// Runs _BuySuccess at once when PlayerPrefs holds 0 or nothing under today's short date text
    /// joined with _type; the key changes each day and follows the current culture's date format.
    /// The callback is also kept for replies 10 to 13, 54 and 55. No command is sent from here.
    /// </summary>
    public void BuyMoney(Action _BuySuccess, string _type)
    {
        BuySuccess = _BuySuccess;
        if (PlayerPrefs.GetInt(DateTime.Now.ToShortDateString() + _type, 0) == 0)
        {
            Debug.Log(DateTime.Now.ToShortDateString());
            BuySuccess();
        }

    }



    #region 
    /// <summary>
    /// Callbacks set by the request methods and read by SDKCallU3D; each holds only the latest
    /// request, so a second request before the reply replaces the first callback.
    /// </summary>
    Action DoubleSpeedFunc = null;
    Action InsertAD10_Success = null;

    MyAction AddEnemySuccess;

    int addEnemy = 0;
    MyAction _ExpSuccess = null;
    int expType = 0;

    Action CloseLogin;
    Action CloseLuckyUI;
    Action BuySuccess;

    [HideInInspector]
    public bool isOnceOpen = false;

    /// <summary>
    /// Overwritten by GetCompanyName with the name it receives.
    /// </summary>
    [HideInInspector]
    public string companyName = "ExampleCo";
    [HideInInspector]
    public bool isFirstStartGame = true;
    #endregion

    #region 发送数据到unity
    /// <summary>
    /// unity 接收数据
    /// </summary>
    /// <param name="s"></param>
    public void SDKCallU3D(string s)
    {
        Debug.Log("ABCDE  收到消息：" + s);
        // Splits the message on '|': the first field picks the case and a second field goes to
        // back only when there are exactly two parts. "5|x" runs case 5 with back "x"; "5|x|y"
        // still runs case 5 but leaves back empty. Null or empty messages are ignored, and
        // unlisted codes reach default and do nothing.
        if (!string.IsNullOrEmpty(s))
        {
            string[] str = s.Split('|');
            string back = string.Empty;
            if (str.Length == 2)
            {
                back = str[1];
            }
            else
            {
                back = string.Empty;
            }
            switch (str[0])
            {
                #region 生命调用
                case "150":
                    if(reactiveBanner != null)
                    reactiveBanner();
                    break;
                case "800":
                case "801":
                case "802":
                    #region
                    if (U3dCallSDKReturnString(ADsID.OpenBanner)[0] == "0" && U3dCallSDKReturnString(ADsID.OpenBanner_01)[0] == "0")
                    {
                        isNeedOpenBanner = false;
                    }
                    if (isNeedOpenBanner)
                    {
                    }
                    else
                    {
                        Debug.Log("my专属log-------------没有banner");
                    }
                    #endregion
                    break;
                #endregion

                // Clears isLoading without touching the time scale, letting StartLoading finish
                // the transition.
                case "113":
                    isLoading = false;
                    break;
                // The InsertAD_10 callback is not cleared after use, so a later reply with any of
                // these codes runs it again.
                case "51":
                case "0":
                case "1":
                    if (InsertAD10_Success != null)
                    {
                        InsertAD10_Success();
                    }
                    break;
                // The callback receives 0 and the addEnemy count saved by AddEnemy.
                case "2":
                case "3":
                case "52":
                case "4":
                    if (AddEnemySuccess != null)
                    {
                        AddEnemySuccess(0, addEnemy);
                    }
                    break;
                case "5"://说明可以播放视频获取2倍时间
                    // Back to 1, which also undoes the 0.0001 slowdown InsertAD_09 may have set.
                    Time.timeScale = 1.0f;


                    // The gift and video callbacks in the cases below are invoked without a null
                    // check, so a reply that arrives before the matching request throws.
                    if (DoubleSpeedFunc != null)
                        DoubleSpeedFunc();
                    break;
                case "6":
                case "7":
                case "53":
                    // expType comes from TrebleExp; the second argument is always 1 here.
                    _ExpSuccess(expType, 1);
                    break;
                // The reward tier comes from a fresh LoginGift status query: 0 or 1 gives 20 gems
                // and 1000 stars, anything else gives 1000 gems and 40000 stars. A failed query
                // yields 0, so the smaller tier.
                case "8":
                    string state = UnityCallSDK.U3dCallSDKReturnString(ADsID.LoginGift)[0];
                    if (state == "0" || state == "1")
                    {
                        Master.Stats.Gem += 20;
                        Master.Stats.Star += 1000;
                    }
                    else
                    {
                        Master.Stats.Gem += 1000;
                        Master.Stats.Star += 40000;
                    }
                    CloseLogin();
                    break;
                // Same tiers as case 8; state is the variable declared there, since all switch
                // sections share one scope.
                case "9":
                    state = UnityCallSDK.U3dCallSDKReturnString(ADsID.LuckyGift)[0];
                    if (state == "0" || state == "1")
                    {
                        Master.Stats.Gem += 20;
                        Master.Stats.Star += 1000;
                    }
                    else
                    {
                        Master.Stats.Gem += 1000;
                        Master.Stats.Star += 40000;
                    }
                    CloseLuckyUI();
                    break;
                // Every one of these codes runs the callback stored by BuyMoney.
                case "10":
                case "11":
                case "12":
                case "13":
                case "54":
                case "55":
                    BuySuccess();
                    break;
                // The gift UI closes before the status query; status 1 grants 5000 stars, 2 or 3
                // grants 40000, and 0, including the fallback, grants nothing.
                case "14":
                    Master.UIMenu.CloseXingxingGift();
                    back = U3dCallSDKReturnString(ADsID.xingxing)[0];
                    if (back == "1")
                    {
                        Master.Stats.Star += 5000;
                    }
                    else if (back == "2" || back == "3")
                    {
                        Master.Stats.Star += 40000;
                    }
                    break;
                // Same shape for gems: 100 on status 1, 2000 on 2 or 3, nothing otherwise.
                case "15":
                    Master.UIMenu.CloseZuanshiGift();
                    back = U3dCallSDKReturnString(ADsID.zuanshi)[0];
                    if (back == "1")
                    {
                        Master.Stats.Gem += 100;
                    }
                    else if (back == "2" || back == "3")
                    {
                        Master.Stats.Gem += 2000;
                    }
                    break;

                case "115":
                    // When the last outgoing call was InsertAD_07, the current time scale is kept.
                    if (record != ADsID.InsertAD_07)
                    {

                        Time.timeScale = 1;
                    }

                    isLoading = false;

                    break;
                // Same reset as 115, then sends 109 to the plugin; that call overwrites record
                // with 109, so a following 115 resets the time scale even after InsertAD_07.
                case "102":
                    if (record != ADsID.InsertAD_07)
                    {
                        Time.timeScale = 1;
                    }

                    isLoading = false;

                    UnityCallSDK.U3dCallSDK("109");
                    break;
                // Restores the game's chosen speed rather than always 1: 2 when
                // Master.Gameplay.currentTimeScale is exactly 2, otherwise 1.
                case "106":
                    if (Master.Gameplay.currentTimeScale == 2f)
                        Time.timeScale = 2f;
                    else
                        Time.timeScale = 1;

                    isLoading = false;
                    break;
                case "56"://获取500钻石从视频
                    GemAction();
                    break;
                case "57"://获取update 10000钻石从视频
                    StarAction();
                    break;
                case "58"://播放100%视频
                    Reward();
                    break;
                default:
                    break;
            }
        }
    }

    public void GetCompanyName(string name)
    {
        Debug.Log("收到公司名称为：" + name);
        companyName = name;
    }

    #endregion

    void myTest()
    {
        Debug.Log("准备结束");
        isLoading = false;
    }
    /// <summary>
    /// Polls isLoading every 0.3 seconds of scaled time by yielding a nested StartLoading, adding
    /// one nesting level per pass until the flag clears. If it clears 1 second after the ad starts,
    /// the check at 1.2 seconds is the first to see false. It then calls ContinueLoad with the
    /// saved arguments, forces a garbage collection and stops every coroutine on this component,
    /// ending the nested chain too.
    /// </summary>
    IEnumerator StartLoading()
    {
        myTime += 0.3f;
        yield return new WaitForSeconds(0.3f);

        if (isLoading)
        {
            yield return StartLoading();
        }
        else
        {
            Debug.Log("abcde  +loading 结束");
            var transition = FindObjectOfType<Transition>();

            if (transition == null)
                transition = FindObjectOfType<Transition>();

            transition.ContinueLoad(onHalfComplete, delay, time, onComplete);
            GC.Collect();
            StopAllCoroutines();
            yield return 0;
        }
    }


    /// <summary>
    /// Advances TimerScheduler once per frame while this component is enabled.
    /// </summary>
    private void Update()
    {
        TimerScheduler.Tick();
    }

    /// <summary>
    /// Stops any StartLoading chain and cancels the 50-second InsertAD_09 repeat.
    /// </summary>
    private void OnApplicationQuit()
    {
        StopAllCoroutines();
        CancelInvoke();
    }

}
